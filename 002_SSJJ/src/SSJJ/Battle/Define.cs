namespace SSJJ.Battle
{
    /// <summary>
    /// Asset bundle names and flags shared by the radar and small-map UIs. The bundle names are the
    /// ones the older radar classes spell out (DeathMatchRaderUI, BlastRaderUI, BaseRaderUI) and
    /// BundleConstant.Battle_BladeStronghold; the SOS flag is bit 19 of PlayerStateFlag and the blue
    /// (ct) team is team 2, as DeathMatchRaderUI reads them.
    /// </summary>
    public static class Define
    {
        public const string Asset_Name = "Scenes/scene_battle_asset";
        public const string Death_Asset_Name = "Scenes/scene_battle_asset_death";
        public const string Blast_Asset_Name = "Scenes/scene_battle_asset_blast";
        public const string BladeStronghold_Asset_Name = "Scenes/scene_battle_asset_bladestronghold";
        public const int Blue_Team_ID = 2;
        public const int Player_SecondChance_Flag = 1 << 19;
    }
}
