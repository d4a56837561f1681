using System.Collections.Generic;
using System.Reflection;

namespace SSJJ.Event
{
    /// <summary>
    /// Binds an object's [GenEventable] methods to the EventDispatcher under the names the
    /// attribute lists, tagged with the object, so that TriggerEventWithTag(name, obj) reaches only
    /// that object; ClearEvent drops them again (called from OnDestroy).
    /// </summary>
    public static class EventBehavior
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void GenEvent(object obj)
        {
            if (obj == null)
                return;
            var seen = new HashSet<MethodInfo>();
            for (var type = obj.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var method in type.GetMethods(Flags))
                {
                    var attribute = method.GetCustomAttribute<GenEventable>(false);
                    if (attribute == null || !seen.Add(method.GetBaseDefinition()))
                        continue;
                    foreach (var name in attribute.eventName)
                        EventDispatcher.AddMethodListener(name, method, obj, obj);
                }
            }
        }

        public static void GenEvent<T>(T obj)
        {
            GenEvent((object)obj);
        }

        public static void ClearEvent(object obj)
        {
            if (obj == null)
                return;
            EventDispatcher.RemoveListenersWithTag(obj);
        }

        public static void ClearEvent<T>(T obj)
        {
            ClearEvent((object)obj);
        }
    }
}
