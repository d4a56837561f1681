// Stand-in for the Unity engine's UnityEngine.EventSystems: the event system, event data, handler interfaces, EventTrigger, UIBehaviour.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Imitates the event system's handler interfaces, event data, EventSystem, UIBehaviour and
    /// EventTrigger, delivering no pointer events of its own: raycasts find nothing and trigger
    /// handlers stay empty.
    /// </summary>
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }

    public partial class BaseEventData
    {
        /// <summary>
        /// The event system passed in is ignored here, unlike Unity, which stores it for the data's
        /// current input module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public partial class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public partial struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance;
    }

    // No screen, so a pointer is over nothing: RaycastAll leaves the list empty (the Player drives the UI by name).
    // The scene's EventSystem is made on first look-up when no object holds one (scenes are not written).
    public partial class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        public static EventSystem current
        {
            get { if (s_Current == null) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>(); return s_Current; }
            set { s_Current = value; }
        }
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }
    }

    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    // The handlers do nothing until a script overrides them (no triggers are set up in an Inspector).
    public partial class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IDragHandler, IScrollHandler, IUpdateSelectedHandler, ISelectHandler
    {
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnScroll(PointerEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
    }
}
