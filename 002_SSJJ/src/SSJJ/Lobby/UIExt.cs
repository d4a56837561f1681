using System;
using System.Collections.Generic;
using UnityEngine;

namespace SSJJ.Lobby
{
    /// <summary>Small helpers the screens call on GameObjects, Transforms, strings and lists.</summary>
    public static class UIExt
    {
        /// <summary>The component of type T on the object, added first when it has none.</summary>
        public static T GetOrCreateComponent<T>(this GameObject go) where T : Component
        {
            T c = go.GetComponent<T>();
            if (c == null) c = go.AddComponent<T>();
            return c;
        }

        /// <summary>The first descendant with that name (depth first), or null.</summary>
        public static GameObject FindChildByName(this GameObject go, string name)
        {
            Transform t = FindDeep(go.transform, name);
            return t == null ? null : t.gameObject;
        }

        private static Transform FindDeep(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name) return child;
                Transform found = FindDeep(child, name);
                if (found != null) return found;
            }
            return null;
        }

        public static RectTransform GetRectTransform(this Transform t)
        {
            return t as RectTransform ?? t.GetComponent<RectTransform>();
        }

        /// <summary>Destroys every child of the transform.</summary>
        public static void DeleteAllChild(this Transform t)
        {
            for (int i = t.childCount - 1; i >= 0; i--)
                UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
        }

        /// <summary>The text wrapped in a rich-text colour tag, e.g. "#2ce92b".</summary>
        public static string MakeColor(this string text, string htmlColor)
        {
            return "<color=" + htmlColor + ">" + text + "</color>";
        }

        /// <summary>How many items match.</summary>
        public static int CountOf<T>(this IEnumerable<T> items, Func<T, bool> match)
        {
            int n = 0;
            foreach (T item in items)
                if (match(item)) n++;
            return n;
        }

        /// <summary>The weapon prefab a weapon pack holds (its main asset).</summary>
        public static GameObject GetWeaponFromBundle(this AssetBundle bundle)
        {
            return bundle == null ? null : bundle.mainAsset as GameObject;
        }

        /// <summary>True for a null or empty array.</summary>
        public static bool isNull<T>(this T[] array)
        {
            return array == null || array.Length == 0;
        }
    }
}
