using UnityEngine;
using System.Collections.Generic;

namespace SSJJ.Animation
{
    /// <summary>
    /// A texture sequence for TextureAnimation and WeaponEffectAnimation: the textures in play
    /// order, the frames per second and whether the sequence loops.
    /// </summary>
    public class TextAnimationObject : ScriptableObject
    {
        public List<Texture> texturs = new List<Texture>();
        public float speed = 10f;
        public bool isLoop;
    }
}
