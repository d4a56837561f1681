using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace SSJJ.UI
{
    /// <summary>The drag amount of one drag step (the pointer's delta since the last step).</summary>
    public class DragVectorEvent : UnityEvent<Vector2>
    {
    }

    /// <summary>
    /// Passes pointer drags on a UI element on, e.g. to spin a 3D model: onPress when the pointer
    /// goes down, OnDragEvent with the pointer's delta for every drag step, onUp on release.
    /// </summary>
    public class DragEventHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public UnityEvent onPress = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();
        public DragVectorEvent OnDragEvent = new DragVectorEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            onPress.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            onUp.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            OnDragEvent.Invoke(eventData.delta);
        }
    }

    /// <summary>
    /// The same drag events for a UI panel that is moved by hand (e.g. a page strip): onPress,
    /// OnDragEvent with the pointer's delta, onUp on release.
    /// </summary>
    public class DragUIHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public UnityEvent onPress = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();
        public DragVectorEvent OnDragEvent = new DragVectorEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            onPress.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            onUp.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            OnDragEvent.Invoke(eventData.delta);
        }
    }
}
