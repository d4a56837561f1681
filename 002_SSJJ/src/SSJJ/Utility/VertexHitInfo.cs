/*
 * Raycast result for one vertex; Hit is true only once HitInfo holds a collider, so it is false
 * for a default RaycastHit.
 */
using SSJJ.Model;

namespace SSJJ.Utility
{
    public class VertexHitInfo
    {
        public Vector3D Vertex;
        public UnityEngine.RaycastHit HitInfo;
        public Vector3D PlaneNormal;
        public float Distance;
        public float Fraction;

        public bool Hit { get { return HitInfo.collider != null; } }

        public VertexHitInfo(Vector3D vertex, float distance)
        {
            Vertex = vertex;
            Distance = distance;
        }
    }
}
