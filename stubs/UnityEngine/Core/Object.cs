// Stand-in for UnityEngine.Object: the base of every engine object (name, destroyed-equals-null, Instantiate,
// Destroy at the end of the frame, DontDestroyOnLoad, FindObjectOfType) and blank placeholders for art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        static int nextInstanceId = 1;
        int instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
        string objectName;
        internal bool destroyed;

        /// <summary>
        /// A destroyed object still gives its name here, unlike Unity, which throws when the name
        /// of a destroyed object is read.
        /// </summary>
        public virtual string name { get { return objectName ?? ""; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return instanceId; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsDead(this)); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xd = IsDead(x), yd = IsDead(y);
            if (xd || yd) return xd && yd;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return !IsDead(o); }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) { return CloneObject(original, null, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return CloneObject(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)CloneObject(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)CloneObject(original, null, true, position, rotation); }

        static Object CloneObject(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (comp != null) go = comp.gameObject;
            if (go == null)
            {
                // MemberwiseClone is shallow, so the copy shares lists, arrays and other reference
                // fields with the original, unlike Unity, which copies serialized fields.
                var copy = (Object)original.MemberwiseClone();
                copy.instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = GameObject.CloneTree(go, map);
            clone.name = go.name + "(Clone)";
            var t = clone.transform;
            if (parent != null) t.SetParent(parent, worldStays && !position.HasValue);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            GameObject.AwakeTree(clone);
            if (comp != null) return map.TryGetValue(comp, out var c) ? c : null;
            return clone;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsDead(obj)) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored and any live object is destroyed, unlike Unity, which
        /// refuses to destroy an asset unless this flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsDead(obj)) return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c) go = c.gameObject;
            // Marks the root of whatever hierarchy the object is in, unlike Unity, which acts only
            // on root GameObjects and warns when given a child.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var all = FindObjectsOfType(typeof(T));
            var r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
            return r;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
            }
            return list.ToArray();
        }

        // ---- blank placeholders (art the stand-in does not have) ----
        /// <summary>A blank object of the type asked, named name: a prefab GameObject (asset, outside the scene),
        /// a component on such a prefab, or an empty instance.</summary>
        public static Object CreatePlaceholder(Type type, string name)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject) || type.IsAbstract && !typeof(Component).IsAssignableFrom(type))
            {
                if (type != null && type != typeof(Object) && type != typeof(GameObject)) return null;
                return PrefabScripts.Attach(PrefabLayouts.Build(GameObject.CreateAsset(name)));
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = GameObject.CreateAsset(name);
                return type.IsAbstract ? null : go.GetComponent(type);
            }
            Object o;
            if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
            else
            {
                try { o = (Object)Activator.CreateInstance(type, true) ?? throw new MissingMethodException(); }
                catch (MissingMethodException) when (TryFewestArgs(type, out o)) { }
                catch
                {
                    o = (Object)RuntimeHelpers.GetUninitializedObject(type);
                    o.instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
                }
            }
            o.name = name;
            return o;
        }
    }

    public partial class Object
    {
        /// <summary>A type with no constructor without arguments is made with its shortest one, given empty values.</summary>
        static bool TryFewestArgs(Type type, out Object o)
        {
            o = null;
            ConstructorInfo best = null;
            foreach (var c in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (best == null || c.GetParameters().Length < best.GetParameters().Length) best = c;
            if (best == null) return false;
            var ps = best.GetParameters();
            var args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            try { o = (Object)best.Invoke(args); return true; } catch { return false; }
        }
    }

    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }
}
