extern alias gs;
using System;
using System.Collections.Generic;
using SSJJ.Battle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Server = gs::GameServer.BattleServer;

namespace Tests.BattleEvents
{
    /// <summary>
    /// A mode's events as the stand-in battle server makes them from what happened in the battle, handed to the
    /// handlers that the client registers for them and shown on the mode's own panel.
    /// </summary>
    [Collection("Battle runs")]
    public class BattleModeEventTests
    {
        /// <summary>The messages the server queued for the client, each through the client's handler for its id.</summary>
        static void Deliver(params int[] ids)
        {
            var handlers = new Dictionary<int, string>
            {
                { 93, "MechHumanLvUpHandler" }, { 94, "MechWarriorLvUpHandler" }, { 102, "MechWarriorMaxScoreHandler" },
            };
            foreach (var m in Server.Outbox)
            {
                if (Array.IndexOf(ids, m.Key) < 0) continue;
                var handler = (SSJJ.Packet.TcpPacketHandler)Activator.CreateInstance(
                    typeof(SSJJ.Packet.TcpPacketHandler).Assembly.GetType("SSJJ.Packet.Handler." + handlers[m.Key], true), true);
                var framed = SSJJ.Packet.TcpPacket.CreateTcpPacket(new SSJJ.Data.APC { Id = m.Key, Content = m.Value });
                handler.HandleTcpPacket(SSJJ.Packet.TcpPacket.FromFinalData(framed.FinalData));
            }
            Server.Outbox.Clear();
        }

        static T Mode<T>(int raceType, Func<T> body)
        {
            int saved = Server.RaceType;
            try
            {
                Server.RaceType = raceType;
                Server.Fighters = Server.NewFighters();
                Server.Team1Score = Server.Team2Score = 0;
                Server.Over = false;
                Server.Outbox.Clear();
                return body();
            }
            finally { Server.RaceType = saved; Server.Outbox.Clear(); }
        }

        [Fact]
        public void MechWarrior_TheDamageDealtChargesTheHuman_AndAKillRanksTheScores()
        {
            var ui = new GameObject("BattleSceneUI_MechWarrior").AddComponent<BattleSceneUI_MechWarrior>();
            Mode(29, () =>
            {
                var enemy = Server.Fighters[1];
                Server.Hit(Server.Self, enemy, 35, false);
                Deliver(93);
                ui.Update();
                Assert.Equal("35", GameObject.Find("HumanEnergyText").GetComponent<Text>().text);
                Server.Hit(Server.Self, enemy, 140, true);
                Deliver(93, 102);
                ui.Update();
                Assert.Equal("100", GameObject.Find("HumanEnergyText").GetComponent<Text>().text);
                Assert.Equal("player", GameObject.Find("PlayerName1").GetComponent<Text>().text);
                Assert.Equal("2", GameObject.Find("Contribution1").GetComponent<Text>().text);
                enemy.Dead = false; enemy.Hp = 100;
                Server.Hit(Server.Self, enemy, 100, false);
                enemy.Dead = false; enemy.Hp = 100;
                Server.Hit(Server.Self, enemy, 100, false);
                Assert.Contains(Server.Outbox, m => m.Key == 94);
                Assert.Contains(Server.Outbox, m => m.Key == 101);
                Deliver(94);
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }
    }
}
