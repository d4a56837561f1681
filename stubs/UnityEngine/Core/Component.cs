// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a part of a GameObject, with the GameObject's
// look-ups and messages forwarded, and (Behaviour) the enabled switch that drives OnEnable/OnDisable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject gameObjectRef;
        /// <summary>Put on by PrefabScripts as the prefab of that name would carry it (kept on Instantiate's copy).</summary>
        internal bool prefabScript;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef?.transform; } }
        public override string name { get { return gameObjectRef != null ? gameObjectRef.name : base.name; } set { if (gameObjectRef != null) gameObjectRef.name = value; else base.name = value; } }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }

        internal override void DestroyNow()
        {
            if (destroyed || this is Transform) return;
            EngineLoop.ComponentDestroyed(this);
            destroyed = true;
            gameObjectRef?.components.Remove(this);
        }
    }

    public partial class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && gameObjectRef != null && gameObjectRef.InScene && gameObjectRef.activeInHierarchy)
                    EngineLoop.BehaviourEnabledChanged(mb, value);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObjectRef != null && gameObjectRef.activeInHierarchy; } }
    }
}
