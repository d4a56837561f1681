/*
 * Gives any GameObject plain callbacks for Unity UI pointer and selection events. Get returns the
 * object's existing listener or adds one, so all handlers set through it land on one component per
 * object. Each override passes only the GameObject to its delegate field, drops the event data,
 * and does nothing when that field is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Loader;
using SSJJ.Utility;

namespace SSJJ.Utility
{
    public class UGUIEventListener : EventTrigger
    {
        public delegate void VoidDelegate(GameObject go);
        /// <summary>
        /// Each callback is a single public field: assigning with = replaces earlier handlers,
        /// while += chains them.
        /// </summary>
        public VoidDelegate onClick;
        public VoidDelegate onDown;
        public VoidDelegate onEnter;
        public VoidDelegate onExit;
        public VoidDelegate onUp;
        public VoidDelegate onSelect;
        public VoidDelegate onUpdateSelect;

        public VoidDelegate onDrag;
        public VoidDelegate onScroll;

        public static UGUIEventListener Get(GameObject go)
        {
            // The component type is resolved by name through AssemblyManager from the SSJJ
            // assembly, not with typeof.
            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Utility.UGUIEventListener");

            UGUIEventListener listener = go.GetComponent(type) as UGUIEventListener;
            if (listener == null)
                listener = go.AddComponent(type) as UGUIEventListener;

            return listener;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
                onClick(gameObject);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (onDown != null)
                onDown(gameObject);
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (onEnter != null)
                onEnter(gameObject);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            if (onExit != null)
                onExit(gameObject);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (onUp != null)
                onUp(gameObject);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            if (onSelect != null)
                onSelect(gameObject);
        }
        /// <summary>
        /// Unity calls this every frame while the object stays selected.
        /// </summary>
        public override void OnUpdateSelected(BaseEventData eventData)
        {
            if (onUpdateSelect != null)
                onUpdateSelect(gameObject);
        }

        /// <summary>
        /// Fires on every pointer move during a drag, not once per drag.
        /// </summary>
        public override void OnDrag(PointerEventData eventData)
        {
            if (onDrag != null)
                onDrag(gameObject);
        }
        public override void OnScroll(PointerEventData eventData)
        {
            if (onScroll != null)
                onScroll(gameObject);
        }
    }
}
