// Stand-in for the Unity engine's UnityEngine.Events: UnityAction delegates and UnityEvent lists that really call their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract partial class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate call) { if (call != null) listeners.Add(call); }
        protected void Remove(Delegate call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        // Snapshot, so a listener may add or remove listeners while the event runs.
        protected Delegate[] Calls() { return listeners.ToArray(); }
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (var d in Calls()) ((UnityAction)d)(); }
    }

    [Serializable]
    public abstract partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (var d in Calls()) ((UnityAction<T0>)d)(arg0); }
    }
}
