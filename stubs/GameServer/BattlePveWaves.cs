// Stand-in for the game's battle server, a PVE level's banners (pveMessage): the section's monsters come at its start
// as the level's wave (ENEMYWAVE, its number: the sections started so far in the battle); the boss's killer is told to
// all (KILLBOSS, the killer's name); with every monster down the enemy is eliminated (ENEMYELIMINATED). The stand-in's
// level has no wait before its monsters come (no GAMESTART count-down) and no teammates (no AIMATDEADTEAMMATE).
namespace GameServer
{
    public partial class BattleServer
    {
        public const int PveMessageId = 71, EnemyWave = 5, EnemyEliminated = 6, KillBoss = 28;
        public static int PveWave;

        static byte[] PveMessage(int type, params object[] fields)
        {
            var all = new object[fields.Length + 2];
            all[0] = "Type"; all[1] = Enum("TowerDefenseMessageType", type);
            fields.CopyTo(all, 2);
            return Message(PveMessageId, "PveMessageData", all).Value;
        }

        /// <summary>A PVE section's start: its monsters come, the battle's next wave.</summary>
        static void PveWaveComes()
        {
            PveWave++;
            if (BattleLog != null) BattleLog("wave " + PveWave + ": " + pveMonsters + " monsters");
            Queue(PveMessageId, PveMessage(EnemyWave, "Wave", PveWave));
        }

        /// <summary>A kill in a PVE level: the boss's killer, and the enemy eliminated once no monster is up.</summary>
        static void PveKill(Fighter killer, Fighter dead)
        {
            if (pveMonsters == 0 || dead.Team == Self.Team) return;
            if (dead == Fighters.FindLast(f => f.Team != Self.Team))
                Queue(PveMessageId, PveMessage(KillBoss, "PlayerName", killer.Name, "PlayerId", killer.Id));
            if (Fighters.TrueForAll(f => f.Team == Self.Team || f.Dead))
                Queue(PveMessageId, PveMessage(EnemyEliminated));
        }
    }
}
