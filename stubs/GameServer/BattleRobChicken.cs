// Stand-in for the game's battle server, the rob chicken mode (race type 34): every player carries a chicken from
// the start and each relive; a kill robs the dead player's chickens, which count for the killer's section total;
// the client hears of its chickens (robChickenMessage UPDATE_CHECKNUM: those it carries, its section's total, the
// health they add), and at the section's end of its best players (SECTION_BEST_SCORE).
using System.Collections.Generic;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int RobChicken = 34, RobChickenMessage = 108, ChickenHp = 10;
        public static readonly Dictionary<int, int> Chickens = new Dictionary<int, int>(), SectionChickens = new Dictionary<int, int>();

        static void StartRobChicken()
        {
            Chickens.Clear(); SectionChickens.Clear();
            foreach (var f in Fighters) { Chickens[f.Id] = 1; SectionChickens[f.Id] = 0; }
        }

        static int ChickensOf(Dictionary<int, int> d, Fighter f)
        {
            int n;
            return d.TryGetValue(f.Id, out n) ? n : 0;
        }

        /// <summary>A kill in rob chicken: the killer robs the dead player's chickens.</summary>
        public static void RobChickens(Fighter killer, Fighter dead)
        {
            if (RaceType != RobChicken) return;
            int robbed = ChickensOf(Chickens, dead);
            Chickens[dead.Id] = 0;
            Chickens[killer.Id] = ChickensOf(Chickens, killer) + robbed;
            SectionChickens[killer.Id] = ChickensOf(SectionChickens, killer) + robbed;
            if (BattleLog != null) BattleLog(killer.Name + " robs " + robbed + " chicken(s) from " + dead.Name);
            if (killer == Self || dead == Self) Queue(RobChickenMessage, ChickenCount());
        }

        /// <summary>A relive in rob chicken: a chicken to carry again.</summary>
        static void ChickenRelive(Fighter f)
        {
            if (RaceType != RobChicken) return;
            Chickens[f.Id] = 1;
            if (f == Self) Queue(RobChickenMessage, ChickenCount());
        }

        static byte[] ChickenCount()
        {
            int n = ChickensOf(Chickens, Self);
            return Message(RobChickenMessage, "RobChickenData", "Type", Enum("RobChickenMessageType", 1), "ChickenNum", n,
                "SectionChickenNum", ChickensOf(SectionChickens, Self), "AddHp", n * ChickenHp).Value;
        }

        /// <summary>The section's best players by the chickens they carry.</summary>
        static void ChickenBest()
        {
            if (RaceType != RobChicken) return;
            var best = new List<Fighter>(Fighters);
            best.Sort((a, b) => ChickensOf(Chickens, b).CompareTo(ChickensOf(Chickens, a)));
            var names = new List<object>();
            var nums = new List<object>();
            foreach (var f in best) { names.Add(f.Name); nums.Add(ChickensOf(Chickens, f)); }
            Queue(RobChickenMessage, Message(RobChickenMessage, "RobChickenData", "Type", Enum("RobChickenMessageType", 0),
                "BestPlayerName", names.ToArray(), "BestChickenNum", nums.ToArray()).Value);
        }
    }
}
