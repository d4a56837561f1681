/*
 * Handles the lobby side of finding and entering a room, along with the lobby's button sounds,
 * top-bar UI and weapon and accessory bundle loading. Create, join and fast-join each check
 * whether the room server is already connected to the target channel. If it is, the remote call
 * goes out at once; if not, a wait flag is set, the server is disconnected and quickJoinChannel is
 * called with the target channel. CreateRoomHandler and JoinRoomHandler clear those wait flags
 * when they send. createRoomInfo builds room settings from the shared selection fields
 * seleceBaseModeId, seleceChildModeId, defultMapId and mapTouchItemList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Network;
using SSJJ.Sound;
using SSJJ.Util;
using SSJJ.Server;
using LitJson;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Battle;
using SSJJ.Channel;

namespace SSJJ.Lobby
{
    /// <summary>
    /// 组队场景逻辑管理
    /// </summary>
    public partial class LobbyScene : MonoBehaviour
    {
        /// <summary>
        /// For an encrypted room, the first delegate of the password panel forwards the typed
        /// password to passwordCallBack. The second delegate stops any pending password-response
        /// task and closes the panel.
        /// </summary>
        public void onJoinRoom(ClientRoom targetRoom, Action<string> passwordCallBack)
        {
            if (targetRoom.isEncrypt)
            {//有密码
                CommonManager.Instance.popPasswordPanel(delegate(string password)
                    {
                        passwordCallBack(password);
                    }, delegate(string password)
                    {
                        if (waitPasswordResponsTask != null)
                        {
                            CommonManager.Instance.closePasswordPanel();
                            waitPasswordResponsTask.Stop();
                        }
                        CommonManager.Instance.closePasswordPanel();
                    });
            }
            else
            {
                // An open room skips the panel and reports an empty password straight away.
                passwordCallBack("");
            }
        }

        public void playBtnSound(BtnSounds btnIndex)
        {
            BattleConfig.Load();
            // Throttles clicks, and SoundTime only moves when a sound plays. For example, clicks
            // at 0 ms, 500 ms and 800 ms play, drop and play.
            if ((DateTime.Now - SoundTime).TotalMilliseconds > 700)
            {
                SoundTime = DateTime.Now;
            }
            else return;
            // The argument is overwritten here, so every call plays through the Model audio source
            // whatever index the caller passed.
            btnIndex = BtnSounds.Model;
            // The click clip is loaded from the lobby sound bundle only on first use and then
            // stays cached on the audio source.
            if (SSJJ.Sound.SoundManager.getlobbyBtnAudio(btnIndex).clip == null)
            {
                AssetBundle bundle = AssetManager.GetBundle("Sound/sound_lobby");
                AudioClip ac = bundle.LoadAsset<AudioClip>("click");
                SSJJ.Sound.SoundManager.getlobbyBtnAudio(btnIndex).clip = ac;
            }
            // Volume is reapplied on every play from BattleConfig, which is reloaded at the top of
            // each call, so setting changes take effect on the next click.
            SSJJ.Sound.SoundManager.getlobbyBtnAudio(btnIndex).volume = BattleConfig.MusicOn;
            SSJJ.Sound.SoundManager.getlobbyBtnAudio(btnIndex).Play();
        }
        /// <summary>
        /// Unlike playBtnSound, there is no throttle and no volume change here. Only the Mastery
        /// slot lazily loads its clip; any other index plays whatever clip its source already
        /// holds.
        /// </summary>
        public void playMasterySound(BtnSounds btnIndex)
        {

            if (btnIndex == BtnSounds.Mastery)
            {
                if (SSJJ.Sound.SoundManager.getlobbyBtnAudio(btnIndex).clip == null)
                {
                    AssetBundle bundle = AssetManager.GetBundle("Sound/sound_lobby");
                    AudioClip ac = bundle.LoadAsset<AudioClip>("Mastery");
                    SSJJ.Sound.SoundManager.getlobbyBtnAudio(btnIndex).clip = ac;
                }
            }
            SSJJ.Sound.SoundManager.getlobbyBtnAudio(btnIndex).Play();
        }
        /// <summary>
        /// Builds the lobby background and top bar from the scene bundle and caches their image and
        /// text references. It then wires the recharge button, applies a soft mask to the GP icon
        /// and assigns cameras, and ends by drawing currency and the background image.
        /// </summary>
        private void initTopAndBgUI()
        {
            LobbyBG = Instantiate(bundle.LoadAsset("lobbyBG")) as GameObject;
            LobbyTop = Instantiate(bundle.LoadAsset("lobbyTopUI")) as GameObject;
			crystal = LobbyTop.transform.Find("TopUIPanel/Topright/crystal").gameObject;
            LobbyBGImg = LobbyBG.transform.GetChild(0).GetComponent<Image>();
            Transform topRight = LobbyTop.transform.Find("TopUIPanel/Topright").transform; //root
            GoldBGImage = topRight.Find("GoldBG").GetComponent<Image>();
            GoldText = topRight.Find("GoldText").GetComponent<Text>();
            GPBGImage = topRight.Find("GPBG").GetComponent<Image>();
            GPText = topRight.Find("GPText").GetComponent<Text>();

            crystalBG = topRight.Find("crystalBG").GetComponent<Image>();
            crystalText = topRight.Find("crystalText").GetComponent<Text>();
            // The crystal background is placed at a fixed anchored position rather than keeping
            // its prefab layout.
            crystalBG.rectTransform.anchoredPosition3D = new Vector3(-665, 18.1f, 0);
            moneyBG = topRight.Find("moneyBG").GetComponent<Image>();
            RealmoneyText = topRight.Find("moneyText").GetComponent<Text>();
            rechargeButton = ObjectUtility.FindObjectInChild(LobbyTop.transform, "MoneyIcon").GetComponent<Button>();
            rechargeButton.onClick.AddListener(openRechargeUIPanel);
            // Crystal display starts hidden; crystal must already be assigned above for this to
            // take effect.
            changeCrytal(false);

            TopUI = ObjectUtility.FindComponent<Animator>("TopUIPanel");
            var gpMask = TopUI.transform.Find("Topright/GP/Image");
            // The soft mask clips the GP image by its own rect, scales against the parent rect,
            // and takes its alpha from the parent image's sprite texture.
            UnityEngine.UI.Extensions.SoftMaskScript sms = gpMask.gameObject.AddComponent<UnityEngine.UI.Extensions.SoftMaskScript>();
            sms.MaskArea = gpMask.GetComponent<RectTransform>();
            sms.maskScalingRect = gpMask.transform.parent.GetComponent<RectTransform>();
            sms.AlphaMask = gpMask.transform.parent.GetComponent<Image>().sprite.texture;

            // The background canvas renders through CharCamera and the top bar through MainCamera,
            // which sets their layering.
            LobbyBG.GetComponent<Canvas>().worldCamera = CharCamera;
            LobbyTop.GetComponent<Canvas>().worldCamera = MainCamera;
            moneyPlusIconButton = ObjectUtility.FindComponent<Button>("MoneyPlusIcon");
            // The plus icon appears only when the online config entry "pay"/"lobby" is true.
            moneyPlusIconButton.transform.gameObject.SetActive(OnlineConfigManager.GetBool("pay", "lobby"));
            rechargeButton = ObjectUtility.FindComponent<Button>("MoneyIcon");
			if(rechargeButton!=null) rechargeButton.onClick.AddListener(openRechargeUIPanel);
            // In the Idle lobby state the top bar starts inactive.
            if (SSJJ.Manager.LobbyManager.Instance.State == SSJJ.Manager.LobbyState.Idle)
            {
                LobbyTop.SetActive(false);
            }
            drawGolgNum();
            ChangeLobbyBGImg();
        }
        /// <summary>
        /// Does nothing while crystal is null, for example before initTopAndBgUI has run. Once
        /// crystal is set, crystalBG and crystalText are expected to be set too.
        /// </summary>
        public void changeCrytal(bool state)
        {
            if (crystal != null)
            {
                crystal.SetActive(state);
                crystalBG.enabled = state;
                crystalText.enabled = state;
            }

        }
        /// <summary>
        /// The first request for a wName records it in LobbySeneWeaponBundleList so OnDestroy can
        /// unload it later. Both branches load the same weapon bundle path.
        /// </summary>
        public IEnumerator loadWeaponBundle(string weaponName, string wName,System.Action afterAct = null)
        {
            if (LobbySeneWeaponBundleList.ContainsKey(wName))
            {
                yield return StartCoroutine(AssetManager.LoadBundle("Weapons/weapon_" + weaponName, ThreadPriority.Normal));
            }
            else
            {
                LobbySeneWeaponBundleList.Add(wName, wName);
                yield return StartCoroutine(AssetManager.LoadBundle("Weapons/weapon_" + weaponName, ThreadPriority.Normal));
            }
            // If the prefab is not found in Resources, it is taken from the weapon bundle that was
            // just loaded. afterAct runs only after that step.
            var weapon = Resources.Load("Weapons/Prefab/" + wName) as GameObject;
            if (weapon == null)
            {
                var bundle = AssetManager.GetWeaponBundle("weapon_" + weaponName);
                bundle.GetWeaponFromBundle();
            }
            if (afterAct != null)
                afterAct();
        }

        public IEnumerator loadBackAccessoryBundle(string accessoryName, System.Action<string> afterAct = null)
        {
            // When a bundle exists for the requested accessory, the previously tracked
            // back-accessory bundle is unloaded first, so only one is held at a time.
            if (AssetManager.IsBundleExist("Accessorie/trailing/accessorie_" + accessoryName))
            {
                if(AssetManager.GetBundle(AssetManager.BackAccessoryBundleName)!=null)
                AssetManager.UnloadBundle(AssetManager.BackAccessoryBundleName, true);
            }

            // The tracked name is updated before loading, so BackAccessoryBundleName always names
            // the most recent request, and that name is passed to afterAct.
            AssetManager.BackAccessoryBundleName = "Accessorie/trailing/accessorie_" + accessoryName;
            if (AssetManager.IsBundleExist(AssetManager.BackAccessoryBundleName))
            {
                yield return StartCoroutine(AssetManager.LoadBundle(AssetManager.BackAccessoryBundleName, ThreadPriority.Normal));
            }
            else
            {
                yield return StartCoroutine(AssetManager.LoadBundle(AssetManager.BackAccessoryBundleName, ThreadPriority.Normal));
            }
            if (afterAct != null)
                afterAct(AssetManager.BackAccessoryBundleName);
        }
        /// <summary>
        /// Polls every 0.1 s through Invoke until progressTexture reports loaded. It then either
        /// starts loading the weapon bundle, reporting into progress2, or reuses progressTexture as
        /// progress2 when the bundle is already present.
        /// </summary>
        private void CheckLoadTexture()
        {
            if (progressTexture.isLoaded)
            {
                Debug.Log("bundlename in CheckLoadTexture " + bundlename);
                if (AssetManager.GetWeaponBundle(bundlename) == null)
                {
                    Debug.Log("bundlename in exits " + progressTexture.value);

                    // The bundle path is registered through InsertLoadBundle before its load
                    // coroutine starts.
                    InsertLoadBundle("Weapons/weapon_" + bundlename);
                    StartCoroutine(AssetManager.LoadBundle("Weapons/weapon_" + bundlename, ThreadPriority.Normal, progress2));
                }
                else
                    progress2 = progressTexture;
            }
            else
            {
                Invoke("CheckLoadTexture", 0.1f);
            }
        }

        /// <summary>
        /// Unsubscribes from EventManager and unloads, with their objects, the bundles recorded in
        /// LobbySeneWeaponBundleList by loadWeaponBundle; each key is used as the bundle name.
        /// </summary>
        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
            if (LobbySeneWeaponBundleList.Count > 0)
            {
                foreach (DictionaryEntry de in LobbySeneWeaponBundleList)
                {
                    Debug.Log("OnDestroy UnloadBundle " + de.Key);
                    AssetManager.UnloadBundle(de.Key as string, true);
                }
            }
        }
        public void showSetingView()
        {
            // Ignored until the lobby reports ready.
            if (!lobbyIsReady) return;
            LobbySettingCanvas.SetActive(true);
            SSJJ.Manager.CommonManager.Instance.popWindow(LobbySettingCanvas.transform);
        }
        public void showInviteView()
        {
            if (!lobbyIsReady) return;
            BeInvitedUI.SetActive(true);
            showPopUpUI(BeInvitedUI.transform.GetChild(0).transform);
            // Starts the countdown loop that closes the invite popup.
            autoCloseBeInviteUI();
        }

        /// <summary>
        /// Reschedules itself every 0.5 s. After 3000 ms since nLastBeinviteTime it closes the
        /// popup and resets _InviteRoomId to 0.
        /// </summary>
        void autoCloseBeInviteUI()
        {
            long nowms = TickToMilliSec(DateTime.Now.Ticks);
            if (nowms - nLastBeinviteTime > 3000)
            {
                if (BeInvitedUI.activeSelf)
                {
                    closePopUpUI(true);
                    BeInvitedUI.SetActive(false);
                    LobbyManager.Instance._InviteRoomId = 0;

                }
            }
            else
            {
                // The countdown uses integer division. At 1200 ms elapsed it shows 3 - 1 = 2, and
                // at 2999 ms it shows 1. InviteType values other than 1 and 2 leave the text
                // unchanged.
                if (InviteType == 2)
                    InviteText.text = string.Format("{0} ({1})", InviteCharName + getStr(2070), 3 - (nowms - nLastBeinviteTime) / 1000);
                else if (InviteType == 1)
                    InviteText.text = string.Format(getStr(3468), InviteCharName, modelNameText, 3 - (nowms - nLastBeinviteTime) / 1000);
                Invoke("autoCloseBeInviteUI", 0.5f);
            }
        }
        public void onCreateButtonClick(bool privateRoom = false, bool createByMatch = false)
        {
            // These flags must be stored before the reconnect so createRoomSettingHandler and
            // createRoomInfo can read them later.
            isCreateByMatch = createByMatch;
            bprivateCreateRoom = privateRoom;
            playBtnSound(BtnSounds.MainClick);
            if (LobbyManager.Instance.RoomServer.State == LobbyServerState.Connected)
            {
                // Any existing room server connection is dropped, and the create path always
                // rejoins through quickJoinChannel with channel id 0.
                LobbyManager.Instance.RoomServer.Disconnect();
            }
            bWaiteCreateRoom = true;
            quickJoinChannel(LobbyManager.Instance.LobbyChannelList, LobbyManager.Instance.ChannelType, 0);
        }
        public void Onfastjoin(int channelId)
        {
            // Sends fastJoinRoom with race type 1001 and the chosen PVE level only when already
            // connected to the requested channel. Otherwise it sets bPveMatchRoom, disconnects and
            // quick-joins that channel.
            if (LobbyManager.Instance.currChannel != null && channelId == LobbyManager.Instance.currChannel.id && LobbyManager.Instance.RoomServer.State == LobbyServerState.Connected)
            {
                fastJoinHandler(1001, 0, 0, PveSelectHardLv);
            }
            else
            {

                bPveMatchRoom = true;
                LobbyManager.Instance.RoomServer.Disconnect();
                quickJoinChannel(LobbyManager.Instance.LobbyChannelList, LobbyManager.Instance.ChannelType, channelId);
            }
        }
        public void fastJoinHandler(int raceType, int subRaceType, int mapId, int pveLevel)
        {
            // The server reads these parameters by position in this order: raceType, subRaceType,
            // mapId, pveLevel.
            ArrayList paralist = new ArrayList();
            paralist.Add(raceType);
            paralist.Add(subRaceType);
            paralist.Add(mapId);
            paralist.Add(pveLevel);
            LobbyManager.Instance.callRemoteRoom("fastJoinRoom", paralist);
        }
        public void onJoinButtonClick(string password = "")
        {
            playBtnSound(BtnSounds.MainClick);
            // seleceRoomId 0 means no room is selected.
            if (seleceRoomId == 0) return;
            // The channel id sits in the bits above bit 38 of the room id. For example,
            // 824633720849 = 3 * 2^38 + 17 gives channel 3, because the cast truncates the double
            // quotient.
            Int32 targetChanneId = (int)(seleceRoomId / Math.Pow(2, 38));
            if (LobbyManager.Instance.currChannel != null && targetChanneId == LobbyManager.Instance.currChannel.id && LobbyManager.Instance.RoomServer.State == LobbyServerState.Connected)
            {
                JoinRoomHandler(password);
            }
            else
            {
                // The pending join and its password are kept so JoinRoomHandler can send them
                // after reconnecting; it then clears both.
                bWaiteJoinRoom = true;
                bWaiteJoinRoomPassword = password;
                LobbyManager.Instance.RoomServer.Disconnect();
                quickJoinChannel(LobbyManager.Instance.LobbyChannelList, LobbyManager.Instance.ChannelType, targetChanneId);
            }

        }

        public SSJJ.Model.RoomInfo createRoomInfo()
        {
            RoomInfo roomInfo = new RoomInfo();
            roomInfo.roomName = "普通房间";
            // Returns null when no base mode is selected, and callers must handle that case.
            if (seleceBaseModeId == 0) return null;
            GameModeRuleVO GameMode = LobbyManager.Instance.gameModelProxy[seleceBaseModeId] as GameModeRuleVO;
            // Virtual modes and child mode 34 send the child id as raceType with no subtype. Other
            // modes send base and child as race and subtype.
            if (GameMode.Virtual || seleceChildModeId == 34)
            {
                roomInfo.raceType = seleceChildModeId;
                roomInfo.subRaceType = 0;
            }
            else
            {
                roomInfo.raceType = seleceBaseModeId;
                roomInfo.subRaceType = seleceChildModeId;
            }
            // The default map is resolved only once, from key "1" of the selected mode's mapList,
            // and it sticks for later calls.
            if (defultMapId == 0)
            {
                int Modelid;
                if (seleceChildModeId > 0) Modelid = seleceChildModeId;
                else Modelid = seleceBaseModeId;
                Hashtable mapList = LobbyManager.Instance.mapSortProxy[Modelid] as Hashtable;
                Hashtable maps = mapList["mapList"] as Hashtable;
                defultMapId = Convert.ToInt32(maps["1"]);
            }
            // A touched map item overrides the default map.
            if (mapTouchItemList.Count>0)
                selectMapId = Convert.ToInt32(mapTouchItemList[0]);
            else
                selectMapId = defultMapId;
            roomInfo.sceneId = selectMapId;
            // The player limit starts from the map's defaultPlayerNum and will throw if getMapById
            // finds nothing usable.
            roomInfo.gameLimitNumber = LobbyManager.Instance.getMapById(selectMapId).defaultPlayerNum;

            // Race type 2003 halves the limit and copies it to limitNumber. For example, a map
            // default of 10 gives 5 for both.
            if (roomInfo.raceType == 2003)
            {
                roomInfo.roomName = Loader.LanguageManager.GetString(390) + "-" + roomInfo.getBotLevelName(0);
                roomInfo.gameLimitNumber = roomInfo.gameLimitNumber / 2;
                roomInfo.limitNumber = roomInfo.gameLimitNumber;
            }
            if (seleceBaseModeId == 1004) roomInfo.roomName = "自动开火";
            roomInfo.reLiveTime = 3;
            roomInfo.observerFlag = false;
            roomInfo.quickStartFlag = true;

            var rulesList = LobbyManager.Instance.getRulesList(seleceChildModeId > 0 ? seleceChildModeId : seleceBaseModeId);
            // Only the first entry the rules dictionary enumerates is used. An empty list leaves
            // ruleType and ruleValue unset, and a value outside the Int16 range makes Convert
            // throw.
            foreach (DictionaryEntry de in rulesList)
            {
                roomInfo.ruleType = Convert.ToInt16(de.Key);
                roomInfo.ruleValue = Convert.ToInt16(de.Value);
                break;
            }

            roomInfo.password = "";
            roomInfo.observerFlag = false;
            // Private rooms get a name prefix and turn off quick start.
            if (bprivateCreateRoom == true)
            {
                roomInfo.roomName = "私人" + roomInfo.roomName;
                roomInfo.quickStartFlag = false;
            }
            return roomInfo;

        }

        /// <summary>
        /// Forces ChannelType 1 and resolves the task mode's parent. A virtual parent makes the
        /// task mode itself the race type; otherwise the parent is the race and the task mode its
        /// subtype. The selection fields are updated to match before matchGlobalRoom is called.
        /// </summary>
        public void taskGotoRoom(int TaskModelType)
        {
            LobbyManager.Instance.ChannelType = 1;
            GameModeRuleVO GameMode = LobbyManager.Instance.gameModelProxy[TaskModelType] as GameModeRuleVO;
            GameModeRuleVO mainGameMode = LobbyManager.Instance.gameModelProxy[GameMode.parentId] as GameModeRuleVO;
            int mainRaceType = 0;
            int subRaceType = 0;
            if (mainGameMode.Virtual)
            {
                mainRaceType = TaskModelType;
                subRaceType = 0;
                seleceChildModeId = mainRaceType;
                seleceBaseModeId = GameMode.parentId;
            }
            else
            {
                mainRaceType = GameMode.parentId;
                subRaceType = TaskModelType;
                seleceBaseModeId = mainRaceType;
                seleceChildModeId = subRaceType;
            }
            matchGlobalRoom(mainRaceType, subRaceType, 0, 0);
        }

        public void createRoomSettingHandler()
        {
            // For a manual create, the room info is built and the state switches to the country or
            // normal room-setting screen. The result of createRoomInfo is stored as it is, even
            // when it is null.
            if (!isCreateByMatch)
            {
                RoomSettingUI.isCreateRoom = true;
                LobbyManager.Instance.RoomInfo = createRoomInfo();
                if (LobbyManager.Instance.bCountryType)
                    LobbyManager.Instance.State = LobbyState.CountryRoomSetting;
                else
                    LobbyManager.Instance.State = LobbyState.RoomSetting;
                setGotoScene(false);
            }
            else
            {
                var roominfo = createRoomInfo();
                if (roominfo == null)
                {
                    // Matched creates stop and raise choseBattleModelPlease when no mode has been
                    // chosen.
                    EventManager.Instance.RaiseEvent("choseBattleModelPlease", null, null, true);
                    return;
                }
                CreateRoomHandler(roominfo);
                Debug.Log(roominfo.limitNumber);
                Debug.Log(roominfo.gameLimitNumber);
            }
        }
        public void CreateRoomHandler(RoomInfo roomInfo)
        {
            // raceType 0 means no mode was chosen, so nothing is sent.
            if (roomInfo.raceType == 0)
            {
                EventManager.Instance.RaiseEvent("choseBattleModelPlease", null, null, true);
                return;
            }
            // limitNumber is always overwritten with gameLimitNumber before sending.
            roomInfo.limitNumber = roomInfo.gameLimitNumber;
            ArrayList paralist = new ArrayList();
            paralist.Add(roomInfo);
            // The wait flag is cleared before the remote call and the private flag after it, so
            // the next create starts from a clean state; a 2 s loading overlay covers the round
            // trip.
            bWaiteCreateRoom = false;
            LobbyManager.Instance.callRemoteRoom("createRoom", paralist);
            bprivateCreateRoom = false;
            SSJJ.Manager.CommonManager.Instance.openLoading(2f);
        }
        public void JoinRoomHandler(string password)
        {
            // Sends the selected room id and password in that order, then clears the pending-join
            // state.
            ArrayList paralist = new ArrayList();
            paralist.Add(seleceRoomId);
            paralist.Add(password);
            bWaiteJoinRoom = false;
            bWaiteJoinRoomPassword = "";
            LobbyManager.Instance.callRemoteRoom("joinRoom", paralist);
            SSJJ.Manager.CommonManager.Instance.openLoading(2f);
        }
        void sendLogin()
        {
            Debug.Log("sendLogin!@!#@!#@!#@!#@!#@!#!3");
            // The login parameters are positional, so their order must match what the login call
            // expects. PlatformTicket is sent twice, and the config version string goes last.
            ArrayList paralist = new ArrayList();
            paralist.Add(LobbyManager.Instance.username);
            paralist.Add(1);
            paralist.Add(ChannelManager.CurrentChannel.Platformtime);
            paralist.Add(ChannelManager.CurrentChannel.PlatformTicket);

            paralist.Add(1);

            paralist.Add("127.0.0.1");

            paralist.Add(ChannelManager.CurrentChannel.PlatformTicket);
            paralist.Add(ChannelManager.CurrentChannel.ChannelID);
            paralist.Add(ChannelManager.CurrentChannel.GameServerID);
            paralist.Add(ConfigManager.ConfigFile.Version.ToString());
            LobbyManager.Instance.callRemote("login", paralist);
        }
    }
}
