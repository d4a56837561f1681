/*
 * Holds the battle event names as string constants, so raisers and listeners use one spelling.
 */
namespace SSJJ.Battle
{
    /// <summary>
    /// Names of the battle events that BattleSceneUI listens for through [GenEventable]. Each value
    /// is the name the raisers pass to EventManager.RaiseEvent (e.g. "ThrowWeapon", "BeKill").
    /// </summary>
    public static class EventKey
    {
        /// <summary>
        /// These are const fields, so each value is copied into the code that uses it at compile
        /// time. Changing a value means rebuilding every assembly that references it.
        /// </summary>
        public const string BeKill = "BeKill";
        public const string BioBest = "BioBest";
        public const string ChangeToObserver = "ChangeToObserver";
        public const string ConfigureQuality = "ConfigureQuality";
        public const string DisMissChangeToObserver = "DisMissChangeToObserver";
        public const string ExitBattle = "ExitBattle";
        public const string GameMessageDataChange = "GameMessageDataChange";
        public const string HideChangeWeaponPanel = "HideChangeWeaponPanel";
        public const string INVINCIBLEBLINK = "INVINCIBLEBLINK";
        public const string LastMvpData = "LastMvpData";
        public const string MissionFailed = "MissionFailed";
        public const string MissionSuccess = "MissionSuccess";
        public const string ScreenEffect = "ScreenEffect";
        public const string SetObserverText = "SetObserverText";
        public const string ShowChangeWeaponPanel = "ShowChangeWeaponPanel";
        public const string StartNewSection = "StartNewSection";
        public const string ThrowWeapon = "ThrowWeapon";
        /// <summary>
        /// The value, not the C# name, is the text shared with raisers, so these keep their
        /// lowercase spelling. Renaming a constant alone leaves the event text unchanged.
        /// </summary>
        public const string clearForNewSection = "clearForNewSection";
        public const string modelchangetip = "modelchangetip";
        public const string onGetStringInfo = "onGetStringInfo";
    }
}
