// Stand-in for the game's battle server, a PVE level's own messages: the level's last monster is its boss, told at
// the section's start (showHpType BOSS, its id); the client's hits on the monsters charge its skill energy, a point
// for each ten damage up to MaxMp (updateMp).
namespace GameServer
{
    public partial class BattleServer
    {
        public const int ShowHpTypeId = 70, UpdateMp = 68, MaxMp = 100, Boss = 1;
        public static int Mp;

        public static void StartPveEvents()
        {
            Mp = 0;
            if (pveMonsters == 0) return;
            StartSkills();
            PveWaveComes();
            var boss = Fighters.FindLast(f => f.Team != Self.Team);
            if (BattleLog != null) BattleLog(boss.Name + " is the level's boss");
            Queue(ShowHpTypeId, Message(ShowHpTypeId, "HpTypeData", "Id", boss.Id, "Type", Enum("ShowHpType", Boss)).Value);
        }

        /// <summary>The client's hit on a monster: its energy rises by the tenth of the damage.</summary>
        public static void ChargeMp(Fighter shooter, int damage)
        {
            if (pveMonsters == 0 || shooter != Self || Mp == MaxMp) return;
            Mp = System.Math.Min(MaxMp, Mp + damage / 10);
            Queue(UpdateMp, Message(UpdateMp, "UpdateMpData", "Mp", Mp, "MaxMp", MaxMp).Value);
        }
    }
}
