using UnityEngine;

namespace Loader
{
    public static class ObjectUtility
    {
        public static GameObject FindObject(string name)
        {
            return GameObject.Find(name);
        }

        /// <summary>
        /// Looks only at the direct path below the parent, as Transform.Find does. Returns null
        /// when either object is missing.
        /// </summary>
        public static GameObject FindObject(string parentName, string name)
        {
            var parent = FindObject(parentName);
            if (parent == null) return null;

            var item = parent.transform.Find(name);
            if (item != null) return item.gameObject;
            return null;
        }

        /// <summary>
        /// Returns default(T) when no object has that name.
        /// </summary>
        public static T FindComponent<T>(string name)
        {
            var obj = FindObject(name);
            return obj != null ? obj.GetComponent<T>() : default(T);
        }

        public static T FindComponent<T>(string parentName, string name)
        {
            var obj = FindObject(parentName, name);
            return obj != null ? obj.GetComponent<T>() : default(T);
        }

        public static T FindComponentInChild<T>(this Transform ancestorNode, string name)
        {
            var obj = FindObjectInChild(ancestorNode, name);
            return obj != null ? obj.GetComponent<T>() : default(T);
        }

        /// <summary>
        /// Depth first and in child order, so the first match down the first branch wins over a
        /// shallower match in a later sibling. The ancestor itself is never checked, and
        /// ancestorNode must not be null. A name found nowhere below is left to Transform.Find: null in a
        /// full scene, an object made on first look-up where the host builds no scene.
        /// </summary>
        public static GameObject FindObjectInChild(this Transform ancestorNode, string name)
        {
            var found = searchChild(ancestorNode, name);
            if (found != null) return found;
            var child = ancestorNode.Find(name);
            return child != null ? child.gameObject : null;
        }

        private static GameObject searchChild(Transform ancestorNode, string name)
        {
            for (var i = 0; i < ancestorNode.childCount; i++)
            {
                if (ancestorNode.GetChild(i).name == name) return ancestorNode.GetChild(i).gameObject;
                var result = searchChild(ancestorNode.GetChild(i), name);
                if (result != null) return result;
            }
            return null;
        }
    }
}
