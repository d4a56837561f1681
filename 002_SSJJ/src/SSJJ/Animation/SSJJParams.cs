using UnityEngine;

namespace SSJJ.Animation
{
    /// <summary>
    /// Component that carries a parameter asset set on a prefab; TextureAnimation and
    /// WeaponEffectAnimation read it as a TextAnimationObject.
    /// </summary>
    public class SSJJParams : MonoBehaviour
    {
        public ScriptableObject ssjjParams;
    }
}
