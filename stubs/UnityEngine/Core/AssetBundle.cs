// Stand-in for UnityEngine.AssetBundle (+AssetBundleRequest, AssetBundleCreateRequest) and TextAsset: an asset
// bundle is a folder of that name; LoadAsset reads the file of that name in it as a TextAsset when one is there,
// else gives a blank placeholder of the type asked (art is not shipped), with the children that a
// "<name>.children.txt" there lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public TextAsset() { }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes ?? new byte[0]; }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) return Encoding.UTF8.GetString(data, 3, data.Length - 3);
                return Encoding.UTF8.GetString(data);
            }
        }
        public override string ToString() { return text; }
    }

    public partial class AssetBundle : Object
    {
        /// <summary>The folder the bundle stands for (null for a bundle read from memory).</summary>
        internal string folder;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        AssetBundle() { }

        internal static AssetBundle FromPath(string path)
        {
            var b = new AssetBundle { folder = Directory.Exists(path) ? path : null };
            b.name = Path.GetFileName(path.TrimEnd('/', '\\'));
            PrefabLayouts.Read(b.folder);
            return b;
        }
        /// <summary>
        /// The bytes are not read, so the bundle has no folder and every LoadAsset gives a blank
        /// placeholder, or null for a TextAsset, where Unity would load the bundle's contents.
        /// </summary>
        internal static AssetBundle FromBytes(byte[] bytes) { return new AssetBundle { name = "memory" }; }

        public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0u, 0ul); }
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (path == null || !(Directory.Exists(path) || File.Exists(path)))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return FromPath(path);
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }
        public static AssetBundle LoadFromMemory(byte[] binary) { return binary == null ? null : FromBytes(binary); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(LoadFromMemory(binary)); }

        public Object mainAsset { get { return null; } }

        string FindFile(string assetName)
        {
            if (folder == null || string.IsNullOrEmpty(assetName)) return null;
            var direct = Path.Combine(folder, assetName);
            if (File.Exists(direct)) return direct;
            var file = Path.GetFileName(assetName);
            var bare = Path.GetFileNameWithoutExtension(assetName);
            foreach (var f in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
            {
                var n = Path.GetFileName(f);
                if (string.Equals(n, file, StringComparison.OrdinalIgnoreCase)) return f;
                if (string.Equals(Path.GetFileNameWithoutExtension(f), bare, StringComparison.OrdinalIgnoreCase) && n != ".gitkeep") return f;
            }
            return null;
        }

        /// <summary>
        /// Unity lists full lowercase project paths starting with assets/, whereas here the paths
        /// are relative to the folder, lowercased, with .gitkeep files left out.
        /// </summary>
        public string[] GetAllAssetNames()
        {
            var l = new List<string>();
            if (folder != null)
                foreach (var f in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
                    if (Path.GetFileName(f) != ".gitkeep") l.Add(Path.GetRelativePath(folder, f).Replace('\\', '/').ToLowerInvariant());
            return l.ToArray();
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name, Type type)
        {
            if (name == null) throw new NullReferenceException("The input asset name cannot be null.");
            if (type == null) type = typeof(Object);
            var key = type.FullName + "|" + name;
            if (loaded.TryGetValue(key, out var o) && o) return o;
            var file = FindFile(name);
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
                o = new TextAsset(Path.GetFileNameWithoutExtension(name), File.ReadAllBytes(file));
            else if (type == typeof(TextAsset)) o = null;
            else o = CreatePlaceholder(type, Path.GetFileNameWithoutExtension(name));
            // A prefab whose script walks its children before looking any up (a view): the child paths it holds,
            // one a line, in "<prefab>.children.txt" beside it.
            var children = o is GameObject ? FindFile(Path.GetFileNameWithoutExtension(name) + ".children.txt") : null;
            if (children != null)
                foreach (var line in File.ReadAllLines(children))
                    if (line.Trim().Length > 0) ((GameObject)o).transform.Find(line.Trim());
            if (o != null) loaded[key] = o;
            return o;
        }
        /// <summary>
        /// Gives only the main asset, while Unity also returns its sub-assets.
        /// </summary>
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { var o = LoadAsset<T>(name); return o != null ? new[] { o } : new T[0]; }
        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(LoadAsset(name)); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return new AssetBundleRequest(LoadAsset<T>(name)); }
        public T[] LoadAllAssets<T>() where T : Object
        {
            var all = LoadAllAssets(typeof(T));
            var r = new List<T>();
            foreach (var o in all) if (o is T t) r.Add(t);
            return r.ToArray();
        }
        public Object[] LoadAllAssets(Type type)
        {
            var l = new List<Object>();
            foreach (var n in GetAllAssetNames()) { var o = LoadAsset(n, type); if (o != null) l.Add(o); }
            return l.ToArray();
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            // GameObjects are left alive and other objects are only marked destroyed, while
            // Unity's Unload(true) destroys every object loaded from the bundle.
            if (unloadAllLoadedObjects)
                foreach (var o in loaded.Values) if (o is GameObject) { } else o.destroyed = true;
            loaded.Clear();
        }
    }

    public partial class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle bundle;
        internal AssetBundleCreateRequest(AssetBundle b) { bundle = b; Complete(); }
        public AssetBundle assetBundle { get { return bundle; } }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        readonly Object assetValue;
        readonly Object[] all;
        internal AssetBundleRequest(Object asset, Object[] allAssets = null) { assetValue = asset; all = allAssets ?? (asset != null ? new[] { asset } : new Object[0]); Complete(); }
        public Object asset { get { return assetValue; } }
    }
}
