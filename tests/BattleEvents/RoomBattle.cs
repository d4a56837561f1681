using System;
using Tests.Start;
using Xunit;
using static Tests.Start.LogAssert;

namespace Tests.BattleEvents
{
    /// <summary>
    /// A player's way from the start command into a room's battle of a mode: a returning player logs in (making its
    /// character), leaves the welfare screen for the hall, opens the room screen (ChannelBtn), creates a room
    /// (CreateRoomBtn, SureBtn), picks the room's mode in its settings (RoomSettingBtn, the mode's clicks, SureBtn) and
    /// shows the room and starts it (StartGameRoomBtn, past the weapon check); the battle server runs the room's mode. Then the battle's
    /// steps: each pair is a log line's part and the input it answers with once, in turn; after the last the Player quits.
    /// </summary>
    static class RoomBattle
    {
        // the room settings' clicks that pick a mode (the base modes and their modes are the game mode table's)
        public const string DeathMatch = "click RoomSettingUI(Clone)/childModelGrid/childItem0";
        public const string Blast = "click RoomSettingUI(Clone)/childModelGrid/childItem1";
        public const string Bio = "click RoomSettingUI(Clone)/BaseModelGrid/baseItem1\nwait 1\nclick RoomSettingUI(Clone)/childModelGrid/childItem0";
        public const string GunKing = "click RoomSettingUI(Clone)/BaseModelGrid/baseItem2\nwait 1\nclick RoomSettingUI(Clone)/childModelGrid/childItem0";
        /// <summary>The room's rounds to win, the rule list's first: 3.</summary>
        public const string ThreeRounds = "\nwait 1\nclick ruleBtn\nwait 1\nclick ruleItem0";

        public static string Run(string mode, int raceType, Action<PlayerRun> setup, params string[] steps)
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                if (setup != null) setup(run);
                bool hall = false, room = false, joined = false, started = false;
                int step = 0;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 4\nclick exitBtn\nwait 2\nclick ChannelBtn"; }
                    if (line.StartsWith("baseGrid. len")) return "wait 1\nclick CreateRoomBtn";
                    if (line.Contains("[GameServer.Room] answer callBackShowRoomList") && !room) { room = true; return "wait 2\nclick SureBtn"; }
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !joined)
                    {
                        joined = true;
                        return "wait 2\nclick RoomSettingBtn\nwait 2\n" + mode + "\nwait 1\nclick SureBtn";
                    }
                    if (line.Contains("[GameServer.Room] answer callBackRefreshCurrentRoom") && !started)
                    {
                        started = true;
                        return "wait 1\nshow\nclick StartGameRoomBtn\nwait 1\nclick AlertBg/Cancel";
                    }
                    if (step >= steps.Length || !line.Contains(steps[step])) return null;
                    step += 2;
                    return steps[step - 1] + (step >= steps.Length ? "\nquit" : "");
                }, seconds: 110);
                AssertInOrder(log, "LobbySceneUI come", "[Player] click LobbyUI/ChannelBtn", "[GameServer.Room] answer callBackJoinRoom",
                    "[GameServer.Room] call updateRoom", "[GameServer.Room] answer callBackStartGame", "[GameServer.Battle] battle of room",
                    ": race type " + raceType + ",", "[GameServer.Battle] sent 13");
                // no exception from the hall through the room into the battle, nor in the battle
                Assert.DoesNotContain("Exception", log.Substring(log.IndexOf("LobbySceneUI come", StringComparison.Ordinal)));
                return log;
            }
        }
    }
}
