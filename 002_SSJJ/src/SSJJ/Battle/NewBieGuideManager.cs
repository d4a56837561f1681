using System.Collections.Generic;
using UnityEngine;
using Loader;

namespace SSJJ.Battle
{
    /// <summary>
    /// The texts of the guide's prompts: for each key (a language number, or a language number plus
    /// an offset) the title, the content and the voice clip. They are read from the text asset
    /// "NewBieGuideData" of the guide's bundle, one entry a line as "key|title|content|audio"; a key
    /// with no entry gives three empty strings.
    /// </summary>
    public class NewBieGuideManager
    {
        public const string BundleName = "Scenes/scene_newbieguide_asset";
        public const string AssetName = "NewBieGuideData";

        private static NewBieGuideManager instance;

        public static NewBieGuideManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new NewBieGuideManager();
                return instance;
            }
        }

        public readonly NewBieDataTable NewBieDataDic = new NewBieDataTable();

        private NewBieGuideManager()
        {
            TextAsset asset = AssetManager.GetText(BundleName, AssetName);
            if (asset != null && !string.IsNullOrEmpty(asset.text))
                NewBieDataDic.Load(asset.text);
        }

        public class NewBieDataTable
        {
            private static readonly string[] Empty = { "", "", "" };
            private readonly Dictionary<int, string[]> entries = new Dictionary<int, string[]>();

            public string[] this[int key]
            {
                get
                {
                    string[] entry;
                    return entries.TryGetValue(key, out entry) ? entry : Empty;
                }
            }

            public void Load(string text)
            {
                foreach (string line in text.Split('\n'))
                {
                    string[] parts = line.TrimEnd('\r').Split('|');
                    int key;
                    if (parts.Length < 4 || !int.TryParse(parts[0], out key))
                        continue;
                    entries[key] = new[] { parts[1], parts[2], parts[3] };
                }
            }
        }
    }
}
