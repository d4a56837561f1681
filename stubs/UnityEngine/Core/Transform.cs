// Stand-in for UnityEngine.Transform and UnityEngine.RectTransform: the scene graph's tree (parent, children,
// Find by name/path - a child a scene would hold is made empty on first look-up - sibling order) and the
// position/rotation/scale arithmetic; RectTransform keeps the UI layout values (anchors, pivot, size).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public partial class Transform : Component, IEnumerable
    {
        Transform parentRef;
        readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        internal List<Transform> Children() { return new List<Transform>(children); }
        internal void RemoveChild(Transform t) { children.Remove(t); if (t.parentRef == this) t.parentRef = null; }
        internal void SetParentRaw(Transform p) { parentRef = p; p.children.Add(this); }
        internal void CopyLocal(Transform t) { localPos = t.localPos; localRot = t.localRot; localScl = t.localScl; if (this is RectTransform a && t is RectTransform b) a.CopyRect(b); }

        public bool hasChanged { get; set; }
        internal Transform parentRaw { get { return parentRef; } }
        /// <summary>The parent; an object GameObject.Find made up (no scene built it) gets a made-up parent on
        /// first look-up too, as a scene object sits under one (a UI element under its panel/canvas).</summary>
        public Transform parent
        {
            // Reading parent can create objects here: an object made by GameObject.Find gets an
            // empty parent on first read, where Unity only returns the parent or null.
            get
            {
                var go = gameObjectRef;
                if (parentRef == null && go != null && go.madeByFind && !go.destroyed)
                {
                    go.madeByFind = false;
                    var p = GameObject.CreateStandIn(go.name + " (parent)", null, go.owner);
                    p.sceneHandle = go.sceneHandle;
                    if (!go.isAsset) SetParentRaw(p.transform);
                }
                return parentRef;
            }
            set { SetParent(value, true); }
        }
        public Transform root { get { var t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentRef) return;
            for (var t = p; t != null; t = t.parentRef) if (t == this) return;
            var go = gameObject;
            bool wasActive = go.activeInHierarchy && go.InScene;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = p;
            if (p != null) p.children.Add(this);
            if (go.isAsset && p != null && !p.gameObject.isAsset) go.AdoptIntoScene();
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p != null ? p.lossyScale : Vector3.one;
                localScl = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
            }
            bool isActive = go.activeInHierarchy && go.InScene;
            if (wasActive != isActive) EngineLoop.HierarchyActivationChanged(go, isActive);
        }

        public Transform GetChild(int index)
        {
            if (index < 0) throw new UnityException("Transform child out of bounds");
            while (index >= children.Count && gameObject.standIn) GameObject.CreateStandIn("Child" + children.Count, this);
            if (index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        /// <summary>Finds a child by name or path ("a/b"); a child no scene built is made empty under this one.</summary>
        public Transform Find(string n)
        {
            if (n == null) return null;
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                if (part == "..") next = t.parentRef;
                else foreach (var c in t.children) if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
                // A missing part is created as an empty child, so Find never returns null for a
                // non-null name, while Unity returns null.
                if (next == null) next = GameObject.CreateStandIn(part, t).transform;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
        public void DetachChildren() { foreach (var c in Children()) c.SetParent(null, true); }
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, while Unity also reorders root objects within
            // their scene.
            if (parentRef == null) return;
            parentRef.children.Remove(this);
            parentRef.children.Insert(Math.Max(0, Math.Min(index, parentRef.children.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

        // ---- local values ----
        public Vector3 localPosition { get { return localPos; } set { localPos = value; hasChanged = true; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; hasChanged = true; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        // ---- world values ----
        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(localPos, localRot, localScl);
                return parentRef != null ? parentRef.localToWorldMatrix * m : m;
            }
        }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
        public Vector3 position
        {
            get { return parentRef != null ? parentRef.TransformPoint(localPos) : localPos; }
            set { localPosition = parentRef != null ? parentRef.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return parentRef != null ? parentRef.rotation * localRot : localRot; }
            set { localRotation = parentRef != null ? Quaternion.Inverse(parentRef.rotation) * value : value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { var s = localScl; if (parentRef != null) s = Vector3.Scale(parentRef.lossyScale, s); return s; }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : TransformDirection(t); }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            var q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRot * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    public partial class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        Vector2 anchorMinV = new Vector2(0.5f, 0.5f), anchorMaxV = new Vector2(0.5f, 0.5f), pivotV = new Vector2(0.5f, 0.5f);
        Vector2 sizeDeltaV = new Vector2(100f, 100f);

        internal RectTransform() { }
        internal void CopyRect(RectTransform r) { anchorMinV = r.anchorMinV; anchorMaxV = r.anchorMaxV; pivotV = r.pivotV; sizeDeltaV = r.sizeDeltaV; }

        public Vector2 anchorMin { get { return anchorMinV; } set { anchorMinV = value; } }
        public Vector2 anchorMax { get { return anchorMaxV; } set { anchorMaxV = value; } }
        public Vector2 pivot { get { return pivotV; } set { pivotV = value; } }
        public Vector2 sizeDelta { get { return sizeDeltaV; } set { sizeDeltaV = value; } }
        public Vector2 anchoredPosition
        {
            // Here anchoredPosition is simply localPosition's x and y, while in Unity it is
            // measured from the anchors' reference point, so the two differ unless the anchors
            // meet at the parent's pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

        Vector2 ParentSize()
        {
            if (parentRaw is RectTransform p) { var r = p.rect; return new Vector2(r.width, r.height); }
            return new Vector2(Screen.width, Screen.height);
        }
        Vector2 Size()
        {
            var ps = ParentSize();
            return new Vector2(sizeDeltaV.x + ps.x * (anchorMaxV.x - anchorMinV.x), sizeDeltaV.y + ps.y * (anchorMaxV.y - anchorMinV.y));
        }
        public Rect rect
        {
            get { var s = Size(); return new Rect(-pivotV.x * s.x, -pivotV.y * s.y, s.x, s.y); }
        }
        public Vector2 offsetMax
        {
            get { var s = Size(); return anchoredPosition + new Vector2(s.x * (1 - pivotV.x), s.y * (1 - pivotV.y)); }
            set { var d = value - offsetMax; sizeDeltaV += d; anchoredPosition += new Vector2(d.x * pivotV.x, d.y * pivotV.y); }
        }
    }
}
