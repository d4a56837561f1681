/*
 * Checks the battle server's PVE skill rules in-process, then passes the messages the server
 * queued to the client assembly's own packet handlers and reads the client's managers back by
 * reflection. The test first sets the server's static state and calls StartSkills before any
 * Learn. A Hit earns kill money, and OnStudioSkill takes a serialized learn request. The finally
 * block restores or resets the shared statics and the player singleton so later tests do not
 * inherit this test's state.
 */
extern alias gs;
using System;
using System.IO;
using SSJJ.Manager;
using Xunit;
using Server = gs::GameServer.BattleServer;

namespace Tests.BattleEvents
{
    /// <summary>The stand-in's PVE skill tree: a kill's money, a learn's cost taken, one without the money refused, and
    /// what a learn sends read by the client's handlers (the tree, the speed bonus).</summary>
    public class BattleSkillRuleTests
    {
        /// <summary>
        /// For each queued message with this id, builds a fresh handler of the named type,
        /// including one with a non-public constructor. It frames the content as an APC and parses
        /// it back from FinalData, so the handler receives the packet as it would from the wire.
        /// Other ids are skipped, and an unknown handler name throws from GetType.
        /// </summary>
        static void Deliver(int id, string handler)
        {
            foreach (var m in Server.Outbox)
            {
                if (m.Key != id) continue;
                var client = typeof(SSJJ.Packet.TcpPacketHandler).Assembly;
                var h = (SSJJ.Packet.TcpPacketHandler)Activator.CreateInstance(client.GetType("SSJJ.Packet.Handler." + handler, true), true);
                var framed = SSJJ.Packet.TcpPacket.CreateTcpPacket(new SSJJ.Data.APC { Id = m.Key, Content = m.Value });
                h.HandleTcpPacket(SSJJ.Packet.TcpPacket.FromFinalData(framed.FinalData));
            }
        }

        /// <summary>
        /// Reads a client manager's static Instance, then one of that instance's properties.
        /// </summary>
        static object Manager(string type, string property)
        {
            var t = typeof(SSJJ.Packet.TcpPacketHandler).Assembly.GetType("SSJJ.Manager." + type, true);
            var instance = t.GetProperty("Instance").GetValue(null);
            return t.GetProperty(property).GetValue(instance);
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Serializes the learn request body that OnStudioSkill decodes.
        /// </summary>
        static byte[] LearnMessage(string skill)
        {
            var ms = new MemoryStream();
            new SSJJ.Data.ProtobufSerializer().Serialize(ms, new SSJJ.Data.StudioSkillNameData { SkillName = skill });
            return ms.ToArray();
        }

        [Fact]
        public void AKillsMoneyPaysForALearn_AndALearnWithoutTheMoneyIsRefused()
        {
            // pveMonsters is static and shared, so it is saved here and restored in finally.
            int saved = Server.pveMonsters;
            try
            {
                Server.pveMonsters = 2;
                Server.Fighters = Server.NewFighters();
                Server.Team1Score = Server.Team2Score = 0;
                Server.Over = false;
                Server.StartSkills();
                Assert.Equal(0, Server.PveMoney);
                Assert.StartsWith("skill: GENERAL_M refused, money 0", Server.Learn("GENERAL_M", 1));
                // A 100-damage hit kills, bringing money to 300, which is still below GENERAL_L's
                // cost of 500.
                Server.Hit(Server.Self, Server.Fighters[1], 100, false);
                Assert.Equal(Server.KillMoney, Server.PveMoney);
                // 破釜沉舟 costs more than a kill brings: refused, nothing taken, nothing learned
                Assert.StartsWith("skill: GENERAL_L refused, money 300 < 500", Server.Learn("GENERAL_L", 1));
                Assert.Equal(new[] { 0, 0 }, Server.SkillLevels);
                // Emptying the outbox leaves only this learn's messages for Deliver.
                Server.Outbox.Clear();
                Server.OnStudioSkill(LearnMessage("GENERAL_M"));
                // 300 from the kill minus GENERAL_M's level-1 cost of 200 leaves 100.
                Assert.Equal(300 - 200, Server.PveMoney);
                Assert.Equal(new[] { 1, 0 }, Server.SkillLevels);
                // its level 2 needs the player's level 2
                Assert.StartsWith("skill: GENERAL_M refused, player level 1 < 2", Server.Learn("GENERAL_M", 1));
                Deliver(69, "SkillTreeListHandler");
                Deliver(52, "ShowPlayerSkillListHandler");
                Deliver(51, "PlayerSkillAdditionalHandler");
                // the client's tree (internal managers): slot 0 at level 1, its next level's cost and player level
                var skills = (System.Collections.IDictionary)Manager("PassiveSkillManager", "PassiveSkillDic");
                Assert.Equal(1, Field(skills["0"], "skillLV"));
                var conditions = (System.Collections.IDictionary)Manager("StudioSkillConditionManager", "StudioSkillConditionDic");
                // Entries are keyed by skill and current level; the next level costs 400 and needs
                // player level 2.
                Assert.Equal(400, Field(conditions["GENERAL_M/1"], "studioMoney"));
                Assert.Equal(2, Field(conditions["GENERAL_M/1"], "studioLv"));
                Assert.Equal(30, MyPlayerManager.Instance.playerSkillAdditional.getSpeed());
                // Damage stays 0 because GENERAL_L was refused.
                Assert.Equal(0, MyPlayerManager.Instance.playerSkillAdditional.getDamage());
            }
            finally
            {
                Server.pveMonsters = saved;
                Server.Outbox.Clear();
                // The player singleton outlives this test, so its bonuses are reset.
                MyPlayerManager.Instance.playerSkillAdditional.Reset();
            }
        }
    }
}
