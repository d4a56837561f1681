// Stand-in for the child objects a prefab (or the scene object made from it) holds in the game's bundles: a bundle
// folder may ship "NAME.prefab.txt", one child path a line ("MainBg/selectFree/searchIdText"), for a screen whose
// script walks its children instead of finding them by name. A placeholder of that name (a prefab loaded from a
// bundle, or the scene object a look-up makes) gets those children, empty, as the prefab would hold them; a path
// written "!A/B" is a child the prefab holds hidden.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    static class PrefabLayouts
    {
        static readonly Dictionary<string, string[]> layouts = new Dictionary<string, string[]>();

        /// <summary>Reads the layouts a bundle folder ships.</summary>
        internal static void Read(string folder)
        {
            if (folder == null) return;
            foreach (var f in Directory.GetFiles(folder, "*.prefab.txt"))
            {
                var name = Path.GetFileName(f);
                lock (layouts) layouts[name.Substring(0, name.Length - ".prefab.txt".Length)] = File.ReadAllLines(f);
            }
        }

        /// <summary>Gives a placeholder the children its prefab holds.</summary>
        internal static GameObject Build(GameObject go)
        {
            string[] paths;
            lock (layouts) if (!layouts.TryGetValue(go.name, out paths)) return go;
            // a child named as one of the game's scripts carries it, as the prefab's child does
            foreach (var p in paths)
            {
                var path = p.Trim();
                if (path.Length == 0) continue;
                var child = PrefabScripts.Attach(go.transform.Find(path.TrimStart('!')).gameObject);
                if (path[0] == '!') child.SetActive(false);
            }
            return go;
        }
    }
}
