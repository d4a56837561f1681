/*
 * Gathers the asset bundle names to load for a PVE scene into one static list, shared with
 * PveLoader and emptied by QuitGame.
 */
using System;
using System.Collections.Generic;
using SSJJ.Util;
using UnityEngine;
using SSJJ.Data;
using SSJJ.Data.GameDatas.Xml;
using GameDatas = SSJJ.Data.GameDatas;
using SSJJ.Model;
using SSJJ.Login;
using SSJJ.Scene;

namespace SSJJ.Pve
{
    public class PveResourceList
    {
        public static List<string> bundles = new List<string>();

        /// <summary>
        /// Adds the map bundle for sceneID, a fixed set of common bundles and one bundle per
        /// monster the current level uses, skipping names already present. For sceneID 3 the map
        /// entry is "Maps/map_3". The sky box bundle is appended only when its name is non-empty.
        /// The shared list itself is returned.
        /// </summary>
        public static List<string> GetPveSceneBundleList(int sceneID)
        {
            //地图资源
            AddBundle("Maps/map_" + sceneID);
            AddBundle("Characters/character_common");
            AddBundle("Characters/character_common_animation");
            AddBundle("Characters/character_common_animator");
            AddBundle("Characters/character_ak47_animator");
            AddBundle("Characters/character_hand");
            AddBundle("Sound/sound_common");
            AddBundle("Scenes/scene_battle_level");
            AddBundle("Scenes/scene_lobby_data");
            AddBundle("Scenes/scene_battle_asset");
            AddBundle("FX/fx_asset");
            AddBundle("FX/fx_asset_pve");

            //载怪物资源
            foreach (int i in GameDatas.Xml.tpl_pve_level.datamapWithLevelId[PveManager.level].UsedMonster)
            {
                string b = "Characters/" + GameDatas.Xml.tpl_pve_monster.datamapWithMonsterId[i].BundleName;
                if(!bundles.Contains(b))
                    bundles.Add(b);
            }
            if (SceneResource.GetSkyBoxBundleName() != string.Empty)
                bundles.Add(SceneResource.GetSkyBoxBundleName());
            return bundles;
        }
        public static void AddBundle(string bundle)
        {
            if(!bundles.Contains(bundle))
                bundles.Add(bundle);
        }
    }
}
