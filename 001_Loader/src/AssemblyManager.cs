/*
 * Loads game assemblies from an asset bundle, caches them by name and resolves types from them
 * through a per-assembly type cache. On Android the "assets/library/<name>.dll.bytes" text assets
 * are loaded with Assembly.Load. On other platforms those bytes are not loaded, and type lookup
 * tries Assembly-CSharp first, then the cached assembly. On iOS, LoadAllAssembly fills the cache
 * from assemblies already in the AppDomain.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Loader
{
	public class AssemblyManager
	{
		/// <summary>
		/// Keyed by assembly simple name; StartAssembly's setter writes here directly.
		/// </summary>
		public static Hashtable assemblyCache = new Hashtable ();

		private static Assembly defaultCSharpAssembly;

		/// <summary>
		/// Assembly name to type name to Type; failed lookups are cached as null too.
		/// </summary>
		private static Dictionary<string,Dictionary<string,Type>> cacheType = new Dictionary<string, Dictionary<string, Type>>();

		/// <summary>
		/// Found lazily by name; if absent it returns null and rescans on the next access.
		/// </summary>
		public static Assembly DefaultCSharpAssembly {
			get {
				if (defaultCSharpAssembly != null)
					return defaultCSharpAssembly;
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies ();
				foreach (var item in assemblies) {
					if (item.GetName ().Name == "Assembly-CSharp") {
						defaultCSharpAssembly = item;
						break;
					}
				}
				return defaultCSharpAssembly;
			}
		}

		public static Assembly StartAssembly{
			get{
				return GetAssembly ("Start");
			}
			set{ 
				AssemblyManager.assemblyCache ["Start"] = value;
			}
		}

		public static Assembly SSJJSerializerAssembly{
			get{ 
				return GetAssembly ("SSJJ.Serializer");
			}
		}



		/// <summary>
		/// Returns null for a name that was never cached.
		/// </summary>
		public static Assembly GetAssembly(string name){
			return assemblyCache [name] as Assembly;
		}

		/// <summary>
		/// The bundle is unloaded before and after, and the three assemblies load in order, each
		/// awaited before the next.
		/// </summary>
		public static IEnumerator LoadAllAssembly (MonoBehaviour script){
			AssetManager.UnloadAssemblyBundle ();
			string[] names = new string[]{"SSJJ","SSJJ.Data","SSJJ.Serializer"};
			foreach (var name in names) {
				yield return script.StartCoroutine (AssemblyManager.LoadAssembly (name, script));
			}
			AssetManager.UnloadAssemblyBundle ();
			if (PlatformManager.IsIOS) {
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				foreach (var assembly in assemblies)
					AssemblyManager.assemblyCache[assembly.GetName().Name] = assembly;
			}
		}

		/// <summary>
		/// Loads the assembly bundle on demand; only Android turns the bytes into an Assembly.
		/// </summary>
		public static IEnumerator LoadAssembly(string name, MonoBehaviour script){
			if(!AssetManager.IsAssemblyBundleLoaded){
				yield return script.StartCoroutine(AssetManager.LoadAssemblyBundle(script));
			}
			if (!AssetManager.IsAssemblyBundleLoaded) {
				Debug.LogError ("assembly bundle can not found");
			} else {
				TextAsset textAsset = AssetManager.AssemblyBundle.LoadAsset("assets/library/"+name+".dll.bytes") as TextAsset;
				if(textAsset == null){
					Debug.LogError("assembly "+name+" not found in assembly bundle");
				}else if(PlatformManager.IsAndroid){
					Assembly assembly = Assembly.Load(textAsset.bytes);
					AssemblyManager.assemblyCache[name] = assembly;
				}
			}
		}

		/// <summary>
		/// Removing the type cache after a reload keeps types from the earlier assembly, or cached
		/// nulls, from being returned.
		/// </summary>
		public static IEnumerator  LoadSceneAssembly(string name, MonoBehaviour script){
			yield return script.StartCoroutine (AssetManager.LoadSceneBundles (name, script));
			Loader.Model.SceneBundle sceneBundle = AssetManager.GetSceneBundle (name);
			if (sceneBundle == null || sceneBundle.AssetBundle == null) {
				Debug.LogError ("scene asset bundle not found : " + name);
			} else {
				TextAsset textAsset = sceneBundle.AssetBundle.LoadAsset ("assets/library/" + name + ".dll.bytes") as TextAsset;
				if (textAsset == null){
					Debug.LogError("scene assembly not found in asset bundle");
				}else if(PlatformManager.IsAndroid){
					Assembly assembly = Assembly.Load(textAsset.bytes);
					AssemblyManager.assemblyCache[name] = assembly;
					cacheType.Remove(name);
				}
			}
		}

		/// <summary>
		/// A first lookup creates the per-assembly cache and stores the result; a repeat call
		/// returns it without searching. On Android the named assembly must already be cached,
		/// since it is used without a null check.
		/// </summary>
		public static Type GetAssemblyType(string assembly, string typeName){
			Type type;
			Dictionary<string,Type> typeCache = null;
			if(cacheType.ContainsKey(assembly)){
				typeCache = cacheType[assembly];
			}
			if(typeCache == null){
				typeCache = new Dictionary<string, Type>();
				cacheType.Add(assembly, typeCache);
			}
			if(typeCache.ContainsKey(typeName))
				return typeCache[typeName];
			if(PlatformManager.IsAndroid)
				type = GetAssembly (assembly).GetType (typeName);
			else{
				type = DefaultCSharpAssembly.GetType(typeName);
				if(type == null){
					Assembly asm = GetAssembly(assembly);
					if(asm != null)
						type = asm.GetType (typeName);
				}
			}
			// A cached null persists until the entry is removed, as LoadSceneAssembly does.
			typeCache.Add(typeName, type);
			return type;
		}

		public static Type GetDefaultAssemblyType(string typeName){
			Type type = DefaultCSharpAssembly.GetType(typeName);
			return type;
		}


	}
}
