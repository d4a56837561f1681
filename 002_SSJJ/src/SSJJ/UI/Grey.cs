using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.UI
{
    /// <summary>
    /// Shows the element's graphic in grey while the component is enabled (e.g. an item that is
    /// locked or sold out) and gives back its own colour when it is disabled.
    /// </summary>
    public class Grey : MonoBehaviour
    {
        private Graphic target;
        private Color original;

        void OnEnable()
        {
            target = GetComponent<Graphic>();
            if (target == null) return;
            original = target.color;
            float g = original.r * 0.299f + original.g * 0.587f + original.b * 0.114f;
            target.color = new Color(g, g, g, original.a);
        }

        void OnDisable()
        {
            if (target != null)
                target.color = original;
        }
    }
}
