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

        /// <summary>The Toggle of that name, with onValueChanged wired to the action.</summary>
        public static Toggle FindToggle(string name, UnityAction<bool> onChanged = null)
        {
            Toggle toggle = Loader.ObjectUtility.FindComponent<Toggle>(name);
            if (toggle != null && onChanged != null)
                toggle.onValueChanged.AddListener(onChanged);
            return toggle;
        }

        /// <summary>The Slider of that name, with onValueChanged wired to the action.</summary>
        public static Slider FindSlider(string name, UnityAction<float> onChanged = null)
        {
            Slider slider = Loader.ObjectUtility.FindComponent<Slider>(name);
            if (slider != null && onChanged != null)
                slider.onValueChanged.AddListener(onChanged);
            return slider;
        }
    }
}
