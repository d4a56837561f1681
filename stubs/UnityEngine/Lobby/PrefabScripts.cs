// Stand-in for the scripts a prefab carries in the game's bundles (the prefabs are art and are not shipped): a
// prefab placeholder (a GameObject loaded from an asset bundle or Resources) whose name is the name of one
// MonoBehaviour class of the game (Assembly-CSharp) carries that script, as the prefab of that name does
// (CommonUI, PopupMessageDistributor, ...). On the prefab asset the script does not wake; its Instantiate'd copy does.
// Where the code adds that script to the copy itself, the prefab did not carry it: the one there is the one added.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class PrefabScripts
    {
        static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();

        internal static GameObject Attach(GameObject prefab)
        {
            var type = Script(prefab.name);
            if (type != null && prefab.FindComponent(type) == null) prefab.AddComponent(type).fromPrefab = true;
            return prefab;
        }

        /// <summary>The script a prefab's copy carries when the code adds that same script to it: the one component.</summary>
        internal static Component Carried(GameObject go, Type type)
        {
            var name = go.name.EndsWith("(Clone)") ? go.name.Substring(0, go.name.Length - 7) : go.name;
            return Script(name) == type ? go.FindComponent(type) : null;
        }

        static Type Script(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (scripts)
            {
                Type found;
                if (scripts.TryGetValue(name, out found)) return found;
                int count = 0;
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a.GetName().Name != "Assembly-CSharp") continue;
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (var t in types)
                        if (t != null && t.Name == name && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(MonoBehaviour).IsAssignableFrom(t))
                        { found = t; count++; }
                }
                // a name two classes share names neither for sure
                if (count != 1) found = null;
                scripts[name] = found;
                return found;
            }
        }
    }
}
