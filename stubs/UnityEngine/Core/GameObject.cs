// Stand-in for UnityEngine.GameObject: the scene graph's objects, their components, activation, Find (an
// object a scene would hold is made empty on first look-up), prefab placeholders and cloning for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Transform transformComponent;
        bool activeSelfFlag = true;
        /// <summary>A prefab or other asset: outside the scene, its scripts never wake.</summary>
        internal bool isAsset;
        /// <summary>Made in place of an object a scene would hold: a component asked of it is added.</summary>
        internal bool standIn;
        internal bool dontDestroyOnLoad;
        /// <summary>Made up at the root by GameObject.Find: its parent is made up on first look-up.</summary>
        internal bool madeByFind;
        internal int sceneHandle;
        /// <summary>The object whose script was running when the look-up made this one at the root: as a child of its
        /// prefab, it hides and goes with that object while it stays at the root.</summary>
        internal GameObject owner;
        List<GameObject> owned;

        static readonly List<GameObject> sceneObjects = new List<GameObject>();

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transformComponent = new RectTransform();
            transformComponent.gameObjectRef = this;
            components.Add(transformComponent);
            if (!asset) { sceneHandle = SceneManager.activeHandle; sceneObjects.Add(this); }
        }

        internal static GameObject CreateAsset(string name)
        {
            return new GameObject(name, true) { standIn = true };
        }

        internal static GameObject CreateStandIn(string name, Transform parent) { return CreateStandIn(name, parent, EngineLoop.RunningObject); }
        internal static GameObject CreateStandIn(string name, Transform parent, GameObject owner)
        {
            var go = new GameObject(name, parent != null && parent.gameObject.isAsset) { standIn = true, madeByFind = parent == null };
            if (parent != null) go.transform.SetParent(parent, false);
            else go.SetOwner(owner);
            return PrefabLayouts.Build(go);
        }

        void SetOwner(GameObject o)
        {
            // the objects the code or the host makes (a scene's script holder) own none: only a screen the stand-in made does
            if (o == null || !o.standIn || o.isAsset || o.destroyed) return;
            owner = o;
            (o.owned ?? (o.owned = new List<GameObject>())).Add(this);
        }

        /// <summary>An asset (prefab placeholder) put under a scene object becomes part of the scene.</summary>
        internal void AdoptIntoScene()
        {
            if (!isAsset) return;
            isAsset = false;
            sceneHandle = SceneManager.activeHandle;
            sceneObjects.Add(this);
            foreach (var c in transform.Children()) c.gameObject.AdoptIntoScene();
        }

        internal static List<GameObject> SceneObjects() { return new List<GameObject>(sceneObjects); }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return transformComponent; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfFlag) return false;
                var p = transformComponent.parentRaw;
                return p != null ? p.gameObject.activeInHierarchy : Owner == null || Owner.activeInHierarchy;
            }
        }
        public bool isStatic { get; set; }
        public int layer { get; set; }
        string tagValue = "Untagged";
        public string tag { get { return tagValue; } set { tagValue = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return tagValue == tag; }

        internal bool InScene { get { return !isAsset && !destroyed; } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now && InScene) EngineLoop.HierarchyActivationChanged(this, now);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == null) return null;
            if (typeof(Transform).IsAssignableFrom(componentType)) return transformComponent;
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType.FullName);
                return null;
            }
            // the code adds the script that the placeholder carries in its stead: that prefab did not carry it, so
            // the one there is the script added
            foreach (var had in components)
                if (had.fromPrefab && had.GetType() == componentType && !had.destroyed) { had.fromPrefab = false; return had; }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && !rt.IsAbstract && FindComponent(rt) == null) AddComponent(rt);
            if (typeof(DisallowMultipleComponent).IsAssignableFrom(componentType)) { }
            var carried = PrefabScripts.Carried(this, componentType);
            if (carried != null) return carried;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectRef = this;
            components.Add(c);
            if (InScene && activeInHierarchy) EngineLoop.ComponentAdded(c);
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        internal Component FindOrAdd(Type type)
        {
            var c = FindComponent(type);
            if (c == null && standIn && type != null && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type)
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour))
            {
                c = AddComponent(type);
                // a script the scene held has woken at the scene's load, though its object was put away since
                if (InScene && !activeInHierarchy) EngineLoop.ComponentAdded(c);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)FindOrAdd(typeof(T)); }
        public Component GetComponent(Type type) { return FindOrAdd(type); }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var found = SearchDown(type, includeInactive);
            return found ?? FindOrAdd(type);
        }
        Component SearchDown(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) return null;
            var c = FindComponent(type);
            if (c != null) return c;
            foreach (var child in transform.Children())
            {
                c = child.gameObject.SearchDown(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            CollectDown(l, includeInactive);
            return l.ToArray();
        }
        void CollectDown<T>(List<T> l, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) return;
            foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t);
            foreach (var child in transform.Children()) child.gameObject.CollectDown(l, includeInactive);
        }

        // ---- messages ----

        // ---- find ----
        /// <summary>Finds an active object by name or path ("A/B"), as Unity does; an object no scene built is made empty, at the root
        /// (or under the found part of the path), and answers GetComponent by adding what is asked - unless the
        /// game's code makes an object of that name itself (CodeMadeNames): then null, until it has. Made while a
        /// screen's script runs, it belongs to that screen (owner).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var parts = name.TrimStart('/').Split('/');
            // as in the engine, an inactive object is not found (a screen's stand-in under a hidden panel stays there)
            GameObject root = FindRoot(parts[0], true);
            if (root == null)
            {
                // an object the code makes itself is not made up: the code's own null check makes it
                if (CodeMadeNames.Contains(parts[0])) return null;
                root = CreateStandIn(parts[0], null);
            }
            if (parts.Length == 1) return root;
            return root.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
        }
        static GameObject FindRoot(string name, bool activeOnly)
        {
            // a bare name is searched through the whole scene, a path starts at a root; as in the engine, nothing
            // under an inactive parent is found
            foreach (var go in sceneObjects)
                if (go.name == name && !go.destroyed && (activeOnly ? go.activeInHierarchy : go.transform.parent == null || go.transform.parent.gameObject.activeInHierarchy)
                    && !OfAnotherScreen(go, EngineLoop.RunningObject)) return go;
            return null;
        }
        /// <summary>An object another screen owns (see owner) is that screen's own: a screen's script finds its own and the scene's.</summary>
        static bool OfAnotherScreen(GameObject go, GameObject running)
        {
            var root = go.transform.root.gameObject;
            return running != null && running.standIn && root.Owner != null && ScreenOf(root) != ScreenOf(running);
        }
        static GameObject ScreenOf(GameObject go)
        {
            for (var root = go.transform.root.gameObject; ; root = root.Owner.transform.root.gameObject)
                if (root.Owner == null) return root;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in sceneObjects) if (go.tagValue == tag && go.activeInHierarchy) return go;
            var made = CreateStandIn(tag, null);
            made.tag = tag;
            return made;
        }
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            return new GameObject(type.ToString());
        }

        // ---- destroy / clone ----
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (InScene && activeInHierarchy) EngineLoop.HierarchyActivationChanged(this, false);
            DestroyTree();
            var p = transformComponent.parentRaw;
            if (p != null) p.RemoveChild(transformComponent);
        }
        void DestroyTree()
        {
            foreach (var child in transformComponent.Children()) child.gameObject.DestroyTree();
            foreach (var c in components.ToArray()) EngineLoop.ComponentDestroyed(c);
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            sceneObjects.Remove(this);
            foreach (var o in OwnedRoots()) o.DestroyNow();
        }
        /// <summary>The owner while this one stays at the root and is not kept across scenes.</summary>
        GameObject Owner { get { return transformComponent.parentRaw == null && !dontDestroyOnLoad ? owner : null; } }
        internal IEnumerable<GameObject> OwnedRoots()
        {
            if (owned != null) foreach (var o in owned.ToArray()) if (!o.destroyed && o.Owner == this) yield return o;
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneNode(src, null, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            return root;
        }
        static GameObject CloneNode(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, false) { standIn = src.standIn, layer = src.layer, tagValue = src.tagValue };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transformComponent] = go.transformComponent;
            go.transformComponent.CopyLocal(src.transformComponent);
            if (parent != null) go.transformComponent.SetParentRaw(parent);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                copy.fromPrefab = c.fromPrefab;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in src.transformComponent.Children()) CloneNode(child.gameObject, go.transformComponent, map, pairs);
            return go;
        }
        /// <summary>Instantiate's copy of a component: the engine's own components whole, a script's serialized
        /// fields (public or [SerializeField], of types the engine serializes); references into the copied tree
        /// point at the copies; events start without listeners.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized && !engineType) continue;
                    if (!engineType && (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true) || !Serializable(f.FieldType))) continue;
                    if (IsEvent(f.FieldType)) { var e = f.GetValue(from); f.SetValue(to, e == null ? null : Activator.CreateInstance(e.GetType(), true)); continue; }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour bf && to is Behaviour bt) bt.enabledFlag = bf.enabledFlag;
        }
        static bool IsEvent(Type t)
        {
            for (; t != null; t = t.BaseType) if (t.Name == "UnityEventBase") return true;
            return false;
        }
        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !typeof(Object).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) return true;
            return t.IsSerializable;
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            if (v is Array a && !(v is byte[]))
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }
        internal static void AwakeTree(GameObject go)
        {
            if (go.InScene && go.activeInHierarchy) EngineLoop.HierarchyActivationChanged(go, true);
        }
    }

    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }
}
