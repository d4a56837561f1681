using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SSJJ.UI
{
    /// <summary>
    /// Press feedback for a UI element: onPress when the pointer goes down, onLongPress once it has
    /// been held for delayTime seconds, onUp when it is released. With scaleFlag set the element
    /// shrinks a little while it is held; effectFlag darkens its graphic while held.
    /// </summary>
    public class PressDownEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public float delayTime = 0.5f;
        public bool effectFlag = true;
        public bool scaleFlag = false;
        public UnityEvent onPress = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();
        public UnityEvent onLongPress = new UnityEvent();

        private bool pressed;
        private bool longPressed;
        private float pressTime;
        private Vector3 scale;
        private Color color;

        public static PressDownEffect Get(GameObject go)
        {
            PressDownEffect effect = go.GetComponent<PressDownEffect>();
            if (effect == null)
                effect = go.AddComponent<PressDownEffect>();
            return effect;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!enabled) return;
            pressed = true;
            longPressed = false;
            pressTime = Time.time;
            if (scaleFlag)
            {
                scale = transform.localScale;
                transform.localScale = scale * 0.9f;
            }
            var graphic = GetComponent<Graphic>();
            if (effectFlag && graphic != null)
            {
                color = graphic.color;
                graphic.color = new Color(color.r * 0.8f, color.g * 0.8f, color.b * 0.8f, color.a);
            }
            onPress.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!pressed) return;
            pressed = false;
            if (scaleFlag)
                transform.localScale = scale;
            var graphic = GetComponent<Graphic>();
            if (effectFlag && graphic != null)
                graphic.color = color;
            onUp.Invoke();
        }

        void Update()
        {
            if (pressed && !longPressed && Time.time - pressTime >= delayTime)
            {
                longPressed = true;
                onLongPress.Invoke();
            }
        }
    }
}
