extern alias gs;
using System;
using SSJJ.Battle;
using Tests.Start;
using UnityEngine;
using Xunit;
using static Tests.Start.LogAssert;

namespace Tests.Battle
{
    /// <summary>
    /// The battle part as the program enters it: the login screen's test buttons lead through the Loading scene to
    /// the Map scene and the newbie scene; the Map scene's local test login takes the battle server's room,
    /// snapshots and mode message into the Battle scene. The mode UIs read the battle server's own messages.
    /// </summary>
    [Collection("BattleRunTests runs")]
    public class BattleRunTests
    {
        static PlayerRun NewRun()
        {
            var run = new PlayerRun();
            // the Map scene's local test server is 127.0.0.1:9000; lobby and room keep clear of other runs
            run.Env["GAMESERVER_BATTLE_PORT"] = "9000";
            run.Env["GAMESERVER_LOBBY_PORT"] = "0";
            run.Env["GAMESERVER_ROOM_PORT"] = "0";
            return run;
        }

        [Fact]
        public void MapTestLogin_LoadsTheBattle_AndTheSnapshotsStartTheGame()
        {
            using (var run = NewRun())
            {
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 4\nclick Server4Button";
                    if (line.StartsWith("[Player] scene Map")) return "wait 2\nclick LoginButton2";
                    if (line.Contains("[GameServer.Battle] sent 13")) return "wait 2\nquit";
                    return null;
                }, 70);
                AssertInOrder(log, "[Player] scene Loading", "[Player] scene Map (Additive), script SSJJ.Map.MapScene",
                    "is test : True", "[GameServer.Battle] sent 12", "loading to scene : Battle", "[Player] scene Loading",
                    "[Player] scene Battle (Additive), script SSJJ.Battle.BattleScene", "SendLoadingSuccess", "start game",
                    "[GameServer.Battle] sent 13");
                Assert.DoesNotContain("at SSJJ.Battle.DeathMatchUI", log);
                Assert.DoesNotContain("at SSJJ.Manager.ClientEntityManager", log);
                // the Loading scene to the map screen and to the battle: no battle map read for the one, no lobby session for either
                Assert.DoesNotContain("[Exception]", log.Substring(0, log.IndexOf("SendLoadingSuccess", StringComparison.Ordinal)));
            }
        }

        [Fact]
        public void KeysInBattle_SwitchTheWeapon_MoveAndFireOnTheServer()
        {
            using (var run = NewRun())
            {
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 4\nclick Server4Button";
                    if (line.StartsWith("[Player] scene Map")) return "wait 2\nclick LoginButton2";
                    if (line.Contains("[GameServer.Battle] sent 13")) return "wait 2\nkey Alpha2 3\nwait 2\nshow\nkey W 20\nwait 2\nkey Mouse0 15\nwait 3\nshow\nwait 1\nquit";
                    return null;
                }, 70);
                // the client's user commands reach the stand-in, whose snapshots carry the weapon and place back
                AssertInOrder(log, "[GameServer.Battle] sent 13", "[GameServer.Battle] weapon 2 (usp45)", "ClipText text=\"12 / 36\"",
                    "WeaponText text=\"usp45\"", "[GameServer.Battle] move to 0,1", "[GameServer.Battle] fire with usp45", "WeaponText text=\"usp45\"");
                Assert.DoesNotContain("ClipText text=\"12 / 36\"", log.Substring(log.IndexOf("fire with usp45")));
                Assert.DoesNotContain("bad user cmd", log);
            }
        }

        [Fact]
        public void LoginTestButton_LoadsTheNewbieScene()
        {
            using (var run = NewRun())
            {
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 4\nclick TestButton";
                    if (line.StartsWith("[Player] scene NewBieScen2")) return "wait 1\nquit";
                    return null;
                }, 50);
                AssertInOrder(log, "loading to scene : NewBieScen2", "[Player] scene Loading",
                    "asset bundle Scenes/scene_newbieguide_level loaded", "[Player] scene NewBieScen2 (Additive), script NewBieScene=SSJJ.Battle.NewBieScene3");
            }
        }
    }
}
