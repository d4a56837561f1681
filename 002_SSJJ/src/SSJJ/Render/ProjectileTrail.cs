using UnityEngine;

namespace SSJJ.Render
{
    /// <summary>
    /// The beam a knife tracer leaves behind (BulletRailManager looks it up as
    /// "SSJJ.Render.ProjectileTrail" on the tracer's first child): it keeps its full width for
    /// m_BeamNoFadeDuration seconds after InitTrail, then narrows to nothing over
    /// m_BeamFadeDuration seconds. The widths go to the TrailRenderer on the same object.
    /// </summary>
    public class ProjectileTrail : MonoBehaviour
    {
        public float m_BeamNoFadeDuration;
        public float m_BeamFadeDuration = 1f;

        private float startWidth = 1f, endWidth = 1f;
        private Vector3 startPoint;
        private float initTime = -1f;
        private TrailRenderer trailRenderer;

        public Vector3 StartPoint { get { return startPoint; } }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
            ApplyWidth(1f);
        }

        public void InitTrail(Vector3 start)
        {
            startPoint = start;
            initTime = Time.time;
            TrailRenderer trail = Trail();
            if (trail != null)
                trail.time = m_BeamNoFadeDuration + m_BeamFadeDuration;
            ApplyWidth(1f);
        }

        private void Update()
        {
            if (initTime < 0f)
                return;
            float fading = Time.time - initTime - m_BeamNoFadeDuration;
            if (fading <= 0f)
                return;
            ApplyWidth(m_BeamFadeDuration > 0f ? Mathf.Clamp01(1f - fading / m_BeamFadeDuration) : 0f);
        }

        private void ApplyWidth(float scale)
        {
            TrailRenderer trail = Trail();
            if (trail == null)
                return;
            trail.startWidth = startWidth * scale;
            trail.endWidth = endWidth * scale;
        }

        private TrailRenderer Trail()
        {
            if (trailRenderer == null)
                trailRenderer = GetComponent<TrailRenderer>();
            return trailRenderer;
        }
    }
}
