using UnityEngine.UI;

namespace SSJJ.UI
{
    /// <summary>
    /// An Image drawn as an arc of a circle: fillPercent (0 to 1) is the part of the circle shown.
    /// Aim adds it at run time by its full name SSJJ.UI.CircleImage for the being-hit arcs.
    /// </summary>
    public class CircleImage : Image
    {
        public float fillPercent = 1f;
    }
}
