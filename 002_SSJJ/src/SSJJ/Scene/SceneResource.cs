/*
 * Lists the asset bundle paths each scene needs loaded. Lobby, map, login and newbie scenes use
 * fixed lists, while GetBattleSceneBundleList starts from a common battle set and appends extras
 * chosen by BattleGameManager's race type, by LoginManager.SceneID and by device level, ending
 * with the map bundle. GetBundleList builds on that battle list, adding character, weapon and
 * accessory bundles named in SnapshotManager's initial lists; it skips paths already present and
 * also records new ones in SnapshotManager's running totals. Every member is static and reads
 * shared manager state, so results depend on that state at the moment of the call.
 */
using System;
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ.Login;
using SSJJ.Battle;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using Loader;

namespace SSJJ.Scene
{
    public partial class SceneResource
    {
        /// <summary>
        /// One shared mutable list for the whole program, so anything that edits it changes what
        /// later lobby loads see.
        /// </summary>
        public static List<string> LobbySceneBundleList = new List<string>
        {
            "Scenes/scene_lobby_level",
            "Sound/sound_common",
            "Scenes/scene_lobby_data",
            "Scenes/scene_lobby_activity",
            "Scenes/scene_lobby_hall",
            "Scenes/scene_lobby_roommap",
            "Scenes/scene_lobby_lobby",
            "Scenes/scene_lobby_asset",
            "Scenes/scene_lobby_weapon",
            "Scenes/scene_lobby_avatar",
            "Scenes/scene_lobby_avatar_update",
            "Scenes/scene_lobby_shop",
            "Scenes/scene_lobby_battle_result",
            "Scenes/scene_lobby_item",
            "Scenes/scene_lobby_friend",
            "Sound/sound_lobby",
            "Scenes/scene_lobby_room",
            "Scenes/scene_lobby_room_level",
            "Scenes/scene_lobby_pveroom_level",
            "Scenes/scene_lobby_race",
            "Scenes/scene_lobby_unlock",
            "Scenes/scene_lobby_unlock_level",
            "Scenes/scene_lobby_taskcomplete",
            "Scenes/scene_lobby_hall_level",
            "Scenes/scene_lobby_weaponstorage_level",
            "Scenes/scene_lobby_mail_level",
            "Scenes/scene_lobby_welfare_level",
            "Scenes/scene_lobby_weaponshop2_level",
            "Scenes/scene_lobby_team_level",
            "Scenes/scene_lobby_friend_level",
            "Scenes/scene_lobby_recharge",
            "Scenes/scene_lobby_country",
            "Scenes/scene_lobby_country_level",
            "Scenes/scene_lobby_warehouse_level",
            "Scenes/scene_lobby_shop_ad",
            "Scenes/scene_lobby_artifact_level",
            "Scenes/scene_lobby_information_level",
            "Scenes/scene_lobby_lobbysettingui",
            "Scenes/scene_lobby_lobbyui",
            "Scenes/scene_lobby_trainfield",
            "Scenes/scene_shader_asset",
            "Scenes/scene_lobby_room_icon",
			"Weapons/weapon_shader",
            "FX/fx_asset"
        };

        /// <summary>
        /// Shared static list, like the lobby list.
        /// </summary>
        public static List<string> MapSceneBundleList = new List<string>
        {
            "Scenes/scene_map_asset",
            "Scenes/scene_map_level",
            "Scenes/scene_lobby_data"
        };

        private const string commonAsset = "Scenes/scene_common_asset";
        private const string common2Asset = "Scenes/scene_common2_asset";

        /// <summary>
        /// Builds a fresh list on every read, so a caller can change its copy without affecting
        /// later reads.
        /// </summary>
        public static List<string> LoginSceneBundleList
        {
            get
            {
                List<string> loginSceneBundleList = new List<string>
                {
                    "Scenes/scene_start_asset",
                };
                return loginSceneBundleList;
            }
        }

        /// <summary>
        /// Fixed set for the newbie scene, including its own map bundle, so it does not go through
        /// GetBattleSceneBundleList.
        /// </summary>
        public static List<string> NewbieSceneBundleList = new List<string>
        {
            "Characters/character_hand",
            "Characters/character_common",
            "Characters/character_common_animation",
            "Characters/character_common_animator",
            "Characters/character_feihuwoman",
            "Characters/character_tezhongbing",
            "Characters/character_huiselv",
            "Characters/character_blast",
            "Weapons/weapon_ak47_glory",
            "Weapons/weapon_mechfar",
            "FX/fx_asset",
            "FX/fx_asset_bio",
            "FX/fx_asset_pve",
            "Sound/sound_common",
            "Scenes/scene_battle_asset",
            "Scenes/scene_battle_level",
            "Scenes/scene_lobby_data",
            "Scenes/scene_battle_asset_bio",
            "Scenes/scene_newbieguide_asset",
            "Scenes/scene_newbieguide_level",
            "Characters/character_petrified",
            "Characters/character_boss01",
            "Maps/map_40"
        };

        /// <summary>
        /// The sceneID argument is used only for the final map bundle; the scene-specific effects
        /// and the skybox are picked from LoginManager.SceneID, so the two should agree.
        /// </summary>
        public static List<string> GetBattleSceneBundleList(int sceneID)
        {
            List<string> battleSceneBundleList = new List<string>
            {
                "Characters/character_dagger_animator",
                "Characters/character_deagle_animator",
                "Characters/character_ak47_animator",
                "Characters/character_grenade_animator",
                "Characters/character_hand",
                "Characters/character_common",
                "Characters/character_common_animation",
                "Characters/character_common_animator",
                "FX/fx_asset",
                "Sound/sound_common",
                "Scenes/scene_battle_asset",
                "Scenes/scene_battle_level",
                "Scenes/scene_battle_asset_observermode",
                "Weapons/weapon_shader",
            };
            
            // Each rule check is independent, so a race type that passes several checks collects
            // every matching set; no duplicate check is made, so a path added by two checks
            // appears twice.
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_bio");
                battleSceneBundleList.Add("FX/fx_asset_bio");
                battleSceneBundleList.Add("Sound/sound_bio");

                // The final variant of bio mode adds one more bundle on top of the bio set.
                if (RaceType.FINAL_BIO == BattleGameManager.Instance.RaceType)
                {
                    battleSceneBundleList.Add("Scenes/scene_battle_asset_finalbio");
                }
            }

            if (Rule.isExploade(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_blast");
                battleSceneBundleList.Add("Weapons/weapon_c4");
                battleSceneBundleList.Add("FX/fx_asset_blast");
                battleSceneBundleList.Add("Sound/sound_blast");
            }

            if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_bighead");
                battleSceneBundleList.Add("FX/fx_asset_bighead");
            }

            if (Rule.isDeathRule(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_death");
                battleSceneBundleList.Add("FX/fx_asset_death");
                battleSceneBundleList.Add("Sound/sound_death");
            }

            // Personal modes take exactly one of these two bundles: the gun-king one if that rule
            // also holds, otherwise the personal one.
            if (Rule.isPersonal(BattleGameManager.Instance.RaceType))
            {
                if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                {
                    battleSceneBundleList.Add("Scenes/scene_battle_asset_gunking");
                }
                else
                    battleSceneBundleList.Add("Scenes/scene_battle_asset_personal");
            }

            if (Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_pve");
                battleSceneBundleList.Add("FX/fx_asset_pve");
            }

            if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_groupgunking");
            }

            if (Rule.isGhostExpode(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_ghostexplode");
                battleSceneBundleList.Add("FX/fx_asset_ghostexplode");
            }
            // Adds the bio effects bundle for this race type without the rest of the bio set.
            if (BattleGameManager.Instance.RaceType == RaceType.MILITARY_CONFLICT)
            {
                battleSceneBundleList.Add("FX/fx_asset_bio");
            }
            if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_bountyexplode");
            }
            if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_bladestronghold");
                battleSceneBundleList.Add("FX/fx_asset_bladestronghold");
            }
            if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_robchicken");
            }
            if ( Rule.isMechRule(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("FX/fx_asset_mechwarrior");
                battleSceneBundleList.Add("Scenes/scene_battle_asset_mechwarriors");
            }
            // A second check of the same rule as above, so explode modes end up with five extra
            // bundles.
            if (Rule.isExploade(BattleGameManager.Instance.RaceType))
            {
                battleSceneBundleList.Add("Scenes/scene_battle_asset_tacticssound");
            }
            // Only these scene IDs add scene effects; scene 32 takes both the 42 and the 32
            // bundles, and 50 and 97 share one.
            if (LoginManager.SceneID == 45)
            {
                battleSceneBundleList.Add("FX/fx_asset_scene_45");
            }
            else if (LoginManager.SceneID == 42)
            {
                battleSceneBundleList.Add("FX/fx_asset_scene_42");
            }
            else if (LoginManager.SceneID == 32)
            {
                battleSceneBundleList.Add("FX/fx_asset_scene_42");
                battleSceneBundleList.Add("FX/fx_asset_scene_32");
            }
            else if (LoginManager.SceneID == 50|| LoginManager.SceneID ==97)
            {
                battleSceneBundleList.Add("FX/fx_asset_scene_50");
            }

            //only high level device can see the skyboxs
            if (GetSkyBoxBundleName() != string.Empty && DeviceManager.Device != null && NewDeviceManager.DeviceLevel > (int)NewDeviceManager.DEVICE_LEVEL.Nromal)
                battleSceneBundleList.Add(GetSkyBoxBundleName());
            
            // The map bundle is always appended last, after every conditional extra.
            battleSceneBundleList.Add("Maps/map_" + sceneID);
            return battleSceneBundleList;
        }

        /// <summary>
        /// Builds the same map path as the end of GetBattleSceneBundleList, using
        /// LoginManager.SceneID.
        /// </summary>
        public static string GetBattleMapBundleName()
        {
            int sceneID = LoginManager.SceneID;
            return "Maps/map_" + sceneID;
        }

        /// <summary>
        /// Maps scene IDs to skybox bundles, with several IDs sharing one; for example SceneID 40
        /// gives Maps/map_skybox_21, and any ID not listed gives an empty string, which
        /// GetBattleSceneBundleList treats as no skybox.
        /// </summary>
        public static string GetSkyBoxBundleName()
        {
            string skyboxName = "Maps/map_skybox_";

            switch (LoginManager.SceneID)
            {
                case 1: return skyboxName + "4";
                case 78:
                case 33:
                case 12: return skyboxName + "9";
                case 13:
                case 6: return skyboxName + "3";
                case 45:
                case 64: return skyboxName + "26";
                case 97: return skyboxName + "36";
                case 15:
                case 40:
                case 2: return skyboxName + "21";
                case 42: return skyboxName + "15";
                case 41: return skyboxName + "24";
                case 5: 
                case 39: return skyboxName + "23";
                case 9: return skyboxName + "7";
                case 46: return skyboxName + "27";
                case 8: return skyboxName + "6";
                case 31: return skyboxName + "4";
                case 55: return skyboxName + "2";
                case 50: 
                case 56:
                case 49: 
                case 47: return skyboxName + "29";
                case 14: return skyboxName + "10";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Calls the battle list for LoginManager.SceneID, so the map and scene extras come from
        /// the same ID. The three Init arrays must be non-null, since foreach over a null array
        /// throws.
        /// </summary>
        public static List<string> GetBundleList()
        {
            List<string> bundleList = new List<string>();
            bundleList.AddRange(GetBattleSceneBundleList(LoginManager.SceneID));

            string[] initPlayerList = SnapshotManager.Instance.InitPlayerList;
            foreach (string playerName in initPlayerList)
            {
                // The path is added once even if the name repeats, and the same path is also
                // recorded in SnapshotManager's running total of player bundles.
                string characterAsset = "Characters/character_" + playerName;
                if (!bundleList.Contains(characterAsset))
                    bundleList.Add(characterAsset);
                if (!SnapshotManager.Instance.TotalNewPlayerList.Contains(characterAsset))
                    SnapshotManager.Instance.TotalNewPlayerList.Add(characterAsset);
            }

            string[] initWeaponList = SnapshotManager.Instance.InitWeaponList;
            foreach (string weaponName in initWeaponList)
            {
                // Three candidate paths per weapon: the mapped bundle, the texture bundle and the
                // bundle named directly after the weapon.
                string weapon = "Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName);
                string weaponTex = "Weapons/weapon_" + weaponName + "_tex";
                string weaponG = "Weapons/weapon_" + weaponName;
                // When the mapped name equals the weapon name, weapon and weaponG are the same
                // path, so only two are added; otherwise, for a name A mapped to B, the list gains
                // Weapons/weapon_A, Weapons/weapon_B and Weapons/weapon_A_tex.
                if (weaponName == WeaponConstant.getWeaponAssetBundleName(weaponName))
                {
                    if (!bundleList.Contains(weaponG))
                    {
                        bundleList.Add(weaponG);
                    }

                    if (!bundleList.Contains(weaponTex))
                    {
                        bundleList.Add(weaponTex);
                    }
                }
                else
                {
                    if (!bundleList.Contains(weaponG))
                    {
                        bundleList.Add(weaponG);
                    }

                    if (!bundleList.Contains(weapon))
                    {
                        bundleList.Add(weapon);
                    }

                    if (!bundleList.Contains(weaponTex))
                    {
                        bundleList.Add(weaponTex);
                    }
                }

                // The running total records the mapped path and the texture path only; weaponG is
                // recorded only when it equals the mapped path.
                if (!SnapshotManager.Instance.TotalNewWeaponList.Contains(weapon))
                {
                    SnapshotManager.Instance.TotalNewWeaponList.Add(weapon);
                }

                if (!SnapshotManager.Instance.TotalNewWeaponList.Contains(weaponTex))
                {
                    SnapshotManager.Instance.TotalNewWeaponList.Add(weaponTex);
                }
            }
            string[] initAccessoryList = SnapshotManager.Instance.InitAccessoryList;
            foreach (var accssoryName in initAccessoryList)
            {
                // Accessories follow the player pattern: one path per name, added once to the
                // result and once to SnapshotManager's running total.
                string accessory = "Accessory/accessory_" + accssoryName;
                if (!bundleList.Contains(accessory))
                    bundleList.Add(accessory);
                if (!SnapshotManager.Instance.TotalNewAccessoryList.Contains(accessory))
                    SnapshotManager.Instance.TotalNewAccessoryList.Add(accessory);
            }

            return bundleList;
        }
    }
}
