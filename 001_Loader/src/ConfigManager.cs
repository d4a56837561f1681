/*
 * Loads up to two copies of config.xml, one from persistent data and one from StreamingAssets, and
 * compares them to decide whether shipped bundles are newer than the saved files. LoadConfigFile
 * must finish before ConfigFile, BundleUpgraded or ClearFileForBundleUpgraded give meaningful
 * results. ConfigFile prefers the persistent copy.
 */
using System.Collections;
using System.Collections.Generic;
using Loader.Model;
using UnityEngine;

namespace Loader
{
	public class ConfigManager
	{
		public const string ConfigFileName = "config.xml";
		public const string StreamAssetListFileName = "assets.txt";
		public const string ResourceAssetListFileName = "assets.txt";
		public static ConfigFile PersistentConfigFile;
		public static ConfigFile ResourceConfigFile;
		public static ConfigFile ConfigFile { get { return PersistentConfigFile != null ? PersistentConfigFile : ResourceConfigFile; } }
		/// <summary>
		/// True only when both configs exist and the shipped one is newer by version, or by build
		/// at equal version: 2/5 against 2/3 is true, 1/9 against 2/0 is false.
		/// </summary>
		public static bool BundleUpgraded
		{
			get
			{
				if (PersistentConfigFile == null || ResourceConfigFile == null)
					return false;
				return ResourceConfigFile.Version > PersistentConfigFile.Version ||
					(ResourceConfigFile.Version == PersistentConfigFile.Version && ResourceConfigFile.Build > PersistentConfigFile.Build);
			}
		}
		/// <summary>
		/// Checks persistent data first and then StreamingAssets, waiting for each ConfigFile to
		/// finish parsing before continuing.
		/// </summary>
		public static IEnumerator LoadConfigFile(MonoBehaviour script)
		{
			// in persistent file
			if (FileManager.PersistentDataFileExist(ConfigManager.ConfigFileName))
			{
				var path = FileManager.PersistentFileWWWPath(ConfigManager.ConfigFileName);
				PersistentConfigFile = new ConfigFile(path);
				Debug.Log("persistent config path : " + path);
				yield return script.StartCoroutine(PersistentConfigFile.LoadConfigFile());
			}
			// in stream file
			if (FileManager.StreamAssetFileExists(ConfigManager.ConfigFileName))
			{
				var path = FileManager.StreamFileWWWPath(ConfigManager.ConfigFileName);
				ResourceConfigFile = new ConfigFile(path);
				yield return script.StartCoroutine(ResourceConfigFile.LoadConfigFile());
			}
			else
			{
				Debug.LogError("error : no config.xml found");
			}
		}
		/// <summary>
		/// On an upgrade it clears cached and updated files, deletes the persistent config and
		/// nulls it, so ConfigFile then falls back to the shipped copy.
		/// </summary>
		public static void ClearFileForBundleUpgraded()
		{
			if (!BundleUpgraded) return;
			if (ResourceConfigFile != null && PersistentConfigFile != null)
			{
				if (ResourceConfigFile.Version > PersistentConfigFile.Version ||
					(ResourceConfigFile.Version == PersistentConfigFile.Version && ResourceConfigFile.Build > PersistentConfigFile.Build))
				{
					FileManager.ClearPersistentDataInResources();
					FileManager.ClearPersistentDataInStream();
					FileManager.DeletePersistentFile(ConfigManager.ConfigFileName);
					PersistentConfigFile = null;
					FileManager.ClearUpdateFiles();
				}
			}
		}
	}
}
