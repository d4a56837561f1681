/*
 * Extends Unity's ScrollRect so other code can tell when the user is dragging. isChanging is true
 * from the start of a drag until its end, and ending a drag broadcasts EndDragTrainFieldSelector
 * through the event dispatcher.
 */
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Manager;
using SSJJ.Model;
using Loader;

namespace SSJJ.Lobby
{
    // 这个类是为了上下滑动的更好些，自定义了下拉事件.
    public class TrainFieldUIScrollView : ScrollRect
    {
        public bool isChanging = false;
        public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnEndDrag(eventData); 
            // Cleared before the event fires, so listeners already see the drag as finished.
            isChanging = false;
            SSJJ.Event.EventDispatcher.TriggerEvent("EndDragTrainFieldSelector");
        }

        public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnDrag(eventData); 
        }

        public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            isChanging = true;
        }

        public override void OnScroll(UnityEngine.EventSystems.PointerEventData data)
        {
            base.OnScroll(data);   
        }
    }
}
