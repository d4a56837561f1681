// Stand-in for the game's battle server, a PVE level's skill tree (the server is its authority, as the lobby's is of
// its goods): a plain tree of its own, a skill a slot of the client's tree (slot 0 the one the tree opens on, keypad
// 1-9 the next ones), each with its cost for each level in the PVE money (what the client's PVE panel shows, Gold_Text:
// the player's money of PlayerInfoData) and the player level each skill level needs. The money comes from the kills
// of the level's monsters (KillMoney each). At the section's start the client gets its money and the tree (each skill's
// level, the next level's cost as its gold, the levels' player levels: SkillTreeListData, which the client reads for
// what it can afford and has learned); a learn (StudioSkillName) with the player level and the money for the skill's
// next level takes the cost and raises the skill, and the client gets its money, the tree again, its learned skills
// (showPlayerSkillList) and the bonus of the learned skills' levels (PlayerSkillAdditional, the field of each skill's
// kind); a learn without them leaves the tree as it was.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int StudioSkillName = 13, PlayerSkillAdditionalId = 51, ShowPlayerSkillList = 52, SkillTreeList = 69;
        public const int KillMoney = 300, MachineTree = 0;

        public class PveSkill
        {
            public string Name, Field;
            /// <summary>The cost of each level (from level 1), and the player level it needs.</summary>
            public int[] Costs, PlayerLv;
            /// <summary>The bonus each level adds to the field of PlayerSkillAdditionalData.</summary>
            public int PerLevel;
        }

        /// <summary>The tree, slot by slot: 身轻如燕 (the walk speed), 破釜沉舟 (the damage).</summary>
        public static readonly PveSkill[] SkillTree =
        {
            new PveSkill { Name = "GENERAL_M", Field = "Speed", Costs = new[] { 200, 400, 800 }, PlayerLv = new[] { 1, 2, 3 }, PerLevel = 30 },
            new PveSkill { Name = "GENERAL_L", Field = "Damage", Costs = new[] { 500, 1000, 1500 }, PlayerLv = new[] { 1, 2, 3 }, PerLevel = 5 },
        };

        /// <summary>The client's PVE money and its skills' levels (slot by slot) in this battle.</summary>
        public static int PveMoney;
        public static int[] SkillLevels = new int[SkillTree.Length];

        /// <summary>At a PVE section's start: no money, no skill learned; the client gets both and the tree.</summary>
        public static void StartSkills()
        {
            PveMoney = 0;
            SkillLevels = new int[SkillTree.Length];
            QueueMoney();
            Queue(SkillTreeList, TreeMessage());
        }

        /// <summary>The client's PVE money, as its panel shows it (PlayerInfoData's Money).</summary>
        static void QueueMoney()
        {
            Queue(PlayerInfoId, Message(PlayerInfoId, "PlayerInfoData", "Cid", (long)SelfId, "Money", PveMoney).Value);
        }

        /// <summary>A monster killed by the client: its money.</summary>
        public static void SkillKill(Fighter killer)
        {
            if (pveMonsters == 0 || killer != Self) return;
            PveMoney += KillMoney;
            if (BattleLog != null) BattleLog("pve money " + PveMoney);
            QueueMoney();
        }

        /// <summary>The client's learn (StudioSkillNameData): if it is allowed, what it changed for the client.</summary>
        public static void OnStudioSkill(byte[] content)
        {
            var data = Decode("StudioSkillNameData", content);
            if (data == null || pveMonsters == 0) return;
            string why = Learn((string)Get(data, "SkillName"), LobbyServer.PlayerLevel);
            if (BattleLog != null) BattleLog(why);
            if (!why.Contains(" learned")) return;
            QueueMoney();
            Queue(SkillTreeList, TreeMessage());
            var learned = new List<object>();
            for (int i = 0; i < SkillTree.Length; i++)
                if (SkillLevels[i] > 0) learned.Add(Make("SkillData", "SkillName", SkillTree[i].Name, "Lv", SkillLevels[i]));
            Queue(ShowPlayerSkillList, Message(ShowPlayerSkillList, "SkillListData", "Skill", learned.ToArray()).Value);
            Queue(PlayerSkillAdditionalId, Message(PlayerSkillAdditionalId, "PlayerSkillAdditionalData", Bonus()).Value);
        }

        /// <summary>A learn of the skill's next level, if the player's level and money allow it: its cost taken.</summary>
        public static string Learn(string name, int playerLevel)
        {
            int slot = Array.FindIndex(SkillTree, s => s.Name == name);
            if (slot < 0) return "skill: no such skill " + name;
            var skill = SkillTree[slot];
            int lv = SkillLevels[slot];
            if (lv >= skill.Costs.Length) return "skill: " + name + " refused, at its top level " + lv;
            if (playerLevel < skill.PlayerLv[lv]) return "skill: " + name + " refused, player level " + playerLevel + " < " + skill.PlayerLv[lv];
            if (PveMoney < skill.Costs[lv]) return "skill: " + name + " refused, money " + PveMoney + " < " + skill.Costs[lv];
            PveMoney -= skill.Costs[lv];
            SkillLevels[slot] = lv + 1;
            return "skill: " + name + " learned to level " + (lv + 1) + " for " + skill.Costs[lv] + ", money " + PveMoney;
        }

        /// <summary>The learned skills' bonus: each skill's level times its bonus, in its field (name, value pairs).</summary>
        public static object[] Bonus()
        {
            var sums = new Dictionary<string, int>();
            for (int i = 0; i < SkillTree.Length; i++)
            {
                int v;
                sums.TryGetValue(SkillTree[i].Field, out v);
                sums[SkillTree[i].Field] = v + SkillLevels[i] * SkillTree[i].PerLevel;
            }
            var fields = new List<object>();
            foreach (var s in sums) { fields.Add(s.Key); fields.Add(s.Value); }
            return fields.ToArray();
        }

        /// <summary>The tree as the client reads it: each skill's level, the next level's cost (none at the top), the
        /// player level of each of its levels.</summary>
        static byte[] TreeMessage()
        {
            var list = new List<object>();
            for (int i = 0; i < SkillTree.Length; i++)
            {
                var s = SkillTree[i];
                list.Add(Make("SkillTreeData", "SkillName", s.Name, "SkillLv", SkillLevels[i],
                    "Gold", SkillLevels[i] < s.Costs.Length ? s.Costs[SkillLevels[i]] : 0, "PlayerLv", s.PlayerLv));
            }
            return Message(SkillTreeList, "SkillTreeListData", "List", list.ToArray(), "Type", MachineTree).Value;
        }
    }
}
