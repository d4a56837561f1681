/*
 * Asset bundle path constants for lobby scenes, plus an array grouping the two mastery bundles.
 */
using UnityEngine;

namespace SSJJ.Lobby
{
    public class LobbyAssetConstant
    {
        public const string LobbyAssetBundle = "Scenes/scene_lobby_asset";
        public const string ActivityBundle = "Scenes/scene_lobby_activity";
        public const string MasteryBundle = "Scenes/scene_lobby_mastery";
        public const string MasteryLevelBundle = "Scenes/scene_lobby_mastery_level";
        public const string MasteryUI = "MasteryUI";
        public const string BattleResultBundle = "Scenes/scene_lobby_battle_result";
        /// <summary>
        /// Holds the level bundle first, then the main mastery bundle.
        /// </summary>
        public static string[] MasteryBundles = {MasteryLevelBundle,MasteryBundle };
    }
}
