/*
 * Drives the lobby scene every frame once start-up has finished. It first runs housekeeping: a
 * one-shot recharge request, helper and manager ticks, a cooldown timer, pending alerts, and the
 * reconnect overlay. It stops early while a pop-up is open. Otherwise it keeps the avatar and
 * light visibility in line with their close flags. When gotoScene is false, it reads
 * LobbyManager.Instance.State and builds or finds that state's UI, adds a controller component
 * resolved by type name, and points the controller's Scene back here. It then sets gotoScene so
 * the UI is not rebuilt on the next frame. UIObject holds the foreground UI and UIObject2 a
 * background or secondary panel. gotoScenePara passes optional values to the next UI and is
 * cleared once used.
 */
using UnityEngine;
using UnityEngine.UI;
using Loader;
using System;
using SSJJ.Manager;
using SSJJ.UI;
using Pathfinding;
using SSJJ.Data;
using SSJJ.Login;
using DG.Tweening;
using SSJJ.Account;
using SSJJ.Event;
using SSJJ.Util;
using SSJJ.Scene;
using SSJJ.AR;

namespace SSJJ.Lobby
{
    /// <summary>
    /// 大厅Scene
    /// </summary>
    public partial class LobbyScene : MonoBehaviour
    {
        /// <summary>
        /// 控制进入的流程
        /// </summary>
        public void Update()
        {
            // Until StartOK is set, nothing below runs: no manager updates, no alerts and no UI
            // building.
            if (!StartOK) return;
            if(ifOpenRechargeBool)
            {
                // The request flag is cleared before showRecharge is called, so each request opens
                // the recharge flow once instead of every frame.
                ifOpenRechargeBool = false;
                UnityEngine.Debug.Log("away==002=进入充值流程。====");
                LobbyManager.Instance.Scene.showRecharge();
            }
            // These ticks run every frame, even while a pop-up is open, because the pop-up check
            // comes later.
            UpdateTick();
            weaponShowSpinAuto();
            SSJJ.Manager.BattleGameManager.Instance.Update();

            // fireTime grows by the frame time until it reaches coolTime. For example, with
            // coolTime 0.5 at 60 frames per second it takes about 30 frames.
            if (fireTime < coolTime)
            {
                fireTime += Time.deltaTime;
            }

            // Any overshoot is clamped back to coolTime, and if_first is cleared once the cooldown
            // has run past its limit.
            if (fireTime > coolTime)
            {
                if_first = false;
                fireTime = coolTime;
            }

            // AlertActive stays set until the AlertBg child is found. The alert is therefore
            // retried, and its text rewritten from AlertString, on each frame until the pop-up
            // animation can start.
            if (AlertActive)
            {
                AlertUI.SetActive(true);
                AlertText.text = AlertString;
                GameObject ob = ObjectUtility.FindObjectInChild(AlertUI.transform, "AlertBg");
                if (ob)
                {
                    showPopUpUI(ob.transform);
                    AlertActive = false;
                }
            }

            // 断线重连
            if (bReconectFlag)
            {
                // The reconnect UI opens only when neither it nor an alert is visible, so a
                // showing alert holds it back. The web view is closed before the overlay appears.
                if (!reconectUI.activeSelf && !AlertUI.activeSelf)
                {
                    WebViewManager.Instance.Close();
                    showReconectUI();
                }
            }

            // Once the reconnect flag clears, a reconnect UI that is still visible is closed
            // through completeReconnect.
            if (!bReconectFlag)
            {
                if (reconectUI.activeSelf)
                    completeReconnect();
            }

            // While a reconnect is pending, its status text is refreshed on every frame.
            if (bReconectFlag)
                updateReconnectText();

            LobbyManager.Instance.Update();
            // A waiting room join runs only when no room is being left. While leaveRoomFlag is
            // set, the request stays pending for later frames. Clearing bWaiteGotoInRoom after the
            // callback makes it fire only once.
            if (!leaveRoomFlag)
            {
                if(bWaiteGotoInRoom == true)
                {
                     callbackjoinRoomHandler();
                    bWaiteGotoInRoom = false;
                }
            }

            // While the pop-up is open, visibility syncing and UI building are skipped. A state
            // change therefore takes effect on the first frame after the pop-up closes.
            if (PopUpUI.gameObject.activeSelf)
            {
                return;
            }

            // SetActive is called only when the avatar's state differs from the wanted one (shown
            // unless bCloseMainChar), so it is not toggled every frame.
            if (AvatarDjd != null && AvatarDjd.activeSelf != (!bCloseMainChar))
            {
                AvatarDjd.SetActive(!bCloseMainChar);
            }

            // The body light follows bCloseLight in the same way: it is shown when the flag is
            // false.
            if (bodyLight.activeSelf != (!bCloseLight))
            {
                bodyLight.SetActive(!bCloseLight);
            }

            updateCountryTime();
            // gotoScene false means the UI for the current LobbyManager state has not been built
            // yet. Each branch below builds it and sets gotoScene.
            if (!gotoScene)
            {
                // The base layout is restored first; branches that need it hidden turn LobbyBG or
                // LobbyTop off again.
                if (LobbyBG != null)
                    LobbyBG.SetActive(true);
                if (LobbyTop != null)
                    LobbyTop.SetActive(true);
                mainBlur.enabled = false;
                // The hall background in UIObject2 is kept only for the listed states, which reuse
                // it. In every other state it is destroyed. Destroy takes effect at the end of the
                // frame, so branches that need a fresh one simply overwrite the field.
                if (UIObject2 != null && LobbyManager.Instance.State != LobbyState.Friend && LobbyManager.Instance.State != LobbyState.Rank && LobbyManager.Instance.State != LobbyState.CountryRank && 
                    LobbyManager.Instance.State != LobbyState.RoomSelecting &&  LobbyManager.Instance.State != LobbyState.CountryRooM &&
                    LobbyManager.Instance.State != LobbyState.RaceGame &&
                    LobbyManager.Instance.State != LobbyState.CountryLobby)
                    Destroy(UIObject2);
                // Idle builds the main hall: a new LobbyHallBg rendered by CharCamera, plus the
                // LobbyUI found in the scene.
                if (LobbyManager.Instance.State == LobbyState.Idle)
                {
                    UnityEngine.Debug.Log("Start load lobbyUI script");
                    if (UIObject != null)
                        Destroy(UIObject);
                    LobbyTop.SetActive(false);

                    // UIObject2 was destroyed above because Idle is not in the keep list, so a new
                    // background is always created here.
                    UIObject2 = Instantiate(bundle.LoadAsset("LobbyHallBg")) as GameObject;
                    UIObject2.GetComponent<Canvas>().worldCamera = CharCamera;

                    // If LobbyUI is not loaded yet, GotoUISync(Idle) is asked to bring it in.
                    // Setting gotoScene and returning ends this frame without the closing
                    // isLoading reset and background refresh.
                    UIObject = GameObject.Find("LobbyUI");
                    if (UIObject == null)
                    {
                        GotoUISync(LobbyState.Idle);
                        gotoScene = true;
                        return;
                    }

                    UIObject.GetComponent<UnityEngine.Canvas>().worldCamera = MainCamera;
                    UIObject.GetComponent<UnityEngine.Canvas>().enabled = true;

                    // The controller type is looked up by assembly and full name through
                    // AssemblyManager, then added to the found UI object.
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.LobbySceneUI");
                    UI = UIObject.AddComponent(type) as LobbySceneUI;
                    UI.Scene = this;

                    gotoScene = true;

                    // gotoScenePara[0] picks a follow-up. With 1, the talk UI opens with elements
                    // 1 and 2. With 10, the activity panel opens through onActivityButtonClick(1)
                    // after isLoading is cleared and isSwitchUI is set. Any other code leaves the
                    // array untouched.
                    if (gotoScenePara != null)
                    {
                        if (gotoScenePara[0] == 1)//直接进入活动界面
                        {
                            UI.openTalkUI(gotoScenePara[1], gotoScenePara[2]);
                            gotoScenePara = null;
                        }
                        else if (gotoScenePara[0] == 10)//过关打完boss后直接进入活动界面
                        {
                            isLoading = false;
                            isSwitchUI = true;
                            UI.onActivityButtonClick(1);
                            gotoScenePara = null;
                        }
                    }

                    // With no avatar yet, changAvatar builds it in a coroutine and the body is
                    // shown. With an avatar, the body is shown and AnimName is set to an empty
                    // string.
                    if (AvatarDjd == null)
                    {
                        StartCoroutine(changAvatar());
                        if (body) body.SetActive(true);
                    }
                    else
                    {
                        body.SetActive(true);
                        AnimName = "";
                    }
                }
                else if (LobbyManager.Instance.State == LobbyState.weaponBag
                    || LobbyManager.Instance.State == LobbyState.rolesBag
                    || LobbyManager.Instance.State == LobbyState.stuffBag)
                {
                    // Bag screens build nothing and leave gotoScene false. This branch therefore
                    // runs again on every frame while in these states, each time clearing
                    // isLoading and refreshing the background.
                    isLoading = false;
                    ChangeLobbyBGImg();
                    return;
                }
                else if (LobbyManager.Instance.State == LobbyState.Gameing)
                {
                    // Gameing leaves the lobby by loading the Map scene in a coroutine and hides
                    // the character body.
                    StartCoroutine(SceneManager.GotoScene("Map", this));
                    gotoScene = true;
                    body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.ChannelSelecting)
                {
                    // ChannelSelecting instantiates ChannelUI from the lobby bundle. Its
                    // controller is added by its compile-time type rather than looked up by name.
                    Destroy(UIObject);
                    UIObject = Instantiate(bundle.LoadAsset("ChannelUI")) as GameObject;
                    channelUI = UIObject.AddComponent<ChannelUI>();
                    channelUI.Scene = this;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.pveRoom)
                {
                    // pveRoom works like Idle. It uses the PVERoomUI already in the scene, or asks
                    // GotoUISync to load it and returns early.
                    openBG(false);
                    PlayTopUIOpenAni();
                    Destroy(UIObject);
                    UIObject = GameObject.Find("PVERoomUI");
                    if (UIObject == null)
                    {
                        GotoUISync(LobbyState.pveRoom);
                        gotoScene = true;
                        return;
                    }

                    // The room view and the boss view are separate canvases. Each one needs the
                    // main camera and must be enabled.
                    Canvas c = UIObject.transform.Find("PVERoom").GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    Canvas cc = UIObject.transform.Find("BossObj").GetComponent<Canvas>();
                    cc.worldCamera = MainCamera;
                    cc.enabled = true;

                    System.Type type2 = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.PveRoomUI");
                    PveroomUI = UIObject.AddComponent(type2) as PveRoomUI;

                    PveroomUI.Scene = this;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.RoomSelecting)
                {
                    // If the room list is already the current UI, it is not rebuilt; only
                    // gotoScene, isLoading and the background are updated. The object may be the
                    // scene's RoomUI or an instantiated copy, which Unity names RoomUI(Clone).
                    if(UIObject!=null && (UIObject.name.Equals("RoomUI")|| UIObject.name.Equals("RoomUI(Clone)")))
                    {
                        gotoScene = true;
                        isLoading = false;
                        ChangeLobbyBGImg();
                        return;
                    }
                    openBG(false);
                    if (UIObject != null)
                        Destroy(UIObject);
                    if (UIObject2 != null)
                        Destroy(UIObject2);

                    // The scene's RoomUI is preferred. If it is missing, the prefab is
                    // instantiated from the scene_lobby_hall bundle, which produces the (Clone)
                    // name checked above.
                    UIObject = GameObject.Find("RoomUI");

                    if (UIObject == null)
                    {
                        UIObject = Instantiate(AssetManager.GetGameObject("Scenes/scene_lobby_hall", "RoomUI"));
                    }
                    Canvas c = UIObject.GetComponent<Canvas>();
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.RoomUI");
                    roomUI = UIObject.AddComponent(type) as RoomUI;
                    roomUI.Scene = this;
                    c.worldCamera = MainCamera;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.CountryRooM)
                {
                    // CountryRooM expects CountryRoomUI to already exist in the scene; there is no
                    // load or instantiate fallback here.
                    openBG(false);
                    Destroy(UIObject);
                    UIObject = GameObject.Find("CountryRoomUI");

                    Canvas c = UIObject.GetComponent<Canvas>();
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.CountryRoomUI");
                    CountryRoomUI countryRoomUI = UIObject.AddComponent(type) as CountryRoomUI;
                    countryRoomUI.Scene = this;
                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.RoomSetting)
                {
                    // Both RoomSetting paths instantiate RoomSettingUI from scene_lobby_room into
                    // UIObject2. Only the non-creating path calls Start directly, right after
                    // Scene is set, so that setup runs before Unity's own first-frame calls.
                    if (!RoomSettingUI.isCreateRoom)
                    {
                        if (UIObject != null)
                            Destroy(UIObject);
                        if (UIObject2 != null)
                            Destroy(UIObject2);
                        AssetBundle bund = AssetManager.GetBundle("Scenes/scene_lobby_room");

                        UIObject2 = Instantiate(AssetManager.GetGameObject("Scenes/scene_lobby_room", "RoomSettingUI"));

                        System.Type type2 = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.RoomSettingUI");
                        roomSettingUI = UIObject2.AddComponent(type2) as RoomSettingUI;


                        roomSettingUI.Scene = this;
                        roomSettingUI.Start();

                        gotoScene = true;
                        if (body != null)
                            body.SetActive(false);
                    }
                    else
                    {
                        // On the creating path, only UIObject is destroyed here. UIObject2 was
                        // already destroyed above, because RoomSetting is not in the keep list.
                        if (UIObject != null)
                            Destroy(UIObject);

                        AssetBundle bund = AssetManager.GetBundle("Scenes/scene_lobby_room");

                        UIObject2 = Instantiate(AssetManager.GetGameObject("Scenes/scene_lobby_room", "RoomSettingUI"));

                        System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.RoomSettingUI");
                        roomSettingUI = UIObject2.AddComponent(type) as RoomSettingUI;
                        roomSettingUI.Scene = this;
                        gotoScene = true;

                        if (body != null)
                            body.SetActive(false);
                    }
                }
                else if (LobbyManager.Instance.State == LobbyState.CountryRoomSetting)
                {
                    // CountryRoomSetting loads its panel from the scene_lobby_country bundle into
                    // UIObject2, replacing any existing one.
                    Destroy(UIObject);

                    if (UIObject2 != null)
                        Destroy(UIObject2);
                    AssetBundle bund = AssetManager.GetBundle("Scenes/scene_lobby_country");

                    UIObject2 = Instantiate(bund.LoadAsset("CountryRoomSettingUI")) as GameObject;

                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.CountryRoomSettingUI");
                    CountryRoomSettingUI countryRoomSettingUI = UIObject2.AddComponent(type) as CountryRoomSettingUI;
                    countryRoomSettingUI.Scene = this;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.InRoom)
                {
                    openBG(false);
                    // The EnterInRoom event fires on every entry to this state, whether the UI is
                    // rebuilt or reused.
                    EventDispatcher.TriggerEvent("EnterInRoom");

                    // If the in-room UI is already the current instantiated copy, its Start is
                    // called again to refresh it, and the body's visibility is left unchanged.
                    // Otherwise a new copy is built and the body is hidden.
                    if (UIObject != null && UIObject.name == "InRoomUI(Clone)")
                    {
                        if (inRoomUI)
                            inRoomUI.Start();
                    }
                    else
                    {
                        Destroy(UIObject);

                        UIObject = Instantiate(AssetManager.GetGameObject("Scenes/scene_lobby_room", "InRoomUI"));

                        System.Type type2 = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.InRoomUI");
                        inRoomUI = UIObject.AddComponent(type2) as InRoomUI;
                        inRoomUI.Scene = this;
                        Canvas canvas = UIObject.GetComponent<Canvas>();
                        canvas.worldCamera = MainCamera;
                        canvas.enabled = true;
                        if (body != null)
                            body.SetActive(false);
                    }
                    gotoScene = true;
                }
                else if (LobbyManager.Instance.State == LobbyState.Shop
                    || LobbyManager.Instance.State == LobbyState.shopWeapon
                    || LobbyManager.Instance.State == LobbyState.shopRole
                    || LobbyManager.Instance.State == LobbyState.shopStuff
                    || LobbyManager.Instance.State == LobbyState.Equip)
                {
                    // Shop and equip states behave like the bag states: nothing is built,
                    // gotoScene stays false, and this branch repeats every frame.
                    isLoading = false;
                    ChangeLobbyBGImg();
                    return;
                }
                else if (LobbyManager.Instance.State == LobbyState.RaceGame)
                {
                    // RaceGame hides LobbyBG but keeps the hall background, creating one only if
                    // none exists. It then loads RaceUI from the scene_lobby_race bundle.
                    LobbyBG.SetActive(false);
                    Destroy(UIObject);
                    if (UIObject2 == null)
                    {
                        UIObject2 = Instantiate(bundle.LoadAsset("LobbyHallBg")) as GameObject;
                        UIObject2.GetComponent<Canvas>().worldCamera = CharCamera;
                    }

                    AssetBundle bund = AssetManager.GetBundle("Scenes/scene_lobby_race");
                    UIObject = Instantiate(bund.LoadAsset("RaceUI")) as GameObject;
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.RaceUI");
                    raceUI = UIObject.AddComponent(type) as RaceUI;
                    raceUI.Scene = this;
                    raceUI.GetComponent<Canvas>().worldCamera = MainCamera;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.Bag)
                {
                    // Bag is handled like the other bag states: no build, and the branch repeats
                    // each frame.
                    isLoading = false;
                    ChangeLobbyBGImg();
                    return;
                }
                else if (LobbyManager.Instance.State == LobbyState.Activity)
                {
                    // Activity instantiates ActivityUI from scene_lobby_asset. It hands the whole
                    // gotoScenePara array to init and then clears it.
                    Destroy(UIObject);
                    UIObject = Instantiate(AssetManager.GetGameObject("Scenes/scene_lobby_asset", "ActivityUI"));
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityUI");
                    activityUI = UIObject.AddComponent(type) as ActivityUI;
                    activityUI.Scene = this;
                    activityUI.GetComponent<Canvas>().worldCamera = MainCamera;
                    if (gotoScenePara != null)
                    {
                        activityUI.init(gotoScenePara);
                        gotoScenePara = null;
                    }
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.WeaponUnlock)
                {
                    // WeaponUnlock uses the WeaponUnlockUI already in the scene. Parameters are
                    // stored in initpara for the controller to read, rather than applied here.
                    openBG(false);
                    PlayTopUIOpenAni();
                    Destroy(UIObject);
                    UIObject = GameObject.Find("WeaponUnlockUI");
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.WeaponUnlockUI");
                    WeaponUnlockUI weaponUnlockUI = UIObject.AddComponent(type) as WeaponUnlockUI;
                    weaponUnlockUI.Scene = this;
                    Canvas ca = weaponUnlockUI.GetComponent<Canvas>();
                    ca.worldCamera = MainCamera;
                    ca.enabled = true;
                    if (gotoScenePara != null)
                    {
                        weaponUnlockUI.initpara = gotoScenePara;
                        gotoScenePara = null;
                    }

                    gotoScene = true;

                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.Rank)
                {
                    // Rank instantiates RankUI from the scene_lobby_rank bundle. This branch
                    // assigns no canvas camera.
                    openBG(false);
                    Destroy(UIObject);
                    AssetBundle bund = AssetManager.GetBundle("Scenes/scene_lobby_rank");
                    UIObject = Instantiate(bund.LoadAsset("RankUI")) as GameObject;
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.RankUI");
                    RankUI rankUI = UIObject.AddComponent(type) as RankUI;
                    rankUI.Scene = this;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.CountryRank)
                {
                    // CountryRank uses the same rank bundle and also hides LobbyBG.
                    openBG(false);
                    LobbyBG.SetActive(false);

                    Destroy(UIObject);
                    AssetBundle bund = AssetManager.GetBundle("Scenes/scene_lobby_rank");
                    UIObject = Instantiate(bund.LoadAsset("CountryRankUI")) as GameObject;
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.CountryRankUI");
                    CountryRankUI countryRankUI = UIObject.AddComponent(type) as CountryRankUI;
                    countryRankUI.Scene = this;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.Login && !AlertActive)
                {
                    // Login is entered only when no alert is waiting. With an alert pending, no
                    // branch matches, gotoScene stays false, and the check repeats next frame.
                    // initState is set to Idle before the Login scene loads through the Loading
                    // scene.
                    LoginManager.initState = LoginState.Idle;
                    StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, this, "Loading"));
                    gotoScene = true;
                }
                else if (LobbyManager.Instance.State == LobbyState.Friend)
                {
                    // Friend keeps or creates the hall background and leaves the character body
                    // visible, as Idle does.
                    if (UIObject2 == null)
                    {
                        UIObject2 = Instantiate(bundle.LoadAsset("LobbyHallBg")) as GameObject;
                        UIObject2.GetComponent<Canvas>().worldCamera = CharCamera;
                    }

                    openBG(false);
                    PlayTopUIOpenAni();
                    LobbyBG.SetActive(false);

                    Destroy(UIObject);
                    // FriendsUI must already exist in the scene; its canvas is enabled, but this
                    // branch assigns no camera.
                    UIObject = GameObject.Find("FriendsUI");
                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.enabled = true;
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.FriendUI");
                    FriendUI friendUI = UIObject.AddComponent(type) as FriendUI;
                    friendUI.Scene = this;
                    gotoScene = true;

                    if (AvatarDjd == null)
                    {
                        StartCoroutine(changAvatar());
                        if (body) body.SetActive(true);
                    }
                    else
                    {
                        body.SetActive(true);
                        AnimName = "";
                    }
                }
                else if (LobbyManager.Instance.State == LobbyState.CountryLobby)
                {
                    // CountryLobby reuses or creates the hall background and swaps its Image
                    // sprite to countryBgBig. SetNativeSize then resizes the image to that sprite.
                    if (UIObject2 != null)
                    {
                        UIObject2.transform.FindChild("Image").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "countryBgBig");
                    }
                    else
                    {
                        UIObject2 = Instantiate(bundle.LoadAsset("LobbyHallBg")) as GameObject;
                        UIObject2.transform.FindChild("Image").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "countryBgBig");
                        UIObject2.GetComponent<Canvas>().worldCamera = CharCamera;
                    }
                    UIObject2.transform.FindChild("Image").GetComponent<Image>().SetNativeSize();

                    LobbyBG.SetActive(false);

                    Destroy(UIObject);
                    // CountryLobbyUI is taken from the scene. gotoScene is set before the
                    // controller is added, which makes no difference within this single frame.
                    UIObject = GameObject.Find("CountryLobbyUI");
                    Canvas c = UIObject.GetComponent<Canvas>();

                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    gotoScene = true;
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.LobbyCountryUI");
                    LobbyCountryUI lobbyCountryUI = UIObject.AddComponent(type) as LobbyCountryUI;
                    lobbyCountryUI.Scene = this;

                    if (AvatarDjd == null)
                    {
                        StartCoroutine(changAvatar());
                        if (body) body.SetActive(true);
                    }
                    else
                    {
                        body.SetActive(true);
                        AnimName = "";
                    }
                }
                else if (LobbyManager.Instance.State == LobbyState.WeaponStorage)
                {
                    // WeaponStorage takes its UI from the scene, gives it the main camera, enables
                    // its canvas and hides the body.
                    openBG(false);
                    PlayTopUIOpenAni();
                    Destroy(UIObject);
                    UIObject = GameObject.Find("WeaponStorageUI");
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.WeaponStorageUI");

                    WeaponStorageUI weaponStorageUI = UIObject.AddComponent(type) as WeaponStorageUI;

                    UIObject.GetComponent<Canvas>().worldCamera = MainCamera;

                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;

                    weaponStorageUI.Scene = this;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.Mail)
                {
                    // Mail uses the scene's MailUI without calling openBG or the top-bar animation
                    // used by most other panels.
                    Destroy(UIObject);
                    UIObject = GameObject.Find("MailUI");
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.MailUI");

                    MailUI mailUI = UIObject.AddComponent(type) as MailUI;

                    UIObject.GetComponent<Canvas>().worldCamera = MainCamera;
                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true; 
                    mailUI.Scene = this;
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.Mastery)
                {
                    // Mastery takes MasteryUI from the scene, adds its controller and enables the
                    // canvas with the main camera.
                    Destroy(UIObject);
                    UIObject = GameObject.Find("MasteryUI");
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.MasteryUI");

                    MasteryUI masteryUI = UIObject.AddComponent(type) as MasteryUI;

                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;

                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.Compare)
                {
                    // Compare instantiates the comparison panel from the lobby bundle.
                    // sortingOrder 3 draws it above other canvases. Init takes the first two
                    // values of gotoScenePara.
                    Destroy(UIObject);
                    UIObject = Instantiate(bundle.LoadAsset("WeaponComparePanel")) as GameObject;
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.WeaponCompareUI");

                    WeaponCompareUI weaponCompareUI = UIObject.AddComponent(type) as WeaponCompareUI;
                    UIObject.GetComponent<Canvas>().worldCamera = MainCamera;
                    UIObject.GetComponent<Canvas>().sortingOrder = 3;
                    if (gotoScenePara != null)
                    {
                        weaponCompareUI.Init(gotoScenePara[0], gotoScenePara[1]);
                        gotoScenePara = null;
                    }
                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.Welfare)
                {
                    // Welfare prefers the scene's WelfareUI and falls back to instantiating it
                    // from the lobby bundle.
                    openBG(false);
                    PlayTopUIOpenAni();
                    Destroy(UIObject);

                    UIObject = GameObject.Find("WelfareUI");

                    if (UIObject == null)
                    {
                        UIObject = Instantiate(bundle.LoadAsset("WelfareUI")) as GameObject;
                    }

                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.WelfareUI");
                    WelfareUI welfareUI = UIObject.AddComponent(type) as WelfareUI;

                    UIObject.GetComponent<Canvas>().worldCamera = MainCamera;
                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    welfareUI.Scene = this;

                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.WeaponShop2)
                {
                    // WeaponShop2 uses the scene's WeaponShop2UI with the usual camera, canvas and
                    // body handling.
                    openBG(false);
                    PlayTopUIOpenAni();
                    Destroy(UIObject);

                    UIObject = GameObject.Find("WeaponShop2UI");

                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.WeaponShop2UI");
                    WeaponShop2UI weaponShop2UI = UIObject.AddComponent(type) as WeaponShop2UI;
                    UIObject.GetComponent<Canvas>().worldCamera = MainCamera;
                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    weaponShop2UI.Scene = this;

                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.Team)
                {
                    // Team uses the scene's TeamMainUI in the same pattern.
                    openBG(false);
                    PlayTopUIOpenAni();
                    Destroy(UIObject);

                    UIObject = GameObject.Find("TeamMainUI");

                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.TeamMainUI");
                    TeamMainUI teamMainUI = UIObject.AddComponent(type) as TeamMainUI;
                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    teamMainUI.Scene = this;

                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.WareHouse)
                {
                    // WareHouse is the only branch here that turns LobbyBG back on after
                    // openBG(false), and it keeps the body visible.
                    openBG(false);
                    PlayTopUIOpenAni();
                    LobbyBG.SetActive(true);
                    Destroy(UIObject);

                    UIObject = GameObject.Find("WarehouseUI");

                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.WarehouseUI");
                    WarehouseUI warehouseUI = UIObject.AddComponent(type) as WarehouseUI;
                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    warehouseUI.Scene = this;

                    gotoScene = true;
                    if (body != null)
                        body.SetActive(true);
                }
                else if (LobbyManager.Instance.State == LobbyState.Task)
                {
                    Destroy(UIObject);
                    // Task takes its bundle name from TaskperdayUI.taskBundleName rather than a
                    // fixed path.
                    AssetBundle bund = AssetManager.GetBundle(TaskperdayUI.taskBundleName);
                    UIObject = Instantiate(bund.LoadAsset("TaskUI")) as GameObject;
                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.TaskperdayUI");
                    TaskperdayUI taskperdayUI = UIObject.AddComponent(type) as TaskperdayUI;
                    UIObject.GetComponent<Canvas>().worldCamera = MainCamera;
                    taskperdayUI.Scene = this;

                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.AR)
                {
                    // AR hands control to ARTouchManager and leaves UIObject and UIObject2 as they
                    // are.
                    ARTouchManager.Init(this);
                    gotoScene = true;
                }
                else if (LobbyManager.Instance.State == LobbyState.Artifact)
                {
                    openBG(false);
                    PlayTopUIOpenAni();
                    Destroy(UIObject);

                    UIObject = GameObject.Find("ArtifactUI");

                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ArtifactUI");
                    ArtifactUI artifactUI = UIObject.AddComponent(type) as ArtifactUI;
                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    artifactUI.Scene = this;
                    // initSuipian runs after Scene is assigned, so the controller can reach back
                    // to this scene during its setup.
                    artifactUI.initSuipian();

                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }
                else if (LobbyManager.Instance.State == LobbyState.TrainField)
                {
                    // TrainField schedules a return to Idle after 2 seconds. The returned task
                    // handle is passed to onTrainFieldLevelStar, which runs when
                    // TrainFieldUI.GetLevelStar calls back.
                    var trainFieldWait = MonoSingleton<CoroutineTaskManager>.Instance.WaitSecondTodo(() =>
                    {
                        GotoUISync(LobbyState.Idle);
                    }, 2f, null);
                    LobbyTop.SetActive(false);
                    TrainFieldUI.GetLevelStar(() => onTrainFieldLevelStar(trainFieldWait));
                    gotoScene = true;
                }
                else if (LobbyManager.Instance.State == LobbyState.Information)
                {
                    // Information uses the scene's InformationUI with the usual camera, canvas and
                    // body handling.
                    openBG(false);
                    PlayTopUIOpenAni();
                    Destroy(UIObject);

                    UIObject = GameObject.Find("InformationUI");

                    System.Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.InformationUI");
                    InformationUI informationUI = UIObject.AddComponent(type) as InformationUI;
                    Canvas c = UIObject.GetComponent<Canvas>();
                    c.worldCamera = MainCamera;
                    c.enabled = true;
                    informationUI.Scene = this;

                    gotoScene = true;
                    if (body != null)
                        body.SetActive(false);
                }

                // Every branch that does not return ends here. States that match no branch also
                // reach this point with gotoScene still false, so they pass through it again on
                // each frame.
                isLoading = false;
                ChangeLobbyBGImg();
            }
        }
    }
}
