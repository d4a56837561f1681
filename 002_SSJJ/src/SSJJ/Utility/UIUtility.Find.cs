using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SSJJ.Utility
{
    public partial class UIUtility
    {
        /// <summary>The Button on the object of that name (Loader.ObjectUtility's look-up), with onClick wired to the action.</summary>
        public static Button FindButton(string name, UnityAction onClick = null)
        {
            Button button = Loader.ObjectUtility.FindComponent<Button>(name);
            if (button != null && onClick != null)
                button.onClick.AddListener(onClick);
            return button;
        }

        public static Text FindText(string name)
        {
            return Loader.ObjectUtility.FindComponent<Text>(name);
        }

        public static Image FindImage(string name)
        {
            return Loader.ObjectUtility.FindComponent<Image>(name);
        }
    }
}
