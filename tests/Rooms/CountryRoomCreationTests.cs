/*
 * Both tests drive a PlayerRun, whose callback maps each log line to a script of Player commands
 * (wait, type, click, show, quit) or to null when a line needs no answer, and then check the
 * returned log. The hall and created flags make their steps fire once, so a repeated line does not
 * send its script again. Each log check finds its expected parts in order, each searched from the
 * end of the previous match. The second test first edits the run's copy of map_sort.xml, so the
 * settings screen meets a map id of "0".
 */
using System;
using Tests.Start;
using Xunit;

namespace Tests.Rooms
{
    /// <summary>
    /// Job: creating a country room. In the country lobby's room list (CountryRoomUI) CreateRoomBtn makes a room of the
    /// country mode (1002, its child 3) on its map; the room server makes it and the player is in it; the room's settings
    /// (RoomSettingBtn → CountryRoomSettingUI) list the country mode and change the room (updateRoom).
    /// </summary>
    [Collection("CountryRoomCreationTests runs")]
    public class CountryRoomCreationTests
    {
        [Fact]
        public void CountryRoomListCreateAndSettings()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                // LobbySceneUI come and the join answer can be logged more than once; these flags
                // keep their scripts to the first time.
                bool hall = false, created = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick CountryBtn"; }
                    // The country lobby's battle report answer is the cue that it has opened: then
                    // the room list, CreateRoomBtn, and Cancel on the alert that follows.
                    if (line.StartsWith("reciveTcpPack funName callBackShowCountryBattleReport"))
                        return "wait 3\nclick CountryRoomBtn\nwait 3\nclick CreateRoomBtn\nwait 1\nclick AlertBg/Cancel";
                    // SureBtn confirms the settings, which the expected parts show as the room
                    // server's updateRoom call.
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !created) { created = true; return "wait 3\nclick RoomSettingBtn\nwait 2\nshow\nclick SureBtn"; }
                    // The room refresh that follows updateRoom ends the run.
                    if (line.StartsWith("reciveTcpPack funName callBackRefreshCurrentRoom")) return "wait 1\nshow\nquit";
                    return null;
                }, 120);
                int at = 0;
                // The parts must come in this order: if "[Player] click CreateRoomBtn" ends at
                // position 500, "[GameServer.Room] call createRoom" is looked for only from 500
                // on.
                foreach (var part in new[] { "[Player] click CountryLobbyUI/CountryRoomBtn", "[Player] click CreateRoomBtn", "[GameServer.Room] call createRoom",
                    "created: race type 3, scene 12", "[GameServer.Room] answer callBackJoinRoom", "[Player] click InRoomUI(Clone)/RoomSettingBtn",
                    "CountryRoomSettingUI", "baseItem0", "[GameServer.Room] call updateRoom", "reciveTcpPack funName callBackRefreshCurrentRoom", "InRoomUI(Clone)" })
                {
                    int i = log.IndexOf(part, at, StringComparison.Ordinal);
                    // On failure the message carries the whole log, for reading the run
                    // afterwards.
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                // These are stack frame texts: no exception trace may pass through either country
                // room screen.
                Assert.DoesNotContain("at SSJJ.Lobby.CountryRoomUI", log);
                Assert.DoesNotContain("at SSJJ.Lobby.CountryRoomSettingUI", log);
            }
        }

        /// <summary>A mode's map list may hold an index whose map is "0" (skipped): the room's settings still open.</summary>
        [Fact]
        public void CountryRoomSettingsWithASkippedMapIndex()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                string sort = System.IO.Path.Combine(run.Assets, "Scenes", "scene_lobby_data", "map_sort.xml");
                // Sort 3 gains a map at index 2 with id "0", and map 45 moves from index 2 to
                // index 3.
                System.IO.File.WriteAllText(sort, System.IO.File.ReadAllText(sort).Replace(
                    "<sort id=\"3\" parent=\"0\"><map index=\"1\" id=\"12\"/><map index=\"2\" id=\"45\"/></sort>",
                    "<sort id=\"3\" parent=\"0\"><map index=\"1\" id=\"12\"/><map index=\"2\" id=\"0\"/><map index=\"3\" id=\"45\"/></sort>"));
                bool hall = false, created = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick CountryBtn"; }
                    if (line.StartsWith("reciveTcpPack funName callBackShowCountryBattleReport"))
                        return "wait 3\nclick CountryRoomBtn\nwait 3\nclick CreateRoomBtn\nwait 1\nclick AlertBg/Cancel";
                    // This run ends once the settings are shown, without confirming them.
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !created) { created = true; return "wait 3\nclick RoomSettingBtn\nwait 2\nshow\nquit"; }
                    return null;
                }, 90);
                int at = 0;
                // mapItems0 after CountryRoomSettingUI shows the map list was built despite the
                // "0" entry.
                foreach (var part in new[] { "created: race type 3, scene 12", "[Player] click InRoomUI(Clone)/RoomSettingBtn", "CountryRoomSettingUI", "mapItems0" })
                {
                    int i = log.IndexOf(part, at, StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                Assert.DoesNotContain("at SSJJ.Lobby.CountryRoomSettingUI", log);
            }
        }
    }
}
