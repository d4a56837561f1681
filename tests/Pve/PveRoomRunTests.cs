using Tests.Start;
using Xunit;

namespace Tests.Pve
{
    /// <summary>
    /// Job: PVE from the lobby hall. A returning player opens the PVE room screen (PveBtn → PveRoomUI), creates a room
    /// of the chosen difficulty (the PVE channel of the room stand-in: race type 1001, scene 47), starts it, and the
    /// battle server's PVE battle opens the Battle scene with its PVE panels and its monster; the client's shots kill it,
    /// which ends the level (the stand-in's PVE win score is its monster count), and back in the lobby the room's result
    /// shows the PVE result with its reward, which reaches the character (the top bar's GP once the room is left).
    /// </summary>
    [Collection("PveRoomRunTests runs")]
    public class PveRoomRunTests
    {
        [Fact]
        public void PveButtonOpensTheRoomsAndARoomsLevelIsPlayedToItsRewardInTheLobby()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                bool hall = false, joined = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 2\nclick PveBtn\nwait 3\nshow\nclick CreateRoomBtn\nwait 1\nclick AlertBg/Cancel"; }
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !joined) { joined = true; return "wait 2\nclick RoomStartGameBtn"; }
                    if (line.StartsWith("[Player] scene Battle")) return "wait 4\nshow\nkey Mouse0 15";
                    if (line.StartsWith("NomalBattleEndToReport")) return "wait 2\nshow\nclick resultOkBtn\nwait 1\nclick exitBtn\nwait 3\nshow\nquit";
                    return null;
                }, 150);
                int at = 0;
                foreach (var part in new[] { "[Player] click LobbyUI/PveBtn", "\n  hard1Btn [button]", "created: race type 1001, scene 47",
                    "RoomStartGameBtn", "[GameServer.Battle] battle of room", "race type 1001, scene 47", "[Player] scene Battle",
                    "\n    PVE_UI", "PveSkillButton", "hero1 kills enemy1", "battle won by team 1", "[Player] scene Lobby",
                    "answer callBackBattleEnd", "NomalBattleEndToReport", "\n  PVERoomUI", "expText text=\"+12\"", "gpText text=\"+6\"", "\n  PVEResultBg",
                    "[Player] click exitBtn", "GPText text=\"1006\"" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                Assert.Contains("reciveTcpPack funName onChangeExp", log);
                // the section's monsters come as the level's first wave, its banner on the PVE panel
                Assert.Contains("wave 1: 1 monsters", log);
                Assert.Contains("\n  PVE_EnemyWave\n    PVE_Info text=\" 1\"", log);
                // From the PVE button on (the hall's own loading is not checked here).
                Assert.DoesNotContain("[Exception]", log.Substring(log.IndexOf("[Player] click LobbyUI/PveBtn", System.StringComparison.Ordinal)));
            }
        }
    }
}
