// Stand-in for the game's battle server, its PVE half: in a PVE battle (race types 1001-1004, the PVE room's) the
// stand-in enemies of team 2 are the level's monsters (a monster body, mercenary), and the level ends when the client
// has killed them all: the battle's win score is the number of monsters (one, or GAMESERVER_PVE_MONSTERS, the further
// ones in a row to the side of the first).
using System.Net.Sockets;

namespace GameServer
{
    public partial class BattleServer
    {
        /// <summary>The win score of the battle being fought (WinScore, or a PVE level's monster count).</summary>
        public static int BattleWinScore { get { return pveMonsters > 0 ? pveMonsters : WinScore; } }

        public static int pveMonsters, PveMonsterCount = Env("GAMESERVER_PVE_MONSTERS", 1);

        public static bool IsPve(int raceType)
        {
            return raceType > 1000 && raceType < 1005;
        }

        /// <summary>Called once the battle's fighters are made (StartFight).</summary>
        void StartPve(NetworkStream stream)
        {
            pveMonsters = PveWave = 0;
            if (!IsPve(BattleRaceType(stream))) return;
            // the level's further monsters (GAMESERVER_PVE_MONSTERS, 1 by default), in a row to the side of the first
            for (int i = 1; i < PveMonsterCount; i++)
                Fighters.Add(new Fighter { Id = 100 + i, Team = 2, Name = "enemy" + (i + 1), X = 100 * i, Z = 60, SpawnX = 100 * i, SpawnZ = 60 });
            foreach (var f in Fighters)
                if (f.Team != Self.Team)
                {
                    f.Career = "mercenary";
                    pveMonsters++;
                }
        }
    }
}
