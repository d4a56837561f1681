// Stand-in for UnityEngine.ScriptableObject: a data object outside the scene.
using System;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            // An abstract type throws here, while Unity logs an error and returns null.
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            foreach (var msg in new[] { "Awake", "OnEnable" })
            {
                var m = type.GetMethod(msg, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(o, null); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
            return o;
        }
    }
}
