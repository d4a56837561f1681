using System.Collections.Generic;
using UnityEngine;

namespace Loader.AssetBundles
{
	/// <summary>
	/// The assets of one loaded bundle, looked up by name and type and kept once found, so that AssetManager's
	/// getters load each asset once. Reset drops what is kept (the bundle is being unloaded).
	/// </summary>
	public class AssetBundleResources
	{
		private AssetBundle bundle;
		private Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public AssetBundleResources(AssetBundle bundle)
		{
			this.bundle = bundle;
		}

		private T get<T>(string name) where T : Object
		{
			if (bundle == null || string.IsNullOrEmpty(name)) return null;
			string key = typeof(T).Name + ":" + name;
			Object asset;
			if (assets.TryGetValue(key, out asset)) return asset as T;
			T loaded = bundle.LoadAsset<T>(name);
			if (loaded != null) assets[key] = loaded;
			return loaded;
		}

		/// <summary>
		/// With a fatherName the asset is one of the sub-assets of that asset (e.g. the sprites of a sprite sheet).
		/// </summary>
		private T getSub<T>(string name, string fatherName) where T : Object
		{
			if (string.IsNullOrEmpty(fatherName)) return get<T>(name);
			if (bundle == null) return null;
			string key = typeof(T).Name + ":" + fatherName + "/" + name;
			Object asset;
			if (assets.TryGetValue(key, out asset)) return asset as T;
			foreach (T sub in bundle.LoadAssetWithSubAssets<T>(fatherName))
			{
				if (sub != null && sub.name == name)
				{
					assets[key] = sub;
					return sub;
				}
			}
			return null;
		}

		public Sprite GetSprite(string name, string fatherName = null)
		{
			return getSub<Sprite>(name, fatherName);
		}

		public TextAsset GetText(string name)
		{
			return get<TextAsset>(name);
		}

		public Texture GetTexture(string name, string fatherName = null)
		{
			return getSub<Texture>(name, fatherName);
		}

		public AudioClip GetAudio(string name)
		{
			return get<AudioClip>(name);
		}

		public Material GetMaterial(string name)
		{
			return get<Material>(name);
		}

		public Shader GetShader(string name)
		{
			return get<Shader>(name);
		}

		public GameObject GetGameObject(string name)
		{
			return get<GameObject>(name);
		}

		public void Reset()
		{
			assets.Clear();
			bundle = null;
		}
	}
}
