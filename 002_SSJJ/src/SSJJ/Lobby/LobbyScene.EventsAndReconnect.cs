/*
 * Handles the lobby scene's string-named server and UI events and drives lobby reconnection.
 * `eventHandler` branches on the event name to show alerts, update lobby state, start or stop
 * matchmaking, and hand the player off to the battle server. On reconnect, `showReconectUI` tears
 * down the connections and clears the platform time and ticket. Then `getreconnectSign` asks the
 * HTTP login service for a fresh sign, which `handleLoadAccounts` stores, and `reconectLobby`
 * polls once a second until that sign exists and the login server is connected. It then requests
 * `syncServerTime`, whose `onSyncServerTime` event leads to `sendLogin` and finally
 * `LoginSuccess`, which clears `bReconectFlag`. Smaller helpers animate the reconnect text, swap
 * the lobby background and recompute the country-war time switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Loader;
using Loader.Model;
using SSJJ;
using SSJJ.Channel;
using SSJJ.Event;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Scene;
using SSJJ.Sound;
using SSJJ.Utility;
using UnityEngine;
using UnityEngine.UI;
using common.net;
using SSJJ.Server;

namespace SSJJ.Lobby
{
    public partial class LobbyScene : MonoBehaviour
    {
        /// <summary>
        /// Central dispatcher for named lobby events; `args` is cast per event (string,
        /// `ArrayList`, `APC`, boxed `int` or model object), so each branch depends on the sender
        /// passing exactly that shape, and a mismatched type either throws on an unboxing cast or
        /// yields null from `as`.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "onSyncServerTime")
            {
                // Reaching here means the login server answered `syncServerTime` (sent by
                // `reconectLobby`), so the login request can now go out.
                sendLogin();
            }
            else if (name == "LoginSuccess")
            {
                Debug.Log("LoginSuccess!@#@!#@!#@!#!#!##!@A");
                string sBand = args as string;
                // An empty string payload is treated as a failed login and sends the player back
                // to the login state; a null payload does not match and continues as success.
                if ("" == sBand)
                {
                    ShowAlert(getStr(3144) + " X");
                    gotoLoginDelay();
                    return;
                }
                // Clearing the flag stops the `updateReconnectCount` timer chain on its next tick.
                bReconectFlag = false;
                var state = LobbyManager.Instance.State;
                if (state != LobbyState.Idle)
                    GotoUISync(LobbyState.Idle, 0.1f, false);

                LobbyManager.lobbySceneCount = 0;
            }
            else if (name == "callBackEnterWaitQueue")
            {
                ShowAlert(getStr(3153));
            }
            else if (name == "onMatchGlobalRoom")
            {
                ClientGlobalMatchResp crls = args as ClientGlobalMatchResp;
                Debug.Log("onMatchGlobalRoom " + crls.ret);
                switch (crls.ret)
                {
                    // Code 0 means matching has started; the timer fields are reset only when the
                    // match panel is not already visible, so repeated 0 responses do not restart
                    // the count.
                    case 0:
                        if (!matchUI.activeSelf)
                        {
                            matchUI.SetActive(true);
                            matchTimeCount = 0;
                            // `Random.Range` with int arguments excludes the upper bound, so this
                            // yields 5 to 9.
                            matchStartTime = 5 + UnityEngine.Random.Range(0, 5);//区别启动匹配
                            matchFaildTimes = 0;
                            updateMatchTimeInvoke();
                        }
                        break;
                    // Codes 1 and 2 are accepted without any UI change.
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        Debug.Log("MatchGlobalRoomSucc ");
                        // Code 3 is a successful match: the target room is recorded, and joining
                        // goes through the same path as a manual join button press.
                        setRoomtarget(crls);
                        seleceRoomId = crls.roomId;
                        onJoinButtonClick("");
                        break;
                    case 4:
                        matchUI.SetActive(false);
                        bMatchRoom = false;
                        break;
                    case 5:
                        CommonManager.Instance.setPopWordYW(-50f, 600f);
                        matchUI.SetActive(false);
                        CommonManager.Instance.popWord(getStr(3145), "red", 2f);
                        // Code 5 falls back to creating a room after showing the popup.
                        onCreateButtonClick(false, true);
                        bMatchRoom = false;
                        break;
                    case 6:
                        Onfastjoin(crls.channelId);
                        matchUI.SetActive(false);
                        bMatchRoom = false;
                        break;
                    case -1:
                        CommonManager.Instance.setPopWordYW(-50f, 600f);
                        CommonManager.Instance.popWord(getStr(3146), "red", 2f);
                        bMatchRoom = false;
                        break;
                    case -4:
                        CommonManager.Instance.setPopWordYW(-50f, 600f);
                        CommonManager.Instance.popWord(getStr(3147), "red", 2f);
                        bMatchRoom = false;
                        break;
                    default:
                        CommonManager.Instance.setPopWordYW(-50f, 600f);
                        CommonManager.Instance.popWord(getStr(3148), "red", 2f);
                        bMatchRoom = false;
                        break;
                }
                // Runs after every branch of the switch, so the loading overlay closes whatever
                // the result code.
                CommonManager.Instance.closeLoading();
            }
            else if (name == "callBackRoomFull")
            {
                Debug.Log("callBackRoomFull");
                // While the match panel is open, a full room counts as one more failed attempt and
                // matching is retried immediately; outside matching it is reported to the player.
                if (matchUI.activeSelf)
                {
                    matchFaildTimes++;
                    matchGlobalRoom();
                }
                else
                {
                    ShowAlert(getStr(2099));
                    CommonManager.Instance.closeLoading();
                }
            }
            else if (name == "FastJoinRoomIsFail")
            {
                // Payload is `[retCode, retLevel, raceGroupID]`, each unboxed as `int`; this
                // branch only logs them.
                ArrayList arly = args as ArrayList;
                int retCode = (int)arly[0];
                int retLevel = (int)arly[1];
                int raceGroupID = (int)arly[2];

                Debug.Log("FastJoinRoomIsFail" + retCode + " " + retLevel + " " + raceGroupID);
            }
            else if (name == "onChangeUserPayCountAndLastPayTime")
            {
                SoundManager.BGAudio.PlayOneShot(SoundManager.GetNormalSound("obtaingold"));
            }
            else if(name == "GameSetup")
            {
                serverConnected = true;
            }
            else if (name == "changeGold" || name == "changeGP" || name == "changeMoney")
            {
                // Direct unbox, so the sender must box an `int` exactly; the value is only logged
                // and the display is redrawn from the current data by `drawGolgNum`.
                int goldTemp = (int)args;
                Debug.Log("goldTemp==001==" + goldTemp);
                drawGolgNum();
            }
            else if (name == "onInviteJoinRaceRoom")
            {
                ArrayList arly = args as ArrayList;
                // Payload is `[inviterName, roomId]`; the room id is stored on `LobbyManager` for
                // the accept path, and `InviteType` 2 marks a race-room invite.
                InviteCharName = arly[0] as string;
                LobbyManager.Instance._InviteRoomId = Convert.ToInt64(arly[1]);
                InviteType = 2;
                MessageBoxType = ShowMessageBoxType.beInvite;

                long curTime = TickToMilliSec(DateTime.Now.Ticks);
                // Throttles the invite dialog to one per 5000 ms. For example, invites at 10000 ms
                // and 13000 ms: the second differs by 3000 ms, so no dialog opens, but the fields
                // above are still overwritten with the newer invite.
                if (curTime - nLastBeinviteTime > 5000)
                {
                    nLastBeinviteTime = curTime;
                    showInviteView();
                }
            }
            else if (name == "onInviteJoinRoom")
            {
                // Payload is `[retCode, inviterName, ClientRoom]`; `InviteType` 1 marks a normal
                // room invite, and the room id is preselected so accepting can join directly.
                ArrayList arly = args as ArrayList;
                int retCode = Convert.ToInt32(arly[0]);
                InviteCharName = arly[1] as string;
                cRoom = arly[2] as ClientRoom;

                Debug.Log("房间邀请 : " + InviteCharName +" "+ retCode + " " + cRoom.roomId);

                InviteType = 1;
                MessageBoxType = ShowMessageBoxType.beInvite;
                seleceRoomId = cRoom.roomId;

                long curTime = TickToMilliSec(DateTime.Now.Ticks);

                modelNameText = LobbyManager.Instance.refreshSubGameMode(cRoom.raceType, cRoom.subRaceType);

                // A non-empty battle team name overrides the mode label computed from race type
                // and sub type.
                if (!cRoom.battleTeamName.Equals(""))
                    modelNameText = getStr(2455);

                if (curTime - nLastBeinviteTime > 5000)
                {
                    nLastBeinviteTime = curTime;
                    showInviteView();
                }
            }
            else if (name == "disconnectLobbyHeart")
            {
                Debug.LogError("disconnectLobbyHeart");
                ShowAlert(getStr(2073));
                // The three disconnect events differ only in their message; each sets
                // `bReconectFlag`, which keeps the reconnect dot animation ticking.
                bReconectFlag = true;
            }
            else if (name == "disconnectLobby")
            {
                Debug.LogError("disconnectLobbyHeart");
                ShowAlert(getStr(2072));
                bReconectFlag = true;
            }
            else if (name == "disconnectLobbyTcpSocket")
            {
                Debug.LogError("disconnectLobbyHeart");
                ShowAlert(getStr(2071));
                bReconectFlag = true;
            }

            else if (name == "onBatchInviteJoinRaceRoom")
            {
                // Error code 1 has its own message; every other code shares one generic message.
                int errCode = Convert.ToInt32(args);
                if (errCode == 1)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2074), "red", 1f);
                }
                else
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(3872), "red", 1f);
                }
            }
            else if (name == "callBackWasKickedRoom")
            {
                ShowAlert(getStr(2075));
            }
            else if (name == "callbackRaceError")
            {
                // `arly[0]` is a race error code from 1 to 14, each mapped to its own popup
                // string; codes outside that range show nothing.
                ArrayList arly = args as ArrayList;
                Debug.Log("callbackRaceError !!   " + Convert.ToInt32(arly[0]));
                if (Convert.ToInt32(arly[0]) == 10)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2076), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 1)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2077), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 2)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2078), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 3)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2079), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 4)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2080), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 5)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2081), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 6)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2082), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 7)
                {

                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2083), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 8)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2084), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 9)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2085), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 11)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2086), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 12)
                {

                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2089), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 13)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2087), "red", 1f);
                }
                else if (Convert.ToInt32(arly[0]) == 14)
                {
                    CommonManager.Instance.setPopWordYW(-50f, 600f);
                    CommonManager.Instance.popWord(getStr(2088), "red", 1f);
                }
            }
            else if (name == "callBackRoomBlackUser")
            {
                ShowAlert(getStr(2092));
            }
            else if (name == "choseKickTargetFirst")
            {
                ShowAlert(getStr(2093));
            }
            else if (name == "cannotKickSelf")
            {
                ShowAlert(getStr(2094));
            }
            else if (name == "BecomeMaster")
            {
                ShowAlert(getStr(2095));
            }
            else if (name == "cannotChangelimit")
            {
                ShowAlert(getStr(2096));
            }
            else if (name == "cannotKickInGaming")
            {
                ShowAlert(getStr(2097));
            }
            else if (name == "cannotChangeGameSetting")
            {
                ShowAlert(getStr(2098));
            }
            else if (name == "callbackBattleEnd")
            {
                ClientBattleReport report = args as ClientBattleReport;

                Debug.Log("###callbackBattleEnd$$$");
                // After a battle in a room whose name contains the marker text, the client leaves
                // that room, but only while the room server is still connected; `leaveRoomFlag`
                // marks that this leave was self-initiated.
                if (LobbyManager.Instance.RoomServer.State == LobbyServerState.Connected)
                    if (LobbyManager.Instance.RoomInfo.roomName.Contains("匹配"))
                    {
                        leaveRoomFlag = true;
                        LobbyManager.Instance.callRemoteRoom("leaveRoom", null);
                    }

                showBattleReport(report);
                // Daily task data is refreshed after every battle end, whether or not the room was
                // left.
                LobbyManager.Instance.callRemote("getDailyTaskInfo", null);
            }
            else if (name == "RefreshUserEndGame")
            {
                return;
            }
            else if (name == "callBackRefreshUserHeroWeapon")
            {
                ArrayList array = args as ArrayList;
                // Each entry's weapon list is cached by character id; empty lists are skipped, so
                // an earlier cached list for that id stays in place.
                for (int i = 0; i < array.Count; i++)
                {
                    RoomUserWeaponInfo rRoomUserWeaponInfo = array[i] as RoomUserWeaponInfo;
                    if (rRoomUserWeaponInfo.heroWeaponList.Count > 0)
                    {
                        LobbyManager.Instance.heroWeapData[rRoomUserWeaponInfo.cId] = rRoomUserWeaponInfo.heroWeaponList;
                    }
                }
            }
            else if (name == "callBackLeaveRoom")
            {
                // Both wait flags are cleared before the state change so no pending room
                // transition survives the leave.
                leaveRoomFlag = false;
                bWaiteGotoInRoom = false;

                long cId = Convert.ToInt64(args);

                // The indexer result is null-checked before removing the leaving character's
                // cached hero weapons.
                if (LobbyManager.Instance.heroWeapData[cId] != null)
                    LobbyManager.Instance.heroWeapData.Remove(cId);

                LobbyManager.Instance.clearRoomInfo();

                // Only a player currently in a room is moved out: country-type lobbies go to the
                // country lobby when `countryTimeSwitch` (from `updateCountryTime`) is true,
                // otherwise to the country room; normal lobbies return to room selection. Each
                // path opens a 10-second loading overlay.
                if (LobbyManager.Instance.State == LobbyState.InRoom)
                {
                    if (LobbyManager.Instance.bCountryType)
                    {
                        if (countryTimeSwitch)
                        {
                            CommonManager.Instance.openLoading(10f);
                            GotoUISync(LobbyState.CountryLobby, 0f, false);
                        }
                        else
                        {
                            CommonManager.Instance.openLoading(10f);
                            GotoUISync(LobbyState.CountryRooM, 0f, false);
                        }
                    }
                    else
                    {
                        CommonManager.Instance.openLoading(10f);
                        GotoUISync(LobbyState.RoomSelecting, 0f, false);
                    }

                }

                LobbyManager.Instance.talkProxy.ReducedRoomMessage();
            }
            else if (name == "roomChangeNotic")
            {
                ShowAlert(getStr(2102));
            }
            else if (name == "choseBattleModelPlease")
            {
                ShowAlert(getStr(2103));
            }
            else if (name == "CallstartMatchFail")
            {
                ArrayList array = args as ArrayList;
                // `array[0]` is the failure level; -1 and -2 have messages and other values are
                // ignored.
                int retLevel = Convert.ToInt16(array[0]);

                if (retLevel == -1)
                    ShowAlert(getStr(2104));
                else if (retLevel == -2)
                    ShowAlert(getStr(2105));
            }
            else if (name == "lvChanged")
            {
                StartCoroutine(this.lvChanged((int)args, true));
            }
            else if (name == "getRaceState")
            {
                // The race state list is stored before the guards below, so
                // `raceCallbackEnterRace` can mark it later even when nothing else happens here.
                ArrayList array = args as ArrayList;
                LobbyManager.Instance.raceCallBackStateList = array;
                if (LobbyManager.Instance.State == LobbyState.Idle || LobbyManager.Instance.State == LobbyState.RaceGame)
                    return;
                if (array.Count == 0)
                    return;
                // Index 0 is a status (negative means no usable race) and index 7 is an
                // already-entered flag; only a non-negative status that is not yet entered
                // switches the lobby into `RaceGame`.
                int status = (int)array[0];
                if (status < 0)
                    return;
                bool entered = (bool)array[7];
                if (entered)
                    return;

                CommonManager.Instance.closeLoading();

                LobbyManager.Instance.State = LobbyState.RaceGame;
                setGotoScene(false);
            }
            else if (name == "raceCallbackEnterRace")
            {
                long retCode = Convert.ToInt32(args);

                // A positive return code marks the cached race state as entered (index 7), which
                // makes later `getRaceState` events return early.
                if ((LobbyManager.Instance.raceCallBackStateList != null) && (retCode > 0)) { LobbyManager.Instance.raceCallBackStateList[7] = true; }
            }
            else if (name == "OnloginFail")
            {
                int ret = Convert.ToInt32(args);

                ShowAlert(getStr(3144) + " " + ret);
                gotoLoginDelay();

                // Re-reads the same code as a 16-bit value; -8 adds its own alert after the
                // generic login-failure alert above.
                int retCode = Convert.ToInt16(args);

                switch (retCode)
                {
                    case -8:
                        ShowAlert(getStr(2100));
                        gotoLoginDelay();
                        break;
                }
            }
            else if (name == "onCallChannelList")
            {
                ArrayList arly = args as ArrayList;
                setChannelList(arly);
            }
            else if (name == "onChannelAvaliable")
            {
                onChannelAvaliable(args as ArrayList);
            }
            else if (name == "onEnterChannel")
            {
                onEnterChannel((int)args);
            }
            else if (name == "onEnterChannelFail")
            {
                // Code -10 also drops the room server connection. In every case the selected room
                // id is reset so a later join starts clean.
                if ((int) args == -10)
                {
                    ShowAlert(getStr(3138));
                    LobbyManager.Instance.RoomServer.Disconnect();
                }
                else ShowAlert(getStr(3149));

                seleceRoomId = 0;
            }
            else if (name == "callBackShowRoomList")
            {
                // Room list refreshes are ignored while the lobby is in country mode.
                if (LobbyManager.Instance.bCountryType) return;
                ArrayList arly = args as ArrayList;
                callBackShowRoomList(arly);
            }
            else if (name == "callBackJoinRoom")
            {
                callbackjoinRoomHandler();
                CommonManager.Instance.closeLoading();
            }
            else if (name == "callBackStartGameFail")
            {
                if (LobbyManager.Instance.bCountryType) return;
                int reason = Convert.ToInt32(args);
                Debug.Log("callBackStartGameFail  : " + reason);
            }
            else if (name == "callbackStartGame")
            {
                waitingStartGame = false;
                // `parameters` is positional: user id, room id, battle server IP, port, timestamp
                // and sign. All except IP and port are stored on `LoginManager` for the battle
                // login.
                APC apc = args as APC;
                LoginManager.UserID = Convert.ToInt64(apc.parameters[0]);
                LoginManager.RoomID = Convert.ToInt64(apc.parameters[1]);
                string ip = (string)apc.parameters[2];
                int port = Convert.ToInt32(apc.parameters[3]);
                LoginManager.TimeStamp = (string)apc.parameters[4];
                LoginManager.Sign = (string)apc.parameters[5];

                RoomInfo rn = LobbyManager.Instance.RoomInfo;

                LoginManager.SceneID = rn.sceneId;
                LoginManager.IsTestLogin = false;


                // The second port is derived as the main port plus 51, for example 7000 gives
                // 7051.
                BattleGameManager.Instance.Server.Connect(ip, port, port + 51, 10000, true);

                // Test, PC and editor builds log the battle address at error level, which makes it
                // visible in their consoles; other builds use a normal log.
                if (ChannelManager.IsTestVersion || Loader.PlatformManager.IsPC || Loader.PlatformManager.IsEditor)
                {
                    Debug.LogError("Connect battle server : " + ip + ", " + port);
                }
                else
                {
                    Debug.Log("Connect BattleServer : " + ip + ", " + port);
                }
            }
            else if (name == "OnUdpP2PReceived")
            {
                        Debug.Log("OnUdpP2PReceived back  waiteForCloseLoading 1");
                // The loading overlay is force-closed every frame for 50 frames while the battle
                // scene load starts in parallel.
                StartCoroutine(waiteForCloseLoading());

                List<string> list = SceneResource.GetBundleList();
                        Debug.Log("OnUdpP2PReceived back  waiteForCloseLoading 2");
                StartCoroutine(Loader.SceneManager.LoadingToScene("Battle", list, this, "Loading"));
            }
            else if (name == "RefreshUserStatus")
            {
                APC apc = args as APC;
                // `parameters[3]` is a countdown in seconds; a positive value shows the loading
                // spinner for that long.
                int cd_time = Convert.ToInt32(apc.parameters[3]);

                if (cd_time > 0)
                {
                    CommonManager.Instance.openLoading(cd_time);
                    Debug.Log("设置开始倒计时 转圈 " + cd_time);
                }

                // Once the room status is non-zero and a start is pending, `startGame` is sent
                // once and `waitingStartGame` is cleared, so repeated status refreshes do not
                // resend it.
                if (LobbyManager.Instance.RoomInfo.status != 0)
                {
                    if(waitingStartGame) {
                    LobbyManager.Instance.callRemoteRoom("startGame", null);
                    CommonManager.Instance.openLoading(20f);
                    CommonManager.Instance.popWord(getStr(3143), "red", 2f);
                        waitingStartGame = false;
                    }
                }
            }
            else if (name == "RefreshRoomStatus")
            {
                // Same one-shot start as in `RefreshUserStatus`, triggered by a room status
                // refresh instead.
                if (LobbyManager.Instance.RoomInfo.status != 0)
                {
                    if(waitingStartGame) {
                    LobbyManager.Instance.callRemoteRoom("startGame", null);
                    CommonManager.Instance.openLoading(20f);
                    CommonManager.Instance.popWord(getStr(3143), "red", 2f);
                        waitingStartGame = false;
                    }
                }
            }
        }
        /// <summary>
        /// Starts a reconnect: the dot counter ticks and the panel opens, the platform time and
        /// ticket are cleared so `reconectLobby` waits for a fresh sign, and all connections are
        /// dropped. The retry counter is reset to 0 before `getreconnectSign`, which allows exactly
        /// one HTTP sign request per reconnect.
        /// </summary>
        void showReconectUI()
        {
            updateReconnectCount();
            reconectUI.SetActive(true);
            Invoke("updateReconnectCount", 1);



            ChannelManager.CurrentChannel.Platformtime = "";
            ChannelManager.CurrentChannel.PlatformTicket = "";


            clearUserRoom();
            reconnectLimit1 = 0;
            getreconnectSign();
            reconectLobby();

        }

        /// <summary>
        /// Drops both the lobby and room server connections and resets room and match state; it is
        /// shared by reconnect and by the return to login.
        /// </summary>
        void clearUserRoom()
        {
            LobbyManager.Instance.Server.Disconnect();
            LobbyManager.Instance.RoomServer.Disconnect();
            LobbyManager.Instance.clearRoomInfo();

            // A fresh `MatchProxy` replaces the old one so no match state carries over to the next
            // session.
            LobbyManager.Instance.RaceMatchProxy = new MatchProxy();
            bWaiteGotoInRoom = false;
        }

        /// <summary>
        /// Lazily encodes the device info JSON as UTF-8 once and caches it in the static `post`, so
        /// every later request reuses the same byte array as its body.
        /// </summary>
        public static byte[] Post
        {
            get
            {
                if (post == null)
                    post = System.Text.Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson);

                return post;
            }
        }

        /// <summary>
        /// The counter allows one attempt per reconnect. `showReconectUI` sets it to 0, so the
        /// first call makes it 1 and sends the request; a retry from `handleLoadAccounts` makes it
        /// 2 and abandons reconnection for the login screen.
        /// </summary>
        void getreconnectSign()
        {
            this.reconnectLimit1++;
            if (this.reconnectLimit1 > 1)
            {
                ShowAlert(getStr(3150));
                gotoLoginDelay();
                return;
            }

            Debug.Log("getreconnectSign reconnectLimit1 :" + reconnectLimit1);


            string URL_login = "http://" + ConfigManager.ConfigFile.Server + "/app/login";
            Hashtable hashtable = new Hashtable();
            hashtable.Add("account", LobbyManager.Instance.username);
            hashtable.Add("channel", ChannelManager.CurrentChannel.ChannelID);
            hashtable.Add("server", ChannelManager.CurrentChannel.GameServerID);
            hashtable.Add("bundle_version", Application.version);
            hashtable.Add("platform", Loader.PlatformManager.PlatformID);
            hashtable.Add("app_version", Loader.ConfigManager.ConfigFile.Version);
            // The sign is an MD5 over the same six fields that the query string below repeats in
            // the same order.
            string sign = MathUtility.stringToMd5(hashtable);
            string tb = "";
            tb = tb + "account=" + LobbyManager.Instance.username;
            tb = tb + "&channel=" + ChannelManager.CurrentChannel.ChannelID;
            tb = tb + "&server=" + ChannelManager.CurrentChannel.GameServerID;
            tb = tb + "&bundle_version=" + Application.version;
            tb = tb + "&platform=" + Loader.PlatformManager.PlatformID;
            tb = tb + "&app_version=" + Loader.ConfigManager.ConfigFile.Version;
            URL_login = "http://" + ConfigManager.ConfigFile.Server + "/app/reconnect?" + tb + "&sign=" + sign;
            Debug.Log ("app reconnect? url ==: " + URL_login);
            // The response is handled asynchronously by `handleLoadAccounts`, with the cached
            // device info as the body.
            HttpUtility.Request(URL_login, new HttpHandler(handleLoadAccounts), null, TimeOut, Post);
        }

        /// <summary>
        /// Each failure path (transport error, non-"0" code, or missing fields) calls
        /// `getreconnectSign` again, which stops at the attempt limit. Only a response with `sign`,
        /// `account` and `timestamp` succeeds.
        /// </summary>
        private void handleLoadAccounts(HttpResult result)
        {
            if (result.ErrorCode != 0)
            {
                Debug.Log("重连校验失败");
                getreconnectSign();
                return;
            }

            string str = result.ResponseString;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(str);

            if (data.Keys.Contains("code") && data["code"].ToString() != "0")
            {
                Debug.Log("重连失败");
                getreconnectSign();
                return;
            }

            if (data.Keys.Contains("sign") && data.Keys.Contains("account") && data.Keys.Contains("timestamp"))
            {
                string account = data.Keys.Contains("account") ? data["account"].ToString() : null;
                string sign = data.Keys.Contains("sign") ? data["sign"].ToString() : null;
                string timestamp = data.Keys.Contains("timestamp") ? data["timestamp"].ToString() : null;

                // A non-empty `Platformtime` is what releases the one-second polling in
                // `reconectLobby`.
                ChannelManager.CurrentChannel.Platformtime = timestamp;
                ChannelManager.CurrentChannel.PlatformTicket = sign;
            }
            else
            {
                Debug.Log("重连校验数据异常");
                getreconnectSign();
            }
        }

        /// <summary>
        /// Polls once a second, first until the HTTP sign has arrived and then until the login
        /// server reports connected. It starts a connection whenever the server is in `Disconnect`.
        /// </summary>
        void reconectLobby()
        {
            if (ChannelManager.CurrentChannel.Platformtime == "")
            {
                Invoke("reconectLobby", 1);
                return;
            }

            if (LobbyManager.Instance.Server.State == LobbyServerState.Disconnect)
            {
                LobbyManager.Instance.ConnectLoginServer(null, null, false);
            }

            // `oldstate` records the state seen on the previous call, so `syncServerTime` is sent
            // only on the call where the state first becomes `Connected`, not on every poll.
            if (oldstate != LobbyManager.Instance.Server.State)
                if (LobbyManager.Instance.Server.State == LobbyServerState.Connected)
                {
                    LobbyManager.Instance.callRemote("syncServerTime", new ArrayList());
                }

            if (LobbyManager.Instance.Server.State != LobbyServerState.Connected)
                Invoke("reconectLobby", 1);
                // Updated on every call, including the last one, so the next reconnect compares
                // against the last seen state.
                oldstate = LobbyManager.Instance.Server.State;
        }

        /// <summary>
        /// Cycles `reconectCount` through 0, 1, 2, 0 every two seconds and keeps rescheduling
        /// itself only while `bReconectFlag` is set; `LoginSuccess` clears the flag and ends the
        /// chain.
        /// </summary>
        void updateReconnectCount()
        {
            if (!bReconectFlag) return;
            reconectCount++;
            if (reconectCount > 2)
            {
                reconectCount = 0;
            }
            Invoke("updateReconnectCount", 2f);
        }
        /// <summary>
        /// Rebuilds the label only when the count has changed, appending `reconectCount + 1` dots,
        /// so a count of 0 gives one dot and 2 gives three.
        /// </summary>
        void updateReconnectText()
        {
            if (reconectUpdateCount != reconectCount)
            {
                string temp = "";
                for (int i = 0; i <= reconectCount; i++)
                {
                    temp += "。";
                }
                reconectText.text = getStr(2927) + temp;
                reconectUpdateCount = reconectCount;
            }
        }
        /// <summary>
        /// Shows the completion text for one second before the panel hides.
        /// </summary>
        void completeReconnect()
        {
            reconectText.text = getStr(3151);
            Invoke("closeReconnectUI", 1);
        }
        void closeReconnectUI()
        {
            reconectUI.SetActive(false);
        }

        /// <summary>
        /// Returns to the login state after dropping all connections and room data through
        /// `clearUserRoom`.
        /// </summary>
        void gotoLoginDelay()
        {
            clearUserRoom();
            LobbyManager.Instance.State = LobbyState.Login;
            setGotoScene(false);
        }

        /// <summary>
        /// Common cleanup after a join reply: the match panel is closed and the join is marked
        /// finished. The channel type then selects the normal or PvE room transition, each skipped
        /// if the client is already in that room type.
        /// </summary>
        void callbackjoinRoomHandler()
        {
            if (matchUI.activeSelf) matchUI.SetActive(false);
            JoinRoomState = false;
            if (LobbyManager.Instance.ChannelType == (int)ChannelType.normalChannelType)
            {
                if ((LobbyManager.Instance.State != LobbyState.InRoom))
                {
                    Debug.Log("lobbyScene callBackJoinRoom  !&&&&&&&&$$$$$$$$#########LobbyManager state " + LobbyManager.Instance.State);
                    callbackjoinRoom();
                }
                else
                    gotoScene = false;
            }
            if (LobbyManager.Instance.ChannelType == (int)ChannelType.pveChannelType)
            {
                if ((LobbyManager.Instance.State != LobbyState.pveRoom))
                {
                    callbackjoinPveRoom();
                }
            }
            // Cleared whatever the channel type, so a stale room id or match flag cannot trigger a
            // second join.
            _roomId = 0;
            seleceRoomId = 0;
            bMatchRoom = false;
        }

        /// <summary>
        /// Calls `closeLoading` once per frame for 50 frames, so an overlay reopened during those
        /// frames is also closed.
        /// </summary>
        public IEnumerator waiteForCloseLoading()
        {
            int i = 0;

            while (i < 50)
            {
                CommonManager.Instance.closeLoading();
                i++;
                yield return new WaitForEndOfFrame();
            }
        }
        void heartBeat()
        {

            LobbyManager.Instance.heartBeat();
        }

        /// <summary>
        /// Both animator helpers fire the `action` trigger only when their animator is assigned.
        /// </summary>
        void AvAnimatorPlay1()
        {
            if (this.animator != null)
                this.animator.SetTrigger("action");
        }

        void AvAnimatorPlay2()
        {
            if (this.animator_back != null)
                this.animator_back.SetTrigger("action");
        }

        /// <summary>
        /// 打开隐藏人物形象
        /// </summary>
        /// <param name="bShow"></param>
        public void openAvatarDjd(bool bShow)
        {
            // `bCloseMainChar` stores the inverse of the requested visibility; the object is
            // toggled only when it exists and its active state differs.
            bCloseMainChar = !bShow;

            if (AvatarDjd && AvatarDjd.activeSelf != bShow)
                AvatarDjd.SetActive(bShow);
        }

        /// <summary>
        /// 国战/休闲背景切换
        /// </summary>
        public void ChangeLobbyBGImg()
        {
            // Country mode uses `countryBgBig`, otherwise `newBackGround`. The sprite is reloaded
            // and resized only when the current sprite name differs, so repeated calls do nothing.
            if (LobbyBG != null)
            {
                string tName;
                if (LobbyManager.Instance.bCountryType) tName = "countryBgBig";
                else tName = "newBackGround";
                if (LobbyBGImg.sprite.name != tName)
                {
                    LobbyBGImg.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", tName, null);
                    LobbyBGImg.SetNativeSize();
                }
            }
        }

        /// <summary>
        /// 检查国战时间开关与状态
        /// </summary>
        void updateCountryTime()
        {
            // A begin hour of 0 or less leaves `countryTimeSwitch` untouched. Equal begin and end
            // hours disable the switch.
            if (LobbyManager.Instance.countryTimeBegin > 0)
            {
                DateTime curTime = LobbyTimeManager.Instance.getServerTime();
                int h = curTime.Hour;
                if (LobbyManager.Instance.countryTimeBegin == LobbyManager.Instance.countryTimeEnd)
                {
                    countryTimeSwitch = false;
                }
                else if (h >= LobbyManager.Instance.countryTimeBegin && h < LobbyManager.Instance.countryTimeEnd)
                {
                    countryTimeSwitch = false;
                }
                else
                {
                    // Outside the window, the switch turns true unless the player is already in
                    // the country lobby; there, a still-false switch triggers a server request for
                    // the country time instead. The switch decides whether leaving a room lands in
                    // `CountryLobby` or `CountryRooM`.
                    if (LobbyManager.Instance.State != LobbyState.CountryLobby)
                        countryTimeSwitch = true;
                    else if (!countryTimeSwitch) //重新获取一次国战时间开关值
                        LobbyManager.Instance.callRemoteRoom("getCountryTime", null);
                }
            }
        }

    }
}
