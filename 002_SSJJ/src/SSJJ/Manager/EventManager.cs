/*
 * Single shared dispatcher that logs each event name as a breadcrumb. It can forward the event to
 * EventDispatcher, tagged with bindObject when one is given, and then invokes the Event delegate.
 */
using System;
using SSJJ.Event;

namespace SSJJ.Manager
{
    public class EventManager
    {
        private EventManager() { }
        private static EventManager instance = new EventManager();

        public static EventManager Instance
        {
            get { return instance; }
        }

        public void RaiseEvent(string name, System.Object args = null, System.Object bindObject = null, bool useEventDispatcher = true)
        {
            SSJJ.Util.LogGraber.AddBreadCrumbs("RaiseEvent:" + name);
            if (useEventDispatcher)
            {
                if (bindObject == null)
                     EventDispatcher.TriggerEvent(name, args);
                else
                    EventDispatcher.TriggerEventWithTag(name, args, bindObject);
            }
            // Subscribers of Event are called even when useEventDispatcher is false. The null
            // check skips the call when nobody has subscribed.
            if (this.Event != null)
            this.Event(name, args);
        }

        public EventDelegate Event;
    }
}
