using System;
using Tests.Start;
using Xunit;
using static Tests.Start.LogAssert;

namespace Tests.Rooms
{
    /// <summary>
    /// Job: from the lobby hall through a room to a battle and back, from the start command. A returning player leaves
    /// the welfare screen, opens the room screen (ChannelBtn → RoomUI, its modes from the game mode table), creates a
    /// room (CreateRoomBtn: the lobby's channel is entered on the room server; RoomSettingUI → createRoom → InRoomUI),
    /// changes its mode (RoomSettingBtn → updateRoom: blast, 5 rounds), starts it (the room hands over the battle server, which runs the room's mode and map), and when the battle's
    /// section time is up (the player having shot the stand-in enemy) the battle server lets the client go: Loading → Lobby, where the result screen shows the
    /// room's result with the kill the battle had, and the room comes back.
    /// </summary>
    [Collection("RoomRunTests runs")]
    public class RoomRunTests
    {
        [Fact]
        public void HallToCreatedRoomToBattleAndItsResult()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                run.Env["GAMESERVER_SECTION_TIME"] = "7000";
                bool hall = false, list = false, joined = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick ChannelBtn"; }
                    if (line.StartsWith("baseGrid. len")) return "wait 1\nclick CreateRoomBtn";
                    if (line.Contains("[GameServer.Room] answer callBackShowRoomList") && !list) { list = true; return "wait 2\nclick SureBtn"; }
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !joined)
                    {
                        joined = true;
                        return "wait 3\nclick RoomSettingBtn\nwait 3\nclick RoomSettingUI(Clone)/childModelGrid/childItem1\nwait 1\nclick SureBtn";
                    }
                    if (line.Contains("[GameServer.Room] answer callBackRefreshCurrentRoom")) return "wait 2\nshow\nclick StartGameRoomBtn\nwait 1\nclick AlertBg/Cancel";
                    if (line.Contains("[GameServer.Battle] sent 13")) return "wait 3\nkey Mouse0 3";
                    if (line.StartsWith("NomalBattleEndToReport")) return "wait 2\nshow\nquit";
                    return null;
                }, 150);
                AssertInOrder(log, "[GameServer.Lobby] answer callChannelList", "[Player] click LobbyUI/ChannelBtn",
                    "baseGrid. len : 4", "[GameServer.Lobby] answer onChannelAvaliable", "[GameServer.Room] answer callEnterChannelSuccess",
                    "RoomSettingUI(Clone)/SureBtn", "[GameServer.Room] room ", "created: race type 12, scene 45", "InRoomUI(Clone)/RoomSettingBtn",
                    "[GameServer.Room] call updateRoom", "[GameServer.Room] answer callBackRefreshCurrentRoom", "roomRaceType text=\"爆破\"",
                    "roomRule text=\"5局\"", "InRoomUI(Clone)/StartGameRoomBtn",
                    "[GameServer.Room] answer callBackStartGame", "[GameServer.Battle] battle of room", "race type 2, scene 45",
                    "[Player] scene Battle (Additive)", "start game", "[GameServer.Battle] hero1 kills enemy1", "[GameServer.Battle] battle over after 7 s", "loading to scene : Lobby",
                    "[Player] scene Lobby (Additive)", "###callbackBattleEnd$$$", "NomalBattleEndToReport");
                // the result screen with the battle's scores, over the room the player is back in
                var shown = log.Substring(log.LastIndexOf("NomalBattleEndToReport", StringComparison.Ordinal));
                foreach (var part in new[] { "BattleResultUI", "modelNameText text=\"<color=#42ff00>爆破", "resultcharName9 text=\"hero1\"",
                    "resultBeKill9 text=\"1\"", "InRoomUI(Clone)", "roomRaceType text=\"爆破\"" })
                    Assert.Contains(part, shown);
                Assert.DoesNotContain("at SSJJ.Lobby.RoomUI", log);
                Assert.DoesNotContain("at SSJJ.Lobby.RoomSettingUI", log);
                Assert.DoesNotContain("at SSJJ.Lobby.InRoomUI", log);
                Assert.DoesNotContain("at SSJJ.Lobby.BattleResultUI", log);
            }
        }

        /// <summary>
        /// Job: a room's battle on a battle server whose port is above 32767 (GAMESERVER_BATTLE_PORT=40000): the room's
        /// callbackStartGame hands the port over and the client connects to it and enters the battle.
        /// </summary>
        [Fact]
        public void RoomBattleOnAPortAbove32767()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                run.Env["GAMESERVER_BATTLE_PORT"] = "40000";
                run.Env["GAMESERVER_SECTION_TIME"] = "4000";
                bool hall = false, joined = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick ChannelBtn"; }
                    if (line.StartsWith("baseGrid. len")) return "wait 1\nclick CreateRoomBtn";
                    if (line.Contains("[GameServer.Room] answer callBackShowRoomList")) return "wait 2\nclick SureBtn";
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !joined) { joined = true; return "wait 3\nclick StartGameRoomBtn\nwait 1\nclick AlertBg/Cancel"; }
                    if (line.StartsWith("NomalBattleEndToReport")) return "wait 2\nquit";
                    return null;
                }, 150);
                AssertInOrder(log, "[GameServer.Room] answer callBackStartGame", "Connect battle server : 127.0.0.1, 40000",
                    "[GameServer.Battle] battle of room", "[Player] scene Battle (Additive)", "[GameServer.Battle] battle over after 4 s",
                    "###callbackBattleEnd$$$", "NomalBattleEndToReport");
                Assert.DoesNotContain("OverflowException", log);
            }
        }

        /// <summary>
        /// Job: the room list and a joined room. The room screen's hall (refreshRoomBtn) lists the rooms of every channel,
        /// the stand-in player's among them; a number no room has finds none, the room's own number finds it; joining it
        /// enters its channel on the room server and the room; getting ready there, the stand-in creator starts the
        /// battle; after the result the player leaves the room for the room list.
        /// </summary>
        [Fact]
        public void RoomListSearchJoinReadyBattleAndLeave()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                run.Env["GAMESERVER_SECTION_TIME"] = "4000";
                bool hall = false, joined = false, result = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick ChannelBtn"; }
                    if (line.StartsWith("baseGrid. len")) return "wait 1\nclick refreshRoomBtn";
                    if (line.StartsWith("onSearchRoomListAllChannel 2")) return "wait 1\ntype searchIdText 0019999\nclick SearchRoomByIdBtn";
                    if (line.StartsWith("onSearchRoomListAllChannel 0")) return "wait 1\ntype searchIdText 0011001\nclick SearchRoomByIdBtn";
                    if (line.StartsWith("onSearchRoomListAllChannel 1")) return "wait 1\nshow\nclick 274877907945\nwait 1\nclick JoinRoomBtn";
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !joined) { joined = true; return "wait 3\nclick StartGameRoomBtn\nwait 1\nclick AlertBg/Cancel"; }
                    if (line.StartsWith("NomalBattleEndToReport") && !result) { result = true; return "wait 2\nclick resultOkBtn\nwait 1\nclick exitBtn"; }
                    if (line.StartsWith("StartCoroutine(SyncLoadUI(RoomUI") && result) return "wait 2\nshow\nquit";
                    return null;
                }, 150);
                AssertInOrder(log, "[GameServer.Lobby] answer onSearchRoomListAllChannel", "onSearchRoomListAllChannel 2",
                    "[GameServer.Lobby] call SearchRoomByDisplayId", "onSearchRoomListAllChannel 0", "onSearchRoomListAllChannel 1",
                    "idText text=\"0011001\"", "NumberText text=\"1/16\"", "[Player] click RoomUI/MainBg/selectFree/roomRect/roomgrid/274877907945",
                    "[GameServer.Room] call joinRoom", "[GameServer.Room] answer callBackJoinRoom", "[GameServer.Room] call startGame",
                    "[GameServer.Room] answer callBackRefreshUserStatus", "[GameServer.Room] room 274877907945 starts its battle",
                    "[GameServer.Battle] battle of room 274877907945: race type 12, scene 45", "[GameServer.Battle] battle over after 4 s",
                    "###callbackBattleEnd$$$", "NomalBattleEndToReport", "[GameServer.Room] call leaveRoom", "[GameServer.Room] answer callBackLeaveRoom",
                    "StartCoroutine(SyncLoadUI(RoomUI", "RoomUI");
                Assert.DoesNotContain("at SSJJ.Lobby.RoomUI", log);
                Assert.DoesNotContain("at SSJJ.Lobby.InRoomUI", log);
            }
        }

        /// <summary>
        /// Job: country rooms. CountryBtn enters the country channel (the lobby's channel list, countryToFightFlag) and
        /// its lobby; the country lobby's room button lists the country rooms (CountryRoomUI); joining the stand-ins'
        /// country room (two a side) and getting ready starts its battle, whose result comes back to the lobby.
        /// </summary>
        [Fact]
        public void CountryLobbyRoomListJoinBattleAndResult()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                run.Env["GAMESERVER_SECTION_TIME"] = "4000";
                bool hall = false, joined = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick CountryBtn"; }
                    if (line.StartsWith("reciveTcpPack funName callBackShowCountryBattleReport"))
                        return "wait 3\nclick CountryRoomBtn\nwait 4\nshow\nclick roleItem549755814890\nwait 1\nclick JoinRoomBtn\nwait 1\nclick AlertBg/Cancel";
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !joined) { joined = true; return "wait 3\nclick StartGameRoomBtn\nwait 1\nclick AlertBg/Cancel"; }
                    if (line.StartsWith("NomalBattleEndToReport")) return "wait 2\nshow\nquit";
                    return null;
                }, 150);
                // the hall's own quick channel join may answer channelAvaliable before or after the click
                AssertInOrder(log, "[Player] click LobbyUI/CountryBtn",
                    "[GameServer.Room] answer callEnterChannelSuccess", "[GameServer.Room] answer callBackShowCountryBattleReport",
                    "[Player] click CountryLobbyUI/CountryRoomBtn", "CountryRoomUI", "idText text=\"0021002\"", "NumberText text=\"3/16\"",
                    "[GameServer.Room] call joinRoom", "[GameServer.Room] answer callBackJoinRoom", "[GameServer.Room] room 549755814890 starts its battle",
                    "[GameServer.Battle] battle of room 549755814890", "[GameServer.Battle] battle over after 4 s", "###callbackBattleEnd$$$",
                    "NomalBattleEndToReport", "BattleResultUI", "resultcharName");
                Assert.DoesNotContain("at SSJJ.Lobby.CountryRoomUI", log);
                Assert.DoesNotContain("at SSJJ.Lobby.InRoomUI", log);
                Assert.DoesNotContain("at SSJJ.Lobby.BattleResultUI", log);
            }
        }

        /// <summary>
        /// Job: the bot battle (BotBtn): the match request (matchGlobalRoom, race type 2003) finds no room with a free
        /// seat, so the client makes one in the lobby's channel itself (createRoom by match) and starts it; quitting the
        /// battle of race type 2003 before its end (ButtonSetting → QuitButton: LoginManager.QuitBattle) returns to the
        /// lobby and the room, which the battle server tells that its player is back.
        /// </summary>
        [Fact]
        public void BotMatchMakesARoom_QuittingItsBattleReturnsToTheRoom()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                bool hall = false, joined = false, back = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 3\nclick BotBtn"; }
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !joined) { joined = true; return "wait 3\nclick inviteJoinRoomBtn"; }
                    if (line.StartsWith("reciveTcpPack funName onGetOnlineFriend")) return "wait 1\nshow\nclick friendItem0\nclick InviteBtn";
                    if (line.StartsWith("reciveTcpPack funName callBackUserJoin")) return "wait 1\nclick StartGameRoomBtn\nwait 1\nclick AlertBg/Cancel";
                    if (line.Contains("[GameServer.Battle] sent 13")) return "wait 2\nclick ButtonSetting\nwait 1\nclick QuitButton";
                    if (line.StartsWith("[Player] scene Lobby") && joined && !back) { back = true; return "wait 5\nshow\nquit"; }
                    return null;
                }, 120);
                AssertInOrder(log, "matchGlobal 2003 1004 0 40", "[GameServer.Lobby] answer onMatchGlobalRoom", "[GameServer.Room] answer callEnterChannelSuccess",
                    "[GameServer.Room] call createRoom", "created: race type 2003, scene 45", "[GameServer.Lobby] answer onGetOnlineFriend",
                    "NameText text=\"Alpha\"", "[Player] click InviteUI(Clone)/friednGird/friendItem0", "[GameServer.Room] call inviteJoinRoom",
                    "[GameServer.Room] invited friend Alpha joins room", "reciveTcpPack funName callBackUserJoin", "[GameServer.Room] answer callBackStartGame",
                    "[GameServer.Battle] battle of room", "race type 2003", "[Player] scene Battle (Additive)", "start game", "[Player] click ButtonSetting",
                    "loading to scene : Lobby", "[GameServer.Battle] player 100010001 left the battle of room", "[GameServer.Room] answer callBackRefreshRoomStatus",
                    "InRoomUI(Clone)", "nameText text=\"hero1\"");
                Assert.DoesNotContain("battle over", log);
                Assert.DoesNotContain("at SSJJ.Lobby.LobbyScene.createRoomInfo", log);
                Assert.DoesNotContain("at SSJJ.Lobby.InRoomUI", log);
            }
        }
    }
}
