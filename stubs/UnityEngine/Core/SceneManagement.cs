// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode): scenes are not written, so a
// scene is loaded by name through the host's hook EngineLoop.SceneBuilder, which builds the scene's objects.
// A single load destroys every object not marked DontDestroyOnLoad first. Loads happen at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public partial struct Scene
    {
        readonly int handleValue;
        internal Scene(int handle) { handleValue = handle; }
        public string name { get { return SceneManager.NameOf(handleValue); } }
        public int buildIndex { get { return SceneManager.BuildIndexOf(name); } }
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            foreach (var go in GameObject.SceneObjects()) if (go.sceneHandle == handleValue && go.transform.parentRaw == null) l.Add(go);
            return l.ToArray();
        }
        public override int GetHashCode() { return handleValue; }
        public override bool Equals(object other) { return other is Scene s && s.handleValue == handleValue; }
        public static bool operator ==(Scene a, Scene b) { return a.handleValue == b.handleValue; }
        public static bool operator !=(Scene a, Scene b) { return a.handleValue != b.handleValue; }
    }

    public partial class SceneManager
    {
        internal static int activeHandle = 1;
        static int nextHandle = 2;
        static readonly Dictionary<int, string> loaded = new Dictionary<int, string> { { 1, "" } };
        static readonly List<string> buildOrder = new List<string>();

        class PendingLoad { public string name; public LoadSceneMode mode; public AsyncOperation op; public int frame; }
        static readonly List<PendingLoad> pending = new List<PendingLoad>();

        internal static string NameOf(int handle) { return loaded.TryGetValue(handle, out var n) ? n : ""; }
        /// <summary>Build index of a scene: the host's table (EngineLoop.SceneNames), else the order of first load.</summary>
        internal static int BuildIndexOf(string name)
        {
            int i = EngineLoop.SceneNames.IndexOf(name);
            if (i >= 0) return i;
            i = buildOrder.IndexOf(name);
            if (i < 0) { buildOrder.Add(name); i = buildOrder.Count - 1; }
            return EngineLoop.SceneNames.Count + i;
        }

        public static int sceneCount { get { return loaded.Count; } }
        public static Scene GetActiveScene() { return new Scene(activeHandle); }
        public static Scene GetSceneAt(int index)
        {
            int i = 0;
            foreach (var kv in loaded) if (i++ == index) return new Scene(kv.Key);
            return new Scene(0);
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { var op = new AsyncOperation(); Queue(sceneName, mode, op); return op; }

        static void Queue(string name, LoadSceneMode mode, AsyncOperation op)
        {
            pending.Add(new PendingLoad { name = name, mode = mode, op = op, frame = Time.frameCount });
        }

        static void Unload(int handle)
        {
            foreach (var go in GameObject.SceneObjects())
                if (go.sceneHandle == handle && go.transform.parentRaw == null && !go.dontDestroyOnLoad) go.DestroyNow();
            loaded.Remove(handle);
            if (activeHandle == handle) { foreach (var k in loaded.Keys) { activeHandle = k; break; } }
        }

        /// <summary>Run by the frame loop at the end of each frame: performs the loads asked for.</summary>
        internal static void RunPendingLoads()
        {
            // a load asked for while these scenes are built waits for the next frame, as in the engine
            for (int n = pending.Count; n > 0 && pending.Count > 0; n--)
            {
                var p = pending[0];
                if (p.op != null && !p.op.allowActivation)
                {
                    // an async load waits, loaded to 90 %, until the code allows its activation
                    p.op.progressValue = 0.9f;
                    return;
                }
                pending.RemoveAt(0);
                Load(p.name, p.mode);
                p.op?.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            int handle = nextHandle++;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in GameObject.SceneObjects())
                    if (go.transform.parentRaw == null && !go.dontDestroyOnLoad && !go.destroyed) go.DestroyNow();
                foreach (var kv in new List<KeyValuePair<int, string>>(loaded))
                    loaded.Remove(kv.Key);
                // objects kept across the load move to the new scene
                loaded[handle] = name;
                foreach (var go in GameObject.SceneObjects()) go.sceneHandle = handle;
                activeHandle = handle;
                Build(name, mode);
            }
            else
            {
                loaded[handle] = name;
                int was = activeHandle;
                activeHandle = handle;
                Build(name, mode);
                activeHandle = was;
            }
        }

        static void Build(string name, LoadSceneMode mode)
        {
            var builder = EngineLoop.SceneBuilder;
            if (builder == null) { Debug.LogError("no scene builder: scene " + name + " stays empty"); return; }
            try { builder(name, mode); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        /// <summary>The host's hook: builds the objects of the named scene (called at the end of the frame in
        /// which the code asked for the load, after the old scene's objects were destroyed for a single load).</summary>
        public static Action<string, SceneManagement.LoadSceneMode> SceneBuilder;
        /// <summary>The host's scene list (build index = position).</summary>
        public static readonly List<string> SceneNames = new List<string>();
    }
}
