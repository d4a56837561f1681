using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.UI.View
{
    /// <summary>
    /// Base of the generated views (LobbyUIView, RoomUIView, ...). Init binds every view property to
    /// the widget of the same name under the owner: goX gets the GameObject named X, btnX its
    /// Button, imgX its Image and txtX its Text.
    /// </summary>
    public class UIView
    {
        public MonoBehaviour Owner { get; private set; }

        public virtual void Init(MonoBehaviour owner)
        {
            Owner = owner;
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!p.CanWrite) continue;
                string name;
                if (p.PropertyType == typeof(GameObject) && p.Name.StartsWith("go")) name = p.Name.Substring(2);
                else if (p.PropertyType == typeof(Button) && p.Name.StartsWith("btn")) name = p.Name.Substring(3);
                else if (p.PropertyType == typeof(Image) && p.Name.StartsWith("img")) name = p.Name.Substring(3);
                else if (p.PropertyType == typeof(Text) && p.Name.StartsWith("txt")) name = p.Name.Substring(3);
                else continue;

                Transform child = FindChild(owner.transform, name) ?? owner.transform.Find(name);
                if (child == null) continue;
                if (p.PropertyType == typeof(GameObject))
                    p.SetValue(this, child.gameObject, null);
                else
                {
                    Component c = child.GetComponent(p.PropertyType);
                    if (c == null) c = child.gameObject.AddComponent(p.PropertyType);
                    p.SetValue(this, c, null);
                }
            }
        }

        /// <summary>The component of type T on the widget of that name under the owner (added when missing).</summary>
        public T GetUIByName<T>(string name) where T : Component
        {
            Transform child = FindChild(Owner.transform, name) ?? Owner.transform.Find(name);
            if (child == null) return null;
            T c = child.GetComponent<T>();
            if (c == null) c = child.gameObject.AddComponent<T>();
            return c;
        }

        private static Transform FindChild(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name) return child;
                Transform found = FindChild(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
