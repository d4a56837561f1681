/*
 * Forwards Unity UI pointer and selection events to parameterless delegates attached to a
 * GameObject, so callers can hook clicks without writing their own component. Get resolves the
 * component type by name through AssemblyManager and reuses any listener already on the object.
 */
using Loader;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SSJJ.Control
{
    public class EventTriggerListener : EventTrigger
    {
        public delegate void VoidDelegate();
        public VoidDelegate onClick;
        public VoidDelegate onDown;
        public VoidDelegate onEnter;
        public VoidDelegate onExit;
        public VoidDelegate onUp;

        public VoidDelegate onSelect;
        public VoidDelegate onUpdateSelect;

        /// <summary>
        /// Looking the type up through AssemblyManager ties the component to the type loaded for
        /// the SSJJ assembly; an existing component of that type is returned instead of adding a
        /// second one.
        /// </summary>
        static public EventTriggerListener Get(GameObject go)
        {
            Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Control.EventTriggerListener");
            EventTriggerListener listener = go.GetComponent(type) as EventTriggerListener;
            if (listener == null) listener = go.AddComponent(type) as EventTriggerListener;
            return listener;
        }

        /// <summary>
        /// Each handler drops the event data and invokes its delegate only if one is set.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null) onClick();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (onDown != null) onDown();
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (onEnter != null) onEnter();
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            if (onExit != null) onExit();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (onUp != null) onUp();
        }

        public override void OnSelect(BaseEventData eventData)
        {
            if (onSelect != null) onSelect();
        }

        public override void OnUpdateSelected(BaseEventData eventData)
        {
            if (onUpdateSelect != null) onUpdateSelect();
        }
    }
}
