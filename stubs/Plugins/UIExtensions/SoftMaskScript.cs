// Stand-in for the SoftMaskScript component of the UnityEngine.UI.Extensions plug-in (a UI soft mask
// that takes its alpha from a texture). Only the members the game sets: the masked area, the rect the
// mask is scaled to and the alpha texture. Nothing is drawn here, so it only keeps the values.
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    public class SoftMaskScript : MonoBehaviour
    {
        /// <summary>The area the mask covers.</summary>
        public RectTransform MaskArea;

        /// <summary>The rect the alpha mask is stretched over.</summary>
        public RectTransform maskScalingRect;

        /// <summary>The texture whose alpha gives the mask.</summary>
        public Texture AlphaMask;
    }
}
