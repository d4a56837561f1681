/*
 * Keeps a static, process-wide registry of loaded Unity AssetBundles, keyed by their relative
 * path, and loads, looks up and unloads them. LoadBundle is the only place that fills the
 * registry: it tries persistent data, then Resources, then StreamingAssets, and records each
 * bundle along with an AssetBundleResources wrapper. The Get* asset accessors read through that
 * wrapper, so they return null until LoadBundle has completed for that path. Scene, character,
 * weapon and accessory helpers only turn names into bundle paths and then call GetBundle or
 * LoadBundle, and UnloadBundle removes both registry entries.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.IO;
using Loader.Model;
using Loader.AssetBundles;

namespace Loader
{
	public partial class AssetManager
	{
		#region object command
		/// <summary>
		/// Returns a cached asset for the key bundleName_assetName, for example "ui" and "icon"
		/// give "ui_icon"; on a miss it loads the asset from an already loaded bundle and caches
		/// it, while a null result is not cached and is retried on the next call.
		/// </summary>
		public static Object GetReservedObject(string bundleName, string assetName)
		{
			var key = bundleName + "_" + assetName;
			Debug.Log("reserved key : " + key);
			if (reservedGameObjects.Contains(key)) return reservedGameObjects[key] as Object;
			var bundle = AssetManager.GetBundle(bundleName);
			if (bundle != null)
			{
				var val = bundle.LoadAsset<Object>(assetName);
				if (val != null)
				{
					reservedGameObjects[key] = val;
					return val;
				}
			}
			return null;
		}
		/// <summary>
		/// Destroys every cached reserved object and empties the cache, so later GetReservedObject
		/// calls load the assets from their bundles again.
		/// </summary>
		public static void ClearReservedGameObject()
		{
			// Cached values may be any Object type, such as a Texture, so they are iterated as Object.
			foreach (Object o in reservedGameObjects.Values)
			{
				GameObject.Destroy(o);
			}
			reservedGameObjects.Clear();
		}
		#endregion
		#region special bundles
		public const string AssemblyBundleFileName = "assembly";
		public const string SceneAssetFolder = "Scenes";
		public const string MapAssetFolder = "Maps";
		public const string CharacterAssetFolder = "Characters";
		public const string WeaponAssetFolder = "Weapons";
		public const string AccessoryAssetFolder = "Accessory";
		public const string FXAssetFolder = "FXs";
		public const string CommonAssetFolder = "Common";
		/// <summary>
		/// Null until LoadAssemblyBundle or LoadBundle("assembly") has completed.
		/// </summary>
		public static AssetBundle AssemblyBundle { get { return GetBundle(AssemblyBundleFileName); } }
		/// <summary>
		/// Resolves the bundle pair of the currently loaded level through GetSceneBundle and
		/// returns only its asset half, or null when no bundle name can be derived.
		/// </summary>
		public static AssetBundle CurrentSceneAssetBundle
		{
			get
			{
				var sceneBundle = GetSceneBundle(Application.loadedLevelName);
				return sceneBundle != null ? sceneBundle.AssetBundle : null;
			}
		}
		/// <summary>
		/// Copies the registry keys into a new array, so callers can unload bundles while iterating
		/// it without changing the collection being enumerated.
		/// </summary>
		public static string[] LoadedAssetBundleList
		{
			get
			{
				var list = new ArrayList();
				foreach (var key in bundles.Keys) list.Add(key);
				return (string[])list.ToArray(typeof(string));
			}
		}
		#endregion
		#region scene bundle
		/// <summary>
		/// Derives a bundle name from the scene name: without a dot the whole name is used,
		/// otherwise the trimmed text after the first dot, so "Level.forest" gives "forest". The
		/// returned SceneBundle holds whatever GetBundle currently has for its two paths and does
		/// not trigger loading.
		/// </summary>
		public static SceneBundle GetSceneBundle(string sceneName)
		{
			string bundleName = null;
			if (!sceneName.Contains("."))
			{
				bundleName = sceneName;
			}
			else
			{
				var sceneNameDemacation = sceneName.Split('.');
				bundleName = sceneNameDemacation.Length > 1 ? sceneNameDemacation[1].Trim() : null;
			}
			if (bundleName == null) return null;
			var sceneBundle = new SceneBundle(bundleName);
			sceneBundle.AssetBundle = GetBundle(sceneBundle.AssetBundlePath);
			sceneBundle.LevelBundle = GetBundle(sceneBundle.LevelBundlePath);
			return sceneBundle;
		}
		public static bool IsSceneBundleLoaded(string sceneName)
		{
			var sceneBundle = GetSceneBundle(sceneName);
			return sceneBundle != null ? sceneBundle.Loaded : false;
		}
		#endregion
		#region load methods
		public static bool IsAssemblyBundleLoaded
		{
			get { return AssetManager.GetBundle(AssetManager.AssemblyBundleFileName) != null; }
		}
		/// <summary>
		/// The caller's MonoBehaviour hosts the load coroutine, and the yield makes the caller wait
		/// until the bundle is registered; when the bundle is already present this finishes at
		/// once.
		/// </summary>
		public static IEnumerator LoadAssemblyBundle(MonoBehaviour script)
		{
			if (!IsAssemblyBundleLoaded)
			{
				yield return script.StartCoroutine(AssetManager.LoadBundle(AssetManager.AssemblyBundleFileName));
			}
		}
		public static void UnloadAssemblyBundle()
		{
			UnloadBundle(AssemblyBundleFileName);
		}
		/// <summary>
		/// Loads the level bundle first and then the asset bundle, waiting for each in turn, and
		/// only when IsSceneBundleLoaded reports false.
		/// </summary>
		public static IEnumerator LoadSceneBundles(string sceneName, MonoBehaviour script)
		{
			if (!IsSceneBundleLoaded(sceneName))
			{
				var sceneBundle = GetSceneBundle(sceneName);
				yield return script.StartCoroutine(AssetManager.LoadBundle(sceneBundle.LevelBundlePath));
				yield return script.StartCoroutine(AssetManager.LoadBundle(sceneBundle.AssetBundlePath));
			}
		}
		/// <summary>
		/// Unloads only the halves that are currently registered, which avoids the not-found
		/// warning in UnloadBundle.
		/// </summary>
		public static void UnloadSceneBundles(string sceneName)
		{
			var sceneBundle = GetSceneBundle(sceneName);
			if (sceneBundle.AssetBundle != null) UnloadBundle(sceneBundle.AssetBundlePath);
			if (sceneBundle.LevelBundle != null) UnloadBundle(sceneBundle.LevelBundlePath);
		}
		/// <summary>
		/// Unloads every registered bundle except the assembly bundle and three named loading and
		/// common scene bundles. It iterates a snapshot array because UnloadBundle removes entries
		/// from the registry during the loop.
		/// </summary>
		public static void UnloadAssetBundles()
		{
			var list = LoadedAssetBundleList;
			foreach (string path in list)
			{
				if (path != AssemblyBundleFileName && path != "Scenes/scene_loading_asset" && path != "Scenes/scene_loading_level" && path != "Scenes/scene_common_asset") UnloadBundle(path);
			}
		}
		/// <summary>
		/// Builds the path once per distinct caller name and caches it, so "Hero" maps to
		/// "Characters/character_hero". Names that differ only in case get separate cache entries
		/// that hold the same path.
		/// </summary>
		public static AssetBundle GetCharacterBundle(string characterName)
		{
			if (characterBundleNameDic.ContainsKey(characterName))
				characterBundleName = characterBundleNameDic[characterName];
			else
			{
				characterBundleName = CharacterAssetFolder + "/character_" + characterName.ToLower();
				characterBundleNameDic.Add(characterName, characterBundleName);
			}
			return GetBundle(characterBundleName);
		}
		/// <summary>
		/// Same scheme as characters: "Sword" becomes "Weapons/weapon_sword".
		/// </summary>
		public static AssetBundle GetWeaponBundle(string weaponName)
		{
			if (weaponBundleNameDic.ContainsKey(weaponName))
				weaponBundleName = weaponBundleNameDic[weaponName];
			else
			{
				weaponBundleName = WeaponAssetFolder + "/weapon_" + weaponName.ToLower();
				weaponBundleNameDic.Add(weaponName, weaponBundleName);
			}
			return GetBundle(weaponBundleName);
		}
		/// <summary>
		/// "Ring" becomes "Accessory/accessory_ring", cached in the accessory dictionary.
		/// </summary>
		public static AssetBundle GetAccessoryBundle(string name)
		{
			if (accessoryBundleNameDic.ContainsKey(name))
				weaponBundleName = accessoryBundleNameDic[name];
			else
			{
				weaponBundleName = AccessoryAssetFolder + "/accessory_" + name.ToLower();
				accessoryBundleNameDic.Add(name, weaponBundleName);
			}
			return GetBundle(weaponBundleName);
		}
		#endregion
		#region Bundle
		/// <summary>
		/// Path to AssetBundle registry; a Hashtable indexer returns null for a missing key, which
		/// is how the lookups below report an absent bundle.
		/// </summary>
		private static Hashtable bundles = new Hashtable();
		private static Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();

		/// <summary>
		/// Returns null for unknown paths rather than throwing.
		/// </summary>
		public static AssetBundle GetBundle(string path)
		{
			return bundles[path] as AssetBundle;
		}
		public static bool IsBundleExist(string path)
		{
			return bundles[path] != null;
		}
		public static bool IsBundleLoaded(string path)
		{
			return GetBundle(path) != null;
		}
		#endregion
		#region assets
		/// <summary>
		/// Every asset getter follows one pattern: find the resource wrapper that LoadBundle
		/// created for the path and delegate to it, returning null when the bundle is not loaded.
		/// </summary>
		public static Sprite GetSprite(string path, string name, string fatherName = null)
		{
			var bundleTable = bundleAssetsTable[path] as AssetBundleResources;
			return bundleTable != null ? bundleTable.GetSprite(name, fatherName) : null;
		}
		public static TextAsset GetText(string path, string name)
		{
			var bundleTable = bundleAssetsTable[path] as AssetBundleResources;
			return bundleTable != null ? bundleTable.GetText(name) : null;
		}
		public static Texture GetTexture(string path, string name)
		{
			var bundleTable = bundleAssetsTable[path] as AssetBundleResources;
			return bundleTable != null ? bundleTable.GetTexture(name, null) : null;
		}
		public static AudioClip GetAudio(string path, string name)
		{
			var bundleTable = bundleAssetsTable[path] as AssetBundleResources;
			return bundleTable != null ? bundleTable.GetAudio(name) : null;
		}
		public static Material GetMaterial(string path, string name)
		{
			var bundleTable = bundleAssetsTable[path] as AssetBundleResources;
			return bundleTable != null ? bundleTable.GetMaterial(name) : null;
		}
		public static Shader GetShader(string path, string name)
		{
			var bundleTable = bundleAssetsTable[path] as AssetBundleResources;
			return bundleTable != null ? bundleTable.GetShader(name) : null;
		}
		public static GameObject GetGameObject(string path, string name)
		{
			var bundleTable = bundleAssetsTable[path] as AssetBundleResources;
			return bundleTable != null ? bundleTable.GetGameObject(name) : null;
		}
		#endregion
		#region loading bundles
		/// <summary>
		/// Filled in parallel with bundles by LoadBundle and cleared per path by UnloadBundle.
		/// </summary>
		private static Hashtable bundleAssetsTable = new Hashtable();
		/// <summary>
		/// Cache for GetReservedObject, keyed by bundle name and asset name joined with an
		/// underscore.
		/// </summary>
		private static Hashtable reservedGameObjects = new Hashtable();
		/// <summary>
		/// These dictionaries cache computed bundle paths, keyed by the name exactly as the caller
		/// passed it.
		/// </summary>
		private static Dictionary<string, string> characterBundleNameDic = new Dictionary<string, string>();
		private static string characterBundleName = "";
		private static Dictionary<string, string> weaponBundleNameDic = new Dictionary<string, string>();
		private static string weaponBundleName = "";
		private static Dictionary<string, string> accessoryBundleNameDic = new Dictionary<string, string>();

		/// <summary>
		/// Coroutine that waits frame by frame (yield return 1) and reports through the optional
		/// progress object. Each failure sets isLoaded with value left below 1, and a bundle found
		/// in no source sets value to -1. A success sets value to 1.0 after the bundle is named by
		/// its path and registered together with its resource wrapper.
		/// </summary>
		public static IEnumerator LoadBundle(string path, ThreadPriority priority = ThreadPriority.High, ProgressValue progress = null)
		{
			if (IsBundleLoaded(path))
			{
				if (progress != null)
				{
					progress.WWW = null;
					progress.value = 1.0f;
					progress.isLoaded = true;
				}
				yield break;
			}
			// Source order matters: a copy in persistent data, such as a downloaded update, takes
			// precedence over the copies shipped in Resources and StreamingAssets.
			if (FileManager.PersistentDataFileExist(path))
			{
				// Reads the bundle straight from disk under the persistent data folder.
				var request = AssetBundle.LoadFromFileAsync(Path.Combine(Application.persistentDataPath, path));
				request.priority = (int)priority;
				while (!request.isDone)
				{
					if (progress != null)
					{
						progress.WWW = null;
						progress.value = request.progress;
					}
					yield return 1;
				}
				if (request.assetBundle == null)
				{
					if (progress != null)
					{
						progress.isLoaded = true;
					}
					Debug.LogError("error loading asset bundle " + Path.Combine(Application.persistentDataPath, path) + " from persistent file, parse error");
					yield break;
				}
				bundles[path] = request.assetBundle;
				(bundles[path] as AssetBundle).name = path;
				bundleAssetsTable[path] = new AssetBundleResources(bundles[path] as AssetBundle);
				if (progress != null)
				{
					progress.value = 1.0f;
					progress.isLoaded = true;
				}
				Debug.Log("asset bundle " + path + " loaded, from " + Path.Combine(Application.persistentDataPath, path));
			}
			else if (FileManager.ResourceAssetFileExist(path))
			{
				// Here the bundle bytes are stored as a TextAsset, so loading takes two steps:
				// reading the asset fills progress 0 to 0.5, and parsing it fills 0.5 to 1.0, so a
				// parse progress of 0.4 reports 0.7.
				var request = Resources.LoadAsync<TextAsset>(path);
				request.priority = (int)priority;
				while (!request.isDone)
				{
					if (progress != null)
					{
						progress.WWW = null;
						progress.value = request.progress * 0.5f;
					}
					yield return 1;
				}
				var textAsset = request.asset as TextAsset;
				if (textAsset == null)
				{
					if (progress != null)
					{
						progress.isLoaded = true;
					}
					Debug.LogError("error while loading asset bundle " + path + " from Resources, resource not found");
					yield break;
				}
				var aRequest = AssetBundle.LoadFromMemoryAsync(textAsset.bytes);
				aRequest.priority = (int)priority;
				while (!aRequest.isDone)
				{
					if (progress != null)
					{
						progress.WWW = null;
						progress.value = aRequest.progress * 0.5f + 0.5f;
					}
					yield return 1;
				}
				if (aRequest.assetBundle == null)
				{
					if (progress != null)
					{
						progress.isLoaded = true;
					}
					Debug.LogError("error while loading asset bundle " + path + " from Resources, parse error");
					yield break;
				}
				bundles[path] = aRequest.assetBundle;
				(bundles[path] as AssetBundle).name = path;
				bundleAssetsTable[path] = new AssetBundleResources(bundles[path] as AssetBundle);
				if (progress != null)
				{
					progress.value = 1.0f;
					progress.isLoaded = true;
				}
				// The raw bytes are no longer needed once the bundle has been built from memory.
				Resources.UnloadAsset(textAsset);
				Debug.Log("asset bundle " + path + " loaded from Resources");
			}
			else if (FileManager.StreamAssetFileExists(path))
			{
				// StreamingAssets are fetched with WWW; progress.WWW exposes the live request so
				// callers can read download progress from it while the yield waits for completion.
				var url = FileManager.StreamFileWWWPath(path);
				WWW www = new WWW(url);
				www.threadPriority = priority;
				if (progress != null) progress.WWW = www;
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
					if (progress != null)
					{
						progress.isLoaded = true;
					}
					Debug.LogError("error while loading asset bundle " + path + " from Stream : " + www.error);
					yield break;
				}
				bundles[path] = www.assetBundle;
				(bundles[path] as AssetBundle).name = path;
				bundleAssetsTable[path] = new AssetBundleResources(bundles[path] as AssetBundle);
				if (progress != null)
				{
					progress.WWW = null;
					progress.value = 1.0f;
					progress.isLoaded = true;
				}
				www.Dispose();
				Debug.Log("asset bundle " + path + " loaded from Stream");
			}
			else
			{
				if (progress != null)
				{
					progress.WWW = null;
					progress.value = -1.0f;
					progress.isLoaded = true;
				}
				Debug.LogError("asset bundle " + path + " not found");
			}
		}
		/// <summary>
		/// Removes the registry entry before checking it, so an unknown path only logs a warning.
		/// Otherwise the resource wrapper is reset and dropped, and flag goes to
		/// AssetBundle.Unload, where true also unloads objects already loaded from the bundle.
		/// </summary>
		public static void UnloadBundle(string path, bool flag = true)
		{
			var bundle = GetBundle(path);
			bundles.Remove(path);
			if (bundle == null)
			{
				Debug.Log("warning while unload bundle : " + path + " not found");
			}
			else
			{
				var bundleTable = bundleAssetsTable[path] as AssetBundleResources;
				if (bundleTable != null)
				{
					Debug.Log("reset asset bundle " + path);
					bundleTable.Reset();
					bundleAssetsTable.Remove(path);
				}
				bundle.Unload(flag);
				Debug.Log("asset bundle " + path + " unloaded");
			}
		}
		#endregion
	}
}
