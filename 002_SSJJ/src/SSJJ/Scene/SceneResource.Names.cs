namespace SSJJ.Scene
{
    /// <summary>
    /// Scene names and bundle keys under the names the login and channel code use. The scene names
    /// are those the code loads and compares elsewhere ("Login", "Loading", "Lobby", "Battle",
    /// "NewBieGuide", "NewBieLoading", "NewBieScen2"); the bundles follow the "Scenes/scene_x_asset" /
    /// "Scenes/scene_x_level" naming of the shipped bundles.
    /// </summary>
    public partial class SceneResource
    {
        public const string LoginSceneName = "Login";
        public const string LobbySceneName = "Lobby";
        public const string BattleSceneName = "Battle";
        public const string LoadScneName = "Loading";
        public const string LoadingScene = "Loading";
        public const string NewBieDetailSceneName = "NewBieGuide";
        public const string NewBieLoadScneName = "NewBieLoading";
        public const string NewBieScene2 = "NewBieScen2";

        public const string CommonSceneKey = commonAsset;
        public const string StartSceneAssetKey = "Scenes/scene_start_asset";
        public const string StartSceneLevelKey = "Scenes/scene_start_level";

        /// <summary>The pass-battle test scene that the login screen's fifth server button opens, and its level bundle.</summary>
        public const string PassBattleLoaderScene = "PassBattle";
        public const string PassBattleLevel = "Scenes/scene_passbattle_level";
    }
}
