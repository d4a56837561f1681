/*
 * Base for camera image effects. Start disables the component when the platform does not support
 * image effects or the assigned shader is missing or unsupported. Subclasses get a material built
 * from that shader.
 */
using UnityEngine;

namespace SSJJ.AR
{
    [AddComponentMenu("")]
    [RequireComponent(typeof(Camera))]
    public class ImageEffectBase : MonoBehaviour
    {

        // Provides a shader property that is set in the inspector
        // and a material instantiated from the shader
        public Shader shader;
        private Material m_Material;



        protected virtual void Start()
        {
            if (!SystemInfo.supportsImageEffects)
            {
                enabled = false;
                return;
            }

            if (!shader || !shader.isSupported)
                enabled = false;
        }

        /// <summary>
        /// Built on first access, and hidden and left out of saves, so OnDisable must destroy it.
        /// Reading it after re-enabling builds a fresh one.
        /// </summary>
        protected Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(shader);
                    m_Material.hideFlags = HideFlags.HideAndDontSave;
                }
                return m_Material;
            }
        }

        protected virtual void OnDisable()
        {
            if (m_Material)
            {
                DestroyImmediate(m_Material);
            }
        }
    }
}
