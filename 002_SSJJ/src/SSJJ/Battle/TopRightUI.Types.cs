namespace SSJJ.Battle
{
    public partial class TopRightUI
    {
        /// <summary>
        /// Weapon classes of a kill message (KillPlayerInfoData.WeaponType), as StrokeAnalysisUI
        /// reads the same field: 1, 5 and 6 are guns shown with the rifle icon, 3 thrown weapons, 2
        /// melee weapons and 0 pistols.
        /// </summary>
        public enum WeaponType
        {
            WEAPON_TYPE_SG = 0,
            WEAPON_TYPE_AR = 1,
            WEAPON_TYPE_MT = 2,
            WEAPON_TYPE_MS = 3,
            WEAPON_TYPE_SR = 5,
            WEAPON_TYPE_MC = 6
        }

        /// <summary>
        /// Language ids of the kill message texts. 453 is "permanent" (WeaponUnlockUI shows it for
        /// a weapon with no time limit); no separate text id for a hero warrior's weapon is known,
        /// and a hero weapon is shown here only when it is permanent, so it shows the same text.
        /// </summary>
        public enum LangIndex
        {
            STRING_PERMANENT = 453,
            STRING_HERO_WARRIOR_WEAPON = 453
        }
    }
}
