/*
 * Describes a scene's level bundle and asset bundle, keyed by scene name, with bundle paths built
 * from the lower-cased name and WWW paths resolved through FileManager. Loaded counts the level
 * bundle only.
 */
using System;
using UnityEngine;

namespace Loader.Model
{
    public class SceneBundle
    {
        // 场景名称
        public string Name;
        // 场景资源
        public AssetBundle LevelBundle;
        // 场景资源
        public AssetBundle AssetBundle;

        public bool LevelBundleLoaded { get { return LevelBundle != null; } }
        public bool AssetBundleLoaded { get { return AssetBundle != null; } }
        public bool Loaded { get { return LevelBundleLoaded; } }

        /// <summary>
        /// E.g. name "Battle" gives Scenes/scene_battle_level; Name must be non-null or ToLower
        /// throws.
        /// </summary>
        public string LevelBundlePath { get { return "Scenes/scene_" + Name.ToLower() + "_level"; } }
        public string AssetBundlePath { get { return "Scenes/scene_" + Name.ToLower() + "_asset"; } }

        public string LevelBundleWWWPath { get { return FileManager.GetFileWWWPath(LevelBundlePath); } }
        public string AssetBundleWWWPath { get { return FileManager.GetFileWWWPath(AssetBundlePath); } }

        public SceneBundle(string name)
        {
            Name = name;
        }
    }
}
