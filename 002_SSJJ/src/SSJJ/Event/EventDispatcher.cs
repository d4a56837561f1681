/*
 * Keeps one static map from event name to an ordered list of Listener records, shared by every
 * registration, removal and dispatch. Delegate listeners come from AddEventListener and are
 * removed one at a time by delegate and tag; method listeners come from AddMethodListener and
 * leave only through RemoveListenersWithTag. Dispatch walks a snapshot of the list, and Invoke
 * builds each listener's argument array from its parameter types, then calls the delegate or the
 * reflected method. An exception from a listener reaches the caller of the trigger and stops the
 * remaining listeners.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace SSJJ.Event
{
    /// <summary>
    /// The game's named-event hub. Listeners are kept per event name with an optional tag (the
    /// object they belong to); TriggerEvent calls every listener of the name, TriggerEventWithTag
    /// only those registered with that tag. A listener's parameters are filled from the trigger's
    /// arguments in order (missing ones get their default), so an Action&lt;ArrayList&gt; listener
    /// receives the ArrayList that a plain TriggerEvent(name, args) sends.
    /// </summary>
    public static class EventDispatcher
    {
        /// <summary>
        /// One registration: handler is set for delegate listeners and null for method listeners,
        /// which call method on target instead.
        /// </summary>
        internal sealed class Listener
        {
            public Delegate handler;
            public MethodInfo method;
            public object target;
            public object tag;

            /// <summary>
            /// Matches by delegate equality and the exact tag reference; method listeners, whose
            /// handler is null, never match.
            /// </summary>
            public bool Same(Delegate d, object t)
            {
                return handler != null && handler.Equals(d) && ReferenceEquals(tag, t);
            }
        }

        private static readonly Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();

        private static void Add(string eventName, Listener listener)
        {
            // Dictionary keys cannot be null, so a null name is dropped here instead of throwing.
            if (eventName == null)
                return;
            List<Listener> list;
            if (!listeners.TryGetValue(eventName, out list))
            {
                list = new List<Listener>();
                listeners[eventName] = list;
            }
            list.Add(listener);
        }

        private static void Remove(string eventName, Delegate handler, object tag)
        {
            List<Listener> list;
            if (eventName == null || handler == null || !listeners.TryGetValue(eventName, out list))
                return;
            // Removes at most one entry per call: first the one with the same delegate and tag,
            // else the first with the same delegate under any tag. Example: a handler added with
            // tags A and B, then removed with tag C, loses its A entry.
            int index = list.FindIndex(l => l.Same(handler, tag));
            if (index < 0)
                index = list.FindIndex(l => l.handler != null && l.handler.Equals(handler));
            if (index >= 0)
                list.RemoveAt(index);
        }

        public static void AddEventListener(string eventName, Action handler, object tag = null)
        {
            // Reading handler.Method throws on a null handler before anything is stored.
            Add(eventName, new Listener { handler = handler, method = handler.Method, target = handler.Target, tag = tag });
        }

        public static void AddEventListener<T>(string eventName, Action<T> handler, object tag = null)
        {
            Add(eventName, new Listener { handler = handler, method = handler.Method, target = handler.Target, tag = tag });
        }

        public static void AddEventListener<T1, T2>(string eventName, Action<T1, T2> handler, object tag = null)
        {
            Add(eventName, new Listener { handler = handler, method = handler.Method, target = handler.Target, tag = tag });
        }

        public static void RemoveEventListener(string eventName, Action handler, object tag = null)
        {
            Remove(eventName, handler, tag);
        }

        public static void RemoveEventListener<T>(string eventName, Action<T> handler, object tag = null)
        {
            Remove(eventName, handler, tag);
        }

        public static void RemoveEventListener<T1, T2>(string eventName, Action<T1, T2> handler, object tag = null)
        {
            Remove(eventName, handler, tag);
        }

        /// <summary>Registers a method of target (EventBehavior's [GenEventable] methods) under the tag.</summary>
        internal static void AddMethodListener(string eventName, MethodInfo method, object target, object tag)
        {
            List<Listener> list;
            // A method already registered for this target and tag under this name is not added
            // again, so repeated GenEvent calls don't make it fire twice.
            if (listeners.TryGetValue(eventName, out list) && list.Exists(l => l.method == method && ReferenceEquals(l.target, target) && ReferenceEquals(l.tag, tag)))
                return;
            Add(eventName, new Listener { method = method, target = target, tag = tag });
        }

        /// <summary>Drops every listener registered with this tag.</summary>
        internal static void RemoveListenersWithTag(object tag)
        {
            // Tags match by reference; a null tag would drop every untagged listener, delegate
            // ones included.
            foreach (var list in listeners.Values)
                list.RemoveAll(l => ReferenceEquals(l.tag, tag));
        }

        public static void TriggerEvent(string eventName)
        {
            // Listeners with parameters get null, or the default value for value types.
            Dispatch(eventName, false, null);
        }

        public static void TriggerEvent(string eventName, object args)
        {
            Dispatch(eventName, false, null, args);
        }

        public static void TriggerEvent<T>(string eventName, T args)
        {
            Dispatch(eventName, false, null, args);
        }

        public static void TriggerEvent<T1, T2>(string eventName, T1 arg1, T2 arg2)
        {
            Dispatch(eventName, false, null, arg1, arg2);
        }

        /// <summary>Calls only the listeners that were registered with this tag.</summary>
        public static void TriggerEventWithTag(string eventName, object tag)
        {
            Dispatch(eventName, true, tag);
        }

        public static void TriggerEventWithTag(string eventName, object args, object tag)
        {
            Dispatch(eventName, true, tag, args);
        }

        private static void Dispatch(string eventName, bool byTag, object tag, params object[] args)
        {
            List<Listener> list;
            if (eventName == null || !listeners.TryGetValue(eventName, out list) || list.Count == 0)
                return;
            // A listener may add or remove listeners while it runs: walk a copy.
            foreach (var listener in list.ToArray())
            {
                // With byTag, a null tag selects only the untagged listeners.
                if (byTag && !ReferenceEquals(listener.tag, tag))
                    continue;
                // Skips a listener that an earlier listener removed during this dispatch; one
                // added during it waits for the next trigger.
                if (!list.Contains(listener))
                    continue;
                Invoke(listener, args);
            }
        }

        private static void Invoke(Listener listener, object[] args)
        {
            var parameters = listener.method.GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var type = parameters[i].ParameterType;
                // Arguments beyond the parameter count are ignored: TriggerEvent("x", 1, 2)
                // reaching an Action<int> passes only 1.
                object value = i < args.Length ? args[i] : null;
                // A wrong-typed argument is replaced, not converted: a string sent to an int
                // parameter arrives as 0.
                if (value != null && !type.IsInstanceOfType(value))
                    value = null;
                if (value == null && type.IsValueType)
                    value = Activator.CreateInstance(type);
                values[i] = value;
            }
            try
            {
                if (listener.handler != null)
                    listener.handler.DynamicInvoke(values);
                else
                    listener.method.Invoke(listener.target, values);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the listener's own exception with its original stack trace instead of
                // the reflection wrapper.
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
            }
        }
    }
}
