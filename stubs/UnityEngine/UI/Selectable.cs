// Stand-in for the Unity engine's UnityEngine.UI controls: Selectable, Button, Toggle, Slider, InputField, Dropdown, whose values and events really work.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint }
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Transition transition { get; set; } = Transition.ColorTint;
        // A control's target graphic is the Image on its own object, as the prefabs set it up.
        public Image image
        {
            get
            {
                // This finds or adds an Image when targetGraphic is unset. Unity's image only
                // casts targetGraphic and gives null when none is set.
                if (targetGraphic == null) { var i = GetComponent<Image>(); targetGraphic = i != null ? i : gameObject.AddComponent<Image>(); }
                return targetGraphic as Image;
            }
            set { targetGraphic = value; }
        }
        public SpriteState spriteState { get; set; }
        public virtual bool IsInteractable() { return interactable; }
    }

    public partial struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public partial class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public partial class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        // A click reaches the listeners only while the button is active and interactable, as in the engine.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // No mouse button is checked here, so any button clicks. Unity's Button reacts only to
            // the left button.
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public partial class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public partial class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();

        bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }

        /// <summary>
        /// Any pointer button toggles here, while Unity's Toggle reacts only to the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    public partial class Slider : Selectable
    {
        [Serializable]
        public partial class SliderEvent : UnityEvent<float> { }
        public enum Direction { LeftToRight }
        public SliderEvent onValueChanged = new SliderEvent();
        public Direction direction { get; set; }
        public RectTransform fillRect { get; set; }
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        float m_Value;
        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public partial class InputField : Selectable
    {
        public enum ContentType { Standard = 0, Password = 7 }
        [Serializable]
        public partial class SubmitEvent : UnityEvent<string> { }
        [Serializable]
        public partial class OnChangeEvent : UnityEvent<string> { }

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public ContentType contentType { get; set; }
        // A scene's field holds its placeholder and text children; one no scene linked gets them made up on first look-up.
        Graphic m_Placeholder;
        Text m_TextComponent;
        public Graphic placeholder { get { return m_Placeholder ?? (m_Placeholder = transform.Find("Placeholder").gameObject.GetComponent<Text>()); } set { m_Placeholder = value; } }
        public Text textComponent { get { return m_TextComponent ?? (m_TextComponent = transform.Find("Text").gameObject.GetComponent<Text>()); } set { m_TextComponent = value; } }

        string m_Text = string.Empty;
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? string.Empty;
                if (m_Text == v) return;
                m_Text = v;
                if ((m_TextComponent ?? (m_TextComponent = NamedText())) != null) m_TextComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }

        // The text component that a scene would link, found by the field's own name: "CreateNameText" beside "CreateNameInputField".
        Text NamedText()
        {
            if (!name.EndsWith("InputField") || name == "InputField") return null;
            var textName = name.Substring(0, name.Length - "InputField".Length) + "Text";
            foreach (var go in GameObject.SceneObjects())
                if (go.name == textName && !go.destroyed && go.FindComponent(typeof(Text)) is Text t) return t;
            return null;
        }
    }

    public partial class Dropdown : Selectable
    {
        [Serializable]
        public partial class DropdownEvent : UnityEvent<int> { }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        readonly List<string> options = new List<string>();

        int m_Value;
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = Mathf.Clamp(value, 0, options.Count - 1);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void ClearOptions() { options.Clear(); m_Value = 0; }
        public void AddOptions(List<string> options) { this.options.AddRange(options); }
    }
}
