// Stand-in for UnityEngine.Application: the platform (a Windows player), the paths (streamingAssetsPath = the
// repo's StreamingAssets/, persistentDataPath = a folder outside the repo, dataPath under it), level loading by name, log events.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, NaCl = 12, LinuxPlayer = 13,
        FlashPlayer = 15, LinuxEditor = 16, WebGLPlayer = 17, MetroPlayerX86 = 18, WSAPlayerX86 = 18, MetroPlayerX64 = 19,
        WSAPlayerX64 = 19, MetroPlayerARM = 20, WSAPlayerARM = 20, WP8Player = 21, BlackBerryPlayer = 22, TizenPlayer = 23,
        PSP2 = 24, PS4 = 25, PSM = 26, XboxOne = 27, SamsungTVPlayer = 28, WiiU = 30, tvOS = 31, Switch = 32
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public sealed partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceivedThreaded;
        [ThreadStatic] static bool inLogCallback;
        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            if (inLogCallback) return;
            inLogCallback = true;
            try { logMessageReceivedThreaded?.Invoke(condition, stack, type); }
            catch (Exception) { }
            finally { inLogCallback = false; }
        }

        /// <summary>Set by Application.Quit; the host stops its frames when it sees it.</summary>
        public static bool QuitRequested { get; private set; }
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            QuitRequested = true;
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get; set; } = "1.0.0";
        public static string bundleIdentifier { get { return identifier; } }
        public static string identifier { get; set; } = "com.ssjj.client";

        // ---- paths ----
        static string rootPath, persistentPath;
        /// <summary>The folder holding the repo (SSJJ_ROOT, else the folder above the program holding SSJJ.sln).</summary>
        internal static string RootFolder
        {
            get
            {
                if (rootPath != null) return rootPath;
                var env = Environment.GetEnvironmentVariable("SSJJ_ROOT");
                if (!string.IsNullOrEmpty(env)) return rootPath = Path.GetFullPath(env);
                foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (File.Exists(Path.Combine(d.FullName, "SSJJ.sln"))) return rootPath = d.FullName;
                return rootPath = Directory.GetCurrentDirectory();
            }
        }
        /// <summary>The player's data folder, which the code writes into on PC (downloaded images): kept outside
        /// the repo, under persistentDataPath.</summary>
        public static string dataPath
        {
            get { var p = Path.Combine(persistentDataPath, "Data"); Directory.CreateDirectory(p); return p.Replace('\\', '/'); }
        }
        public static string streamingAssetsPath { get { return Path.Combine(RootFolder, "StreamingAssets").Replace('\\', '/'); } }
        public static string persistentDataPath
        {
            get
            {
                // Unity builds this folder from the company and product names. Here it is
                // SSJJ_DATA, or .ssjj under the user's home, or under the temp folder when no home
                // is known, and it is created on first read.
                if (persistentPath != null) return persistentPath;
                var env = Environment.GetEnvironmentVariable("SSJJ_DATA");
                var p = !string.IsNullOrEmpty(env) ? env
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify) is string h && h.Length > 0 ? h : Path.GetTempPath(), ".ssjj");
                p = Path.GetFullPath(p);
                Directory.CreateDirectory(p);
                return persistentPath = p.Replace('\\', '/');
            }
        }

        // ---- levels (the old names of SceneManager's calls) ----
        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name, SceneManagement.LoadSceneMode.Additive); }

        /// <summary>
        /// Only logs the address, while Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }
}
