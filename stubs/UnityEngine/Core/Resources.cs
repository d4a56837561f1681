// Stand-in for UnityEngine.Resources: the built-in Resources folder is the repo's Resources/ folder when there
// is one; a text file found there is a TextAsset, anything else asked for is a blank placeholder of its type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed partial class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string FindFile(string path)
        {
            var dir = Path.Combine(Application.RootFolder, "Resources");
            if (!Directory.Exists(dir) || string.IsNullOrEmpty(path)) return null;
            var full = Path.Combine(dir, path);
            if (File.Exists(full)) return full;
            var parent = Path.GetDirectoryName(full);
            if (!Directory.Exists(parent)) return null;
            foreach (var f in Directory.EnumerateFiles(parent, Path.GetFileName(full) + ".*")) return f;
            return null;
        }

        /// <summary>Type an untyped Load gives when no file is there: sounds by their folder, else a prefab.</summary>
        static Type GuessType(string path)
        {
            var p = path.Replace('\\', '/').ToLowerInvariant();
            if (p.StartsWith("bgm/") || p.Contains("/bgm/") || p.StartsWith("sound") || p.Contains("/sound") || p.StartsWith("audio") || p.Contains("/audio"))
                return Type.GetType("UnityEngine.AudioClip") ?? typeof(GameObject);
            return typeof(GameObject);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var type = systemTypeInstance ?? typeof(Object);
            var key = type.FullName + "|" + path;
            if (cache.TryGetValue(key, out var o) && o) return o;
            var file = FindFile(path);
            // With no matching file, any type but TextAsset gets a blank placeholder here, whereas
            // Unity returns null.
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
                o = new TextAsset(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(file));
            else if (type == typeof(TextAsset)) o = null;
            else o = Object.CreatePlaceholder(type == typeof(Object) ? GuessType(path) : type, Path.GetFileName(path));
            if (o != null) cache[key] = o;
            return o;
        }
        /// <summary>
        /// Loads at once and is already done when returned, unlike Unity's background load.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(Load<T>(path)); }
        /// <summary>
        /// Does nothing, and the cache keeps the object, unlike Unity, which unloads it.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }

    public partial class ResourceRequest : AsyncOperation
    {
        readonly Object assetValue;
        internal ResourceRequest(Object asset) { assetValue = asset; Complete(); }
        public Object asset { get { return assetValue; } }
    }
}
