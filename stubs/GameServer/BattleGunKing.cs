// Stand-in for the game's battle server, the gun king mode (race type 9): every player climbs the same list of
// weapons (showWeaponList at the start), a level a weapon; KillsPerLevel kills raise the
// killer a level (kingOfGunSelfInfo with the kills so far, upgradeWeaponLv on the rise, the next weapon put in the
// hand); the player highest in level is the king (kingOfGunKingInfo when the king changes); a kill with the last
// level's weapon wins the battle.
namespace GameServer
{
    public partial class BattleServer
    {
        public const int GunKing = 9, KingInfo = 45, KingSelfInfo = 46, ShowWeaponList = 47, UpgradeWeaponLv = 48, KillsPerLevel = 2;
        /// <summary>The levels' weapons (their places in the bag: 1 rifle, 2 pistol, 3 knife).</summary>
        public static readonly int[] LevelWeapons = { 1, 2, 3 };
        public static int GunLevel = 1, LevelKills, KingId;

        static void StartGunKing()
        {
            if (RaceType != GunKing) return;
            GunLevel = 1; LevelKills = 0; KingId = 0;
            var names = new string[LevelWeapons.Length];
            for (int i = 0; i < names.Length; i++) names[i] = WeaponNames[LevelWeapons[i]];
            Queue(ShowWeaponList, Message(ShowWeaponList, "KingOfGunShowWeaponListData", "WeaponNames", names).Value);
            Queue(KingSelfInfo, SelfLevel());
        }

        static byte[] SelfLevel()
        {
            return Message(KingSelfInfo, "KingOfGunScoreData", "PlayerId", SelfId, "PlayerName", Self.Name, "Lv", GunLevel,
                "CurKillNum", LevelKills, "MaxKillNum", KillsPerLevel).Value;
        }

        /// <summary>The client's kill in gun king: counts toward its level; the level's last kill raises it, the last level's wins.</summary>
        public static void GunKingKill()
        {
            if (RaceType != GunKing) return;
            if (++LevelKills < KillsPerLevel) { Queue(KingSelfInfo, SelfLevel()); return; }
            if (GunLevel == LevelWeapons.Length) { EndBattle(Self.Team); return; }
            GunLevel++;
            LevelKills = 0;
            CurrentWeapon = LevelWeapons[GunLevel - 1];
            if (BattleLog != null) BattleLog("gun king: " + Self.Name + " rises to level " + GunLevel + " (" + WeaponNames[CurrentWeapon] + ")");
            Queue(UpgradeWeaponLv, Message(UpgradeWeaponLv, "KingOfGunScoreData", "PlayerId", SelfId, "PlayerName", Self.Name, "Lv", GunLevel).Value);
            Queue(KingSelfInfo, SelfLevel());
            if (KingId != SelfId)
            {
                KingId = SelfId;
                Queue(KingInfo, Message(KingInfo, "KingOfGunScoreData", "PlayerId", SelfId, "PlayerName", Self.Name, "Lv", GunLevel,
                    "CurKillNum", LevelKills, "MaxKillNum", KillsPerLevel).Value);
            }
        }
    }
}
