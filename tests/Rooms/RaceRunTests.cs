/*
 * Drives a scripted player through a race from the lobby to a battle and back, then checks the
 * run's log. PlayerRun sets up the run, and each test seeds the player's prefs and server
 * environment before calling Run. Run feeds each log line to a callback, which returns a
 * newline-separated script of waits, clicks and typing, or null for no action. Once-only flags
 * keep a script from firing again when its trigger line reappears. Each test then searches the log
 * for its expected lines in order, so every line must appear after the one before it.
 */
using System;
using Tests.Start;
using Xunit;

namespace Tests.Rooms
{
    /// <summary>
    /// Job: races (RaceBtn → RaceUI). Starting a race makes the player's race team (createRaceRoom) and asks for a match
    /// (startRaceMatch); the stand-in finds it and hands over the battle server (startRaceGame), whose battle of the race
    /// room runs to its end and back to the race screen; there the player gets ready (readyRaceMatch) and leaves the team
    /// (leaveRaceRoom).
    /// </summary>
    [Collection("RaceRunTests runs")]
    public class RaceRunTests
    {
        [Fact]
        public void RaceMatchBattleReadyAndLeave()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                // 3000 here matches the later expected "battle over after 3 s".
                run.Env["GAMESERVER_SECTION_TIME"] = "3000";
                bool hall = false, back = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    // The lobby UI line can appear again after the battle, so the hall flag makes
                    // the race steps run only the first time.
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick RaceBtn\nwait 3\nclick startRaceBtn\nwait 1\nclick AlertBg/Cancel"; }
                    // This needs hall to be set, so it only matches the Lobby scene that returns
                    // after the race battle; back then stops a second match.
                    if (line.StartsWith("[Player] scene Lobby") && hall && !back) { back = true; return "wait 4\nclick ReadyBtn\nwait 1\nclick AlertBg/Cancel\nwait 2\nclick LeaveTeamBtn"; }
                    // The leave answer is the last expected step, so the script shows the UI tree
                    // and quits.
                    if (line.StartsWith("reciveTcpPack funName callbackLeaveRaceRoom")) return "wait 1\nshow\nquit";
                    return null;
                }, 120);
                int at = 0;
                foreach (var part in new[] { "[Player] click LobbyUI/RaceBtn", "[GameServer.Lobby] answer callbackCreateRaceRoom", "on Start Race 2",
                    "[GameServer.Lobby] call startRaceMatch", "[GameServer.Lobby] race match found: room",
                    "[GameServer.Battle] battle of room", "race type 2, scene 45", "[Player] scene Battle (Additive)", "[GameServer.Battle] battle over after 3 s",
                    "[Player] scene Lobby (Additive)", "getRaceState", "[Player] click ReadyBtn", "[GameServer.Lobby] answer callbackRefreshRaceUserStatus",
                    "[GameServer.Lobby] call leaveRaceRoom", "reciveTcpPack funName callbackLeaveRaceRoom", "RaceUI(Clone)" })
                {
                    // Each search starts where the previous match ended: a part found at 100 with
                    // length 10 makes the next search start at 110, so the parts must appear in
                    // this order.
                    int i = log.IndexOf(part, at, StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                // These two statuses are checked anywhere in the log, not in order.
                Assert.Contains("STATUS_IN_RACE !", log);
                Assert.Contains("STATUS_IN_GAME !", log);
                // A stack frame from RaceUI in the log would mean an exception passed through it.
                Assert.DoesNotContain("at SSJJ.Lobby.RaceUI", log);
            }
        }

        /// <summary>A battle server on a port above 32767 (any TCP port is valid): the race battle still starts there.</summary>
        [Fact]
        public void RaceBattleOnABattlePortAbove32767()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                run.Env["GAMESERVER_SECTION_TIME"] = "3000";
                // 40000 is above Int16.MaxValue (32767) but inside the TCP port range of 0 to
                // 65535. The final assertion checks that no OverflowException is logged.
                run.Env["GAMESERVER_BATTLE_PORT"] = "40000";
                bool hall = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick RaceBtn\nwait 3\nclick startRaceBtn\nwait 1\nclick AlertBg/Cancel"; }
                    // This run quits one second after the battle scene loads, so it only checks
                    // that the battle starts on that port.
                    if (line.StartsWith("[Player] scene Battle (Additive)")) return "wait 1\nquit";
                    return null;
                }, 90);
                int at = 0;
                foreach (var part in new[] { "[GameServer.Lobby] race match found: room", "[GameServer.Battle] battle of room", "race type 2, scene 45",
                    "[Player] scene Battle (Additive)" })
                {
                    int i = log.IndexOf(part, at, StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                Assert.DoesNotContain("OverflowException", log);
            }
        }
    }
}
