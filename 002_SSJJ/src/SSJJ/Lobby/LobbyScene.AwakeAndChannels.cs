/*
 * Runs the lobby scene: it holds the scene's UI and camera references, builds popups from asset
 * bundles the first time they are read, and drives the channel and room joining flow. Awake starts
 * AwakeAsync, which records the popup roots and screen size, then waits for AwakeOK. After that it
 * lays out the top bar, wires the dropdown buttons and cameras, and runs an eight-step loading
 * loop that ends by closing the loading screen and sending enterLobby. To join a channel,
 * quickJoinChannel or gotoChanelandRoom asks channelAvaliable, onChannelAvaliable calls
 * JoinChannel on success, and onEnterChannel then requests the room list and resumes a pending
 * create or join. The chanelID field holds the channel awaited between JoinChannel and
 * onEnterChannel and is -1 otherwise.
 */
#region using

using System;
using SSJJ.ImageEffects;
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Battle;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Server;
using SSJJ.Sound;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using SSJJ.Scene;
using SSJJ.Control;

#endregion

namespace SSJJ.Lobby
{
    public partial class LobbyScene : MonoBehaviour
    {
        public GameObject UIObject;
        public GameObject UIObject2;
        public GameObject InpuObj;
        public GameObject LobbyBG;
        Image LobbyBGImg;

        public GameObject LobbyTop;
        GameObject LobbySoundPool;
        DateTime SoundTime = new DateTime();

        public GameObject ResultUIPool;
        public GameObject result_BIO_UI;
        public GameObject result_UI;

        public GameObject weapon { get; private set; }
        public GameObject weaponLeft { get; private set; }

        public string currentShowAccessoryName;
        public Transform weaponAnchor { get; private set; }

        public Transform weaponAnchor2 { get; private set; }

        Transform _accessoryAnchor;

        Transform accessoryAnchor
        {
            // Each read runs Find again from AvatarDjd and overwrites the cached field, so the
            // field only ever holds the last lookup; Transform.Find yields null when accessoryPath
            // does not resolve.
            get { return _accessoryAnchor = AvatarDjd.transform.Find(accessoryPath); }
        }

        AssetBundle weaponBundle;
        /// <summary>
        /// Static, so this one delegate is shared by every LobbyScene instance and outlives a
        /// single scene object.
        /// </summary>
        static Action<bool> AcceAction;
        string bundlename;

        public int currentLobbyAvatarId
        {
            get
            {
                // Only a group index of 2 selects the CT avatar; index 1 and any other value fall
                // through to avatarT.
                if (currentGroupIndex == 2) return LobbyManager.Instance.userInfo.avatarCT;
                return LobbyManager.Instance.userInfo.avatarT;
            }
        }

        /// <summary>
        /// Found by its full scene path in loading step 0 of AwakeAsync.
        /// </summary>
        Button moneyPlusIconButton;

        public GameObject bodyLight;
        public GameObject AvatarDjd;
        public GameObject AvatarTest;

        LobbySceneSpecialGun lobbySceneSpecialGun;

        public Vector3 bodyPostion;
        public Quaternion bodyrotation;

        Animator TopUI;

        RuntimeAnimatorController animatorController;
        RuntimeAnimatorController animatorController2;

        /// <summary>
        /// Filled by StartAsync from CharCamera's local transform before it overrides that
        /// transform.
        /// </summary>
        Quaternion rotation;

        Vector3 posA;

        public Animator animator;
        public Animator animator_back;

        string AlertString;

        public LobbySceneUI UI;
        public ChannelUI channelUI;
        public RoomUI roomUI;
        public PveRoomUI PveroomUI;
        public BagUI bagUI;

        public ActivityUI activityUI;

        public InRoomUI inRoomUI;

        public RoomSettingUI roomSettingUI;
        public RaceUI raceUI;
        public MailUI mailUI;
        public Camera itemCamera;
        public Camera MainCamera; 
        public Camera CharCamera;

        Blur mainBlur;

        #region 弹出提示关连

        GameObject _AlertUI = null;
        /// <summary>
        /// Built from `bundle` only while the backing field is null, so the OK listener is attached
        /// once; OK hides the popup instead of destroying it, and later reads reuse the same object
        /// (Unity's null check also reports a destroyed object as null, which rebuilds it).
        /// </summary>
        public GameObject AlertUI
        {
            get
            {
                if (_AlertUI == null)
                {
                    _AlertUI = Instantiate(bundle.LoadAsset("AlertUI")) as GameObject;
                    AlertText = ObjectUtility.FindObjectInChild(_AlertUI.transform, "AlertText").GetComponent<Text>();
                    AlertOkBtn = (Button)ObjectUtility.FindObjectInChild(_AlertUI.transform, "AlertOkBtn").GetComponent<Button>();
                    AlertOkBtn.onClick.AddListener(delegate ()
                    {
                        closePopUpUI(true);
                        _AlertUI.SetActive(false);
                    });
                }
                return _AlertUI;
            }
        }
        Button AlertOkBtn;
        Text AlertText;

        GameObject _BeInvitedUI = null;
        /// <summary>
        /// Built the same lazy way; Cancel clears the pending invite room id to 0 so nothing is
        /// joined, while OK hands on to onAgree, which reads InviteType and cRoom to decide how to
        /// join.
        /// </summary>
        public GameObject BeInvitedUI
        {
            get
            {
                if (_BeInvitedUI == null)
                {
                    _BeInvitedUI = Instantiate(bundle.LoadAsset("BeInvitedUI")) as GameObject;
                    InviteText = ObjectUtility.FindObjectInChild(_BeInvitedUI.transform, "InviteText").GetComponent<Text>();
                    InviteCancelBtn = (Button)ObjectUtility.FindObjectInChild(_BeInvitedUI.transform, "InviteCancelBtn").GetComponent<Button>();
                    InviteOkBtn = (Button)ObjectUtility.FindObjectInChild(_BeInvitedUI.transform, "InviteOkBtn").GetComponent<Button>();
                    InviteCancelBtn.onClick.AddListener(delegate ()
                    {
                        closePopUpUI(true);
                        _BeInvitedUI.SetActive(false);
                        LobbyManager.Instance._InviteRoomId = 0;
                    });
                    InviteOkBtn.onClick.AddListener(delegate ()
                    {
                        closePopUpUI(true);
                        _BeInvitedUI.SetActive(false);
                        onAgree();
                    });
                }
                return _BeInvitedUI;
            }
        }

        Button InviteOkBtn;
        Button InviteCancelBtn;
        Text InviteText;

        #endregion

        #region 规则相关
        public ShowMessageBoxType MessageBoxType;
        #endregion

        public GameObject LobbySettingCanvas;

        /// <summary>
        /// Its click is routed to onCallRechargeUI(LobbyState.openRecharge) in loading step 0.
        /// </summary>
        Button rechargeButton;

        public AssetBundle bundle;
        public AssetBundle bundle1;
        public AssetBundle Charbundle;

        public GameObject crystal;

        Image GoldBGImage;
        Image GPBGImage;

        Text GoldText;
        Text GPText;
        public Image crystalBG;
        public Text crystalText;

        public Image moneyBG;
        public Text RealmoneyText;

        /// <summary>
        /// Set only through setGotoScenePara; the array is stored as given, not copied.
        /// </summary>
        public int[] gotoScenePara;
        Transform PopUpUI;
        Transform PopUpOriginalRoot;
        GameObject _FcmUI = null;
        /// <summary>
        /// Loaded with the generic LoadAsset&lt;GameObject&gt; from commonBundle on first read;
        /// commonBundle must be assigned before that read.
        /// </summary>
        GameObject FcmUI
        {
            get
            {
                if (_FcmUI == null)
                    _FcmUI = Instantiate(commonBundle.LoadAsset<GameObject>("FcmUI"));
                return _FcmUI;
            }
        }

        /// <summary>
        /// Captured once in AwakeAsync; until then both are 0, and later resolution changes are not
        /// seen by getScreenWH or bScreen4_3.
        /// </summary>
        float screenWidth;
        float screenHeight;

        public void setGotoScene(bool _gotoscene)
        {
            // The breadcrumb records the lobby state at the moment the flag changes, before it is
            // set.
            LogGraber.AddBreadCrumbs("GotoScene:" + LobbyManager.Instance.State);
            gotoScene = _gotoscene;
        }

        public void setGotoScenePara(int[] p)
        {
            gotoScenePara = p;
        }

        /// <summary>
        /// The return is the inverse of LobbyManager's check: true means the main weapon check
        /// failed and weaponCheckUI is now shown, so a caller should stop.
        /// </summary>
        public bool checkMainWeapon()
        {
            if (!LobbyManager.Instance.checkMainWeapon())
            {
                weaponCheckUI.SetActive(true);
                return true;
            }
            return false;
        }

        public Vector3 startBodyPosition
        {
            get
            {
                // Two fixed spawn points are picked by aspect ratio, one for screens narrower than
                // 3:2 and one for the rest.
                if (bScreen4_3())
                {
                    return new Vector3(129.58f, -2.98f, -1166.22f);
                }
                else
                {
                    return new Vector3(129.36f, -3.047f, -1166.6f);
                }
            }
        }

        public GameObject _InviteUI = null;
        public GameObject InviteUI
        {
            get
            {
                if (_InviteUI == null)
                {
                    // This local bundle, fetched by path from AssetManager, shadows the `bundle`
                    // field, so InviteUI does not depend on that field being set.
                    var bundle = AssetManager.GetBundle("Scenes/scene_lobby_asset");
                    _InviteUI = Instantiate(bundle.LoadAsset("InviteUI")) as GameObject;
                }
                return _InviteUI;
            }
        }

        AssetBundle commonBundle;

        public GameObject weaponCheckUI;

        bool leaveRoomFlag = false;

        /// <summary>
        /// A player who has not completed tutorial_60 is sent straight into the battle scene and
        /// the camera fix below never runs.
        /// </summary>
        public IEnumerator StartAsync()
        {
            if (!TutorialTaskProxy.Instance.IsCompleted("tutorial_60"))
            {
                yield return CommonManager.Instance.StartCoroutine(SceneUtil.LoadingToSceneAsync(SystemScene.Play_Game, SceneResource.GetBattleSceneBundleList(LoginManager.SceneID)));
                yield break;
            }

            #region 修正角色畫面晃動

            rotation = CharCamera.transform.localRotation;
            // posA is copied before any change, so it keeps CharCamera's original local position.
            posA = new Vector3(CharCamera.transform.localPosition.x, CharCamera.transform.localPosition.y, CharCamera.transform.localPosition.z);
            // Setting eulerAngles replaces the whole rotation, so the camera always ends at (0.6,
            // 4, 0) regardless of its previous tilt; only narrow screens also get a new position.
            rotation.eulerAngles = new Vector3(0.6f, 4, 0);
            CharCamera.transform.localRotation = rotation;
            if (bScreen4_3())
            {
                CharCamera.transform.localPosition = new Vector3(0, 1.76f, -0.811f);
            }
            #endregion
        }

        public float getScreenWH()
        {
            // Float division: 1920x1080 gives 1.777; before AwakeAsync stores the size it is 0/0,
            // which is NaN.
            return screenWidth / screenHeight;
        }

        public bool bScreen4_3()
        {
            var scale = getScreenWH();
            // Multiplying by 3 compares the ratio with 1.5: 4:3 gives 4.0 (true), 3:2 gives
            // exactly 4.5 (false), 16:10 gives 4.8 and 16:9 gives 5.33 (false). A NaN ratio also
            // yields false.
            if (scale * 3 < 4.5f)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void OpenCharCamare()
        {
            CharCamera.gameObject.SetActive(true);
        }

        public void closeCharCamare(bool Force = false)
        {
            // && binds tighter than ||, so Force alone hides the camera; without it the camera
            // stays on in eight states (Idle, CountryLobby, Friend, CountryRank, Rank,
            // RoomSelecting, CountryRooM, RaceGame) and is hidden in any other.
            if (Force ||
                LobbyManager.Instance.State != LobbyState.Idle && LobbyManager.Instance.State != LobbyState.CountryLobby && LobbyManager.Instance.State != LobbyState.Friend && LobbyManager.Instance.State != LobbyState.CountryRank && LobbyManager.Instance.State != LobbyState.Rank &&
                LobbyManager.Instance.State != LobbyState.RoomSelecting && LobbyManager.Instance.State != LobbyState.CountryRooM
            && LobbyManager.Instance.State != LobbyState.RaceGame)
                CharCamera.gameObject.SetActive(false);
        }

        IEnumerator WaitAndDosometing(int enterCount)
        {
            // The loop only rechecks the state after each wait, so the avatar stops idling at most
            // one wait after the lobby leaves Idle.
            while (LobbyManager.Instance.State == LobbyState.Idle)
            {
                // Integer Random.Range excludes the maximum, giving 0..6: values 0-4 (5 in 7) play
                // the run reaction or a reset, 5 (1 in 7) chains three lean motions, 6 (1 in 7)
                // plays the shot reaction.
                int randomCount = Random.Range(0, 7);
                if (randomCount < 5)
                {
                    // enterCount is fixed for the whole loop; AwakeAsync passes 1, so that path
                    // always takes the reset branch with motion -1.
                    if (enterCount % 2 == 0)
                    {
                        AvatarTest.setAvatarMotion(Avatar.animation_site_lean_react_run, 1, currentGroupIndex == 1);
                    }
                    else
                    {
                        AvatarTest.setAvatarMotion(-1, 0, currentGroupIndex == 1, false);
                    }
                }
                else if (5 <= randomCount && randomCount < 6)
                {
                    // Each downCallBack starts the next motion, so the lean, the second lean stage
                    // and the knock play in that order rather than at once.
                    AvatarTest.setAvatarMotion(Avatar.animation_site_lean, 1, currentGroupIndex == 1, downCallBack: () =>
                        AvatarTest.setAvatarMotion(Avatar.animation_site_lean, 2, currentGroupIndex == 1, downCallBack: () =>
                                    AvatarTest.setAvatarMotion(Avatar.animation_site_lean_knock, 1)));
                }
                else
                {
                    AvatarTest.setAvatarMotion(Avatar.animation_site_lean_react_shot, 1, currentGroupIndex == 1);
                }

                // The int overload again excludes the maximum, so the pause is 6 or 7 whole
                // seconds.
                yield return new WaitForSeconds(Random.Range(6, 8));
            }
        }

        public void OnEquipUI()
        {
            playBtnSound(BtnSounds.MainClick);
            // Opens the warehouse on type 1, sub-type 0, and pushes the current state before
            // switching so it stays on the state stack.
            LobbyManager.Instance.warehouseProxy.TypeIndex = 1;
            LobbyManager.Instance.warehouseProxy.SubTypeIndex = 0;
            pushState(LobbyManager.Instance.State);
            GotoUISync(LobbyState.WareHouse, 0.5f);
        }

        #region Awake

        public void Awake()
        {
            // The hall's two animated panels, which the scene itself would hand in.
            animator = ObjectUtility.FindComponent<Animator>("animator");
            animator_back = ObjectUtility.FindComponent<Animator>("animator_back");
            // The rest runs as a coroutine because it has to yield until AwakeOK is set.
            StartCoroutine(AwakeAsync());
        }

        public IEnumerator AwakeAsync()
        {
            PopUpOriginalRoot = CommonManager.Instance.PopupMessageRoot;

            // Assumes a PopupMessageDistributor exists under the popup root;
            // GetComponentInChildren returns null otherwise and the next line throws.
            PopupMessageDistributor popupMessageDistributor = CommonManager.Instance.PopupMessageRoot.GetComponentInChildren<PopupMessageDistributor>();
            PopUpUI = popupMessageDistributor.transform;

            screenWidth = (float)Screen.width;
            screenHeight = (float)Screen.height;

            // The rest reads what Start builds (the top bar, the cameras, the hall UI): it waits for
            // Start's end, as the scene's start routine (hv) does.
            while (!AwakeOK) yield return null;

            #region 处理底套UI的遮挡

            {
                var topUi = LobbyTop;

            // Both animated panels start hidden; on narrow screens the top bar is shifted 70 units
            // right and 2 down, and the pet panel's y is pinned to 145 whatever its prefab value.
            animator.gameObject.SetActive(false);
            animator_back.gameObject.SetActive(false);

                if (bScreen4_3())
            {
                topUi.transform.localPosition = new Vector3(topUi.transform.localPosition.x + 70, topUi.transform.localPosition.y - 2);
            }

            var PetPanel_top = ObjectUtility.FindObjectInChild(animator_back.transform, "PetPanel").GetComponent<RectTransform>();
            PetPanel_top.anchoredPosition = new Vector2(PetPanel_top.anchoredPosition.x, 145);
            }

            #endregion

            #region 手机下拉框的部分

            // Each click starts a fresh OnspreadClick coroutine on this component.
            btn_Avatar.onClick.AddListener(() => StartCoroutine(OnspreadClick()));
            udpateCharInfo();
            btn_Label_Avatar.text = LobbyManager.Instance.userInfo.playerName;

            // The mail label starts from the formatted count 0.
            btn_Label_Mail.text = string.Format(getStr("d201"), 0);
            btn_Help.onClick.AddListener(() => onHelp());
            btn_Pets.onClick.AddListener(() => onPetsClick());

            // These handlers exist only in the test world; currentGroupIndex is read at click
            // time, so group 1 opens the coin panel and any other group copies the character id to
            // the clipboard and opens the GM page.
            if (ScreenUtility.isTestWorld())
                TestButtom.onClick.AddListener(() =>
                {
                    if (currentGroupIndex == 1)
                    {
                        showTestPeanl(TestCoinButtom);
                        TestCoin.onValueChanged.AddListener(changeGoidlistener);
                    }
                    else
                    {
                        GUIUtility.systemCopyBuffer = LobbyManager.Instance.userInfo.characterId.ToString();
                        Application.OpenURL(ServerSettingMenu.GmWebUrl);
                    }
                });

            #endregion
  
            #region camera

            // MainCamera is already a Camera, so this returns that same component; a missing Blur
            // is only logged and mainBlur stays null.
            Camera camera = MainCamera.GetComponent<Camera>();

            if (camera == null)
            {
                Debug.LogError("MainCamera.GetComponent<Camera>() is null!!!");
            }else
            {
                mainBlur = camera.GetComponent<Blur>();

                if (mainBlur == null)
                {
                    Debug.LogError("mainBlur camrea is null!!");
                }
            }

            #endregion

            #region 音效

            // GameObject.Find matches by name among active objects and returns null if the sound
            // pool is absent or inactive.
            LobbySoundPool = GameObject.Find("LobbySoundPool");

            #endregion

            // Back from a room's battle the lobby opens on the room's screen: the hall's UI is not made yet.
            if (UI != null) UI.initialize();

            // During loading only CharCamera is active; the item and main cameras stay off.
            itemCamera.gameObject.SetActive(false);

            MainCamera.gameObject.SetActive(false);

            CharCamera.gameObject.SetActive(true);

            int currentLoadStep = 0;

            // Each pass runs one step and then yields a frame, so the eight steps take at least
            // eight frames; steps 2 and 3 also wait for their coroutines, and steps 4 to 6 only
            // cost a frame each.
            while (currentLoadStep < 8)
            {
                switch (currentLoadStep++)
                {
                    case 0:

                        AvatarTest.setAvatarMotionNoAN(Avatar.animation_stand_idle_1, 1);

                        // Remembers the state the lobby opened in before any later step changes
                        // it.
                        LobbyManager.Instance._OpenLobbySceneState = LobbyManager.Instance.State;

                        // Assigning onClick replaces any earlier handler on the recharge button
                        // instead of adding another.
                        EventTriggerListener.Get(rechargeButton.gameObject).onClick = () => onCallRechargeUI(LobbyState.openRecharge);

                        // The icon must exist at this exact path; otherwise Find returns null and
                        // GetComponent throws.
                        moneyPlusIconButton = GameObject.Find("IconUICamera/MoneyPlusIconUI/IconCanvas/IconPos").GetComponent<Button>();

                        #region 更新顶层背景
                        // The buy-confirm panel is built only while its field is still null; the
                        // top-bar gradient image is then read from obj3bg.
                        if (_buyConfirmPanel == null) initBuyConfirm();
                        var _topUIGradient = obj3bg.GetComponent<Image>();

                        getLocalResouce(() => _topUIGradient, "SrcOneShot_4431/bg_topbar_mask_top", AssetType.AssetTypeATLASSTAGING,
                            (sp) =>
                            {
                                _topUIGradient.sprite = sp;
                            });

                        #endregion

                        break;
                    case 1:

                        // The character camera renders just the CharacterLobby layer over a fixed
                        // solid background colour.
                        CharCamera.cullingMask = 1 << LayerMask.NameToLayer("CharacterLobby");
                        CharCamera.backgroundColor = new Color(0.1686275f, 0.4156863f, 0.6666667f);
                        // avatarT values up to 24 use the 2D lobby picture in place of LobbyBG;
                        // animator is enabled for the load and switched off again in the load
                        // callback.
                        if (LobbyManager.Instance.userInfo.avatarT <= 24)
                        {
                            LobbyBG.SetActive(false);
                            animator.enabled = true;
                            var canvreups = CharCamera.GetComponent<CanvasRenderer>();

                            // The start time feeds the breadcrumb's elapsed milliseconds, e.g. a
                            // load finishing 0.25 s later logs "250ms".
                            float currentTime = UnityEngine.Time.time;
                            var lobbyasstId = LobbyManager.Instance.userInfo.avatarT;
                            // An avatarT of 24 loads the same asset as 5.
                            if (lobbyasstId == 24) lobbyasstId = 5;

                            getLocalResouce(() => lobbyasstId.ToString(), "scene_lobby2D_2km0662_15_pictureRLseventeen_24#_assets_" + lobbyasstId + "_sprites", AssetType.AssetTypeOTHER, (sp) =>
                            {
                                // The loaded asset is cast to Texture2D and put on the camera's
                                // CanvasRenderer; group 1 clears Idle_Female and every other group
                                // sets it before the top UI animator is enabled.
                                canvreups.SetTexture((Texture2D)sp);
                                if (currentGroupIndex == 1)
                                {
                                    animator.SetBool("Idle_Female", false);
                                    LogGraber.AddBreadCrumbs("SwitchAvatar LoadLobby[" + (UnityEngine.Time.time - currentTime) * 1000 + "ms]");
                                }
                                else
                                {
                                    animator.SetBool("Idle_Female", true);
                                    LogGraber.AddBreadCrumbs("SwitchAvatar LoadLobby[" + (UnityEngine.Time.time - currentTime) * 1000 + "ms]");
                                }
                                animator.enabled = false;
                                TopUI.enabled = true;
                            });

                            // Only this 2D-background branch moves the camera for iPad.
                            if (ScreenUtility.bIPad())
                            {
                                CharCamera.transform.localPosition = new Vector3(0f, 1.571f, -1.21f);
                            }
                        }

                        break;

                    case 2:
                        // The character switch has to finish before reloadCurrentAvatar, and both
                        // must finish before the weapon step.
                        yield return StartCoroutine(SwitchCharacter2(currentLobbyAvatarId));
                        yield return StartCoroutine(reloadCurrentAvatar());
                        break;

                    case 3:
                        // The equipped weapon's bundle and sounds: the avatar's weapon is attached once they are in (progress2).
                        string mainWeapon = LobbyManager.Instance.getCurrMainWeaponName();
                        yield return StartCoroutine(InitNotTrainLobby(mainWeapon, SSJJ.Model.Weapon.WeaponConstant.getWeaponAssetBundleName(mainWeapon), null));
                        break;

                    case 4:
                        break;

                    case 5:
                        break;

                    case 6:
                        break;
                    case 7:

                        if (currentGroupIndex == 1)
                        {
                            AvatarTest.setAvatarMotion(Avatar.animation_stand_idle_1, 1);
                            // Range(0, 100) gives 0..99, so <= 50 covers 51 values: about 51% play
                            // the first clip and 49% the second; the other group has its own pair
                            // of clips.
                            int randomInt = Random.Range(0, 100);
                            if (randomInt <= 50)
                            {
                                AudioPlayerManager.Instance.PlayAudioClip("CHA_Avatar023_Voice_Intro3", 0.7f);
                            }
                            else
                            {
                                AudioPlayerManager.Instance.PlayAudioClip("CHA_Avatar023_Voice_Intro1", 0.7f);
                            }
                        }
                        else
                        {
                            AvatarTest.setAvatarMotion(Avatar.animation_stand_idle_1, 1);
                            int randomInt = Random.Range(0, 100);
                            if (randomInt <= 50)
                            {
                                AudioPlayerManager.Instance.PlayAudioClip("CHA_Avatar017_Voice_Intro0", 0.7f);
                            }
                            else
                            {
                                AudioPlayerManager.Instance.PlayAudioClip("CHA_Avatar017_Voice_Intro1", 0.7f);
                            }
                        }

                        // The loading screen closes only here, after every step; the idle loop
                        // starts with enterCount 1 and then the server is told the lobby was
                        // entered.
                        CommonManager.Instance.closeLoading();

                        StartCoroutine(WaitAndDosometing(1));

            #region 告知服务器进入Lobby场景
            LobbyManager.Instance.callRemote("enterLobby", null);
            #endregion

                        break;
                }
                yield return null;
            }

            // After the loop, halloweenQuery is sent with an empty list, and only once
            // tutorial_100 is complete.
            if (TutorialTaskProxy.Instance.IsCompleted("tutorial_100"))
                LobbyManager.Instance.callRemote("halloweenQuery", new System.Collections.ArrayList());

            yield break;
        }

        #endregion

        /// <summary>
        /// matchUI's visibility gates updateMatchTimeInvoke: hiding it stops the once-a-second
        /// refresh.
        /// </summary>
        GameObject matchUI;
        GameObject reconectUI;
        Text reconectText;
        void updateMatchTimeInvoke()
        {
            // Reschedules itself with Invoke every second while matchUI is active; the text shows
            // matchStartTime and the count before it is incremented.
            if (matchUI.activeSelf)
            {
                matchUI.transform.Find("AlertBg/MatchIngText").GetComponent<Text>().text = string.Format(getStr(3124), matchStartTime, matchTimeCount);
                matchTimeCount++;

                // Once the count passes 45, e.g. shown as 45 then incremented to 46, matching is
                // abandoned unless a room join is pending; with a join pending it keeps ticking.
                if (matchTimeCount > 45 && !bWaiteJoinRoom)
                {
                    matchUI.SetActive(false);
                    unMatchGlobalRoom();
                    CommonManager.Instance.popWord(getStr(3136), "red", 2f);
                    onCreateButtonClick(false, false);
                    bMatchRoom = false;
                }
                else
                    Invoke("updateMatchTimeInvoke", 1f);
            }
        }

        bool bWaiteGotoInRoom = false;
        public bool bReconectFlag = false;

        public GameObject resumeObj;
        public Button resumeOkBtn;
        public Button resumeCancelBtn;
        public Text resumeText;

        public void gotoChanelandRoom(int chanelID, long roomID)
        {
            // A nonzero channel goes through the channel check: the loading screen opens for 2
            // seconds, the channel list is requested and availability is asked; the stored roomID
            // is used later by callBackShowRoomList.
            if (chanelID != 0)
            {
                InviteType = 1;
                this.chanelID = chanelID;
                this.roomID = roomID;

                CommonManager.Instance.openLoading(2f);
                LobbyManager.Instance.callRemote("getRoomChannel", null);
                LobbyManager.Instance.callRemoteParams("channelAvaliable", new object[] { chanelID });
             
            }

            else
            {
                // Channel 0 skips the channel check: the room id becomes the pending invite and
                // onAgree handles it as InviteType 2.
                InviteType = 2;
                LobbyManager.Instance._InviteRoomId = roomID;
                onAgree();
            }
        }

        void setChannelList(ArrayList ChannelList)
        {
            // The shared list is cleared, then refilled; each element is cast to ChannelInfo, so
            // any other element type throws, as does a null list.
            LobbyManager.Instance.LobbyChannelList.Clear();

            foreach (ChannelInfo channelInfo in ChannelList)
            {
                LobbyManager.Instance.LobbyChannelList.Add(channelInfo);
            }
        }

        public void getChannelList()
        {
            LobbyManager.Instance.callRemote("getRoomChannel", null);
        }

        public void quickJoinChannel(ArrayList ChannelList, int channelType, int _ChannelId = 0)
        {
            ArrayList chanelID = new ArrayList();
            string idlogWorld = "";
            ArrayList para = new ArrayList();
            int playCount = 99999;
            bool bmoreServer = false;

            if (ChannelList == null)
            {
                UnityEngine.Debug.LogError("quickJoinChannel ChannelList is Null");
                return;
            }

            Debug.Log("quickJoinChannel !ChannelListLengh ,type,channel Id " + ChannelList.Count + " " + channelType + " " + _ChannelId);

            // With an explicit id, the first channel matching room type, id and player level is
            // taken, even when full.
            if (_ChannelId > 0)
            {
                for (int i = 0; i < ChannelList.Count; i++)
                {
                    ChannelInfo channelInfo = (ChannelInfo)ChannelList[i];

                    if (channelType == channelInfo.allowedRoomTypeId && _ChannelId == channelInfo.id
                        && LobbyManager.Instance.userInfo.lv >= channelInfo.limitMinLV)
                    {
                        LoginManager.roomServerIp = channelInfo.serverDomain;
                        LoginManager.roomServerPort = channelInfo.port;
                        chanelID.Add(channelInfo.id);
                        break;

                    }
                }
            }
            else
            {


                for (int i = 0; i < ChannelList.Count; i++)
                {
                    ChannelInfo channelInfo = (ChannelInfo)ChannelList[i];


                    // Candidates must match the room type and switchCountryChannel, have room
                    // (number < maxClient) and allow the player's level.
                    if (channelType == channelInfo.allowedRoomTypeId && channelInfo.countryToFightFlag == switchCountryChannel
                        && channelInfo.number < channelInfo.maxClient
                        && LobbyManager.Instance.userInfo.lv >= channelInfo.limitMinLV)
                    {
                        // Channels with moreServerFlag win over those without, and within the same
                        // flag the lowest player count wins. Example: A(10, no flag) is taken,
                        // then B(30, flagged) replaces it, then C(5, flagged) replaces B because 5
                        // < 30, and any later unflagged channel is skipped.
                        if (bmoreServer && !(channelInfo.moreServerFlag))
                        {

                            continue;
                        }
                        else
                            if (!bmoreServer && channelInfo.moreServerFlag
                            || channelInfo.number < playCount)
                        {

                            // The list is cleared before each add, so it holds at most one id, and
                            // the server ip and port always belong to that id.
                            chanelID.Clear();
                            bmoreServer = channelInfo.moreServerFlag;
                            playCount = channelInfo.number;
                            LoginManager.roomServerIp = channelInfo.serverDomain;
                            LoginManager.roomServerPort = channelInfo.port;
                            chanelID.Add(channelInfo.id);
                        }
                    }
                }
            }

            // The id count is checked too because roomServerIp may still hold a value from an
            // earlier join when nothing matched this time.
            if (LoginManager.roomServerIp.Length < 1 || chanelID.Count == 0)
            {
                ShowAlert(getStr(3137));
                switchCountryChannel = false;
            }
            else
            {
                Debug.Log("enter channel ip port : " + LoginManager.roomServerIp + " " + LoginManager.roomServerPort);

                LobbyManager.Instance.callRemote("channelAvaliable", chanelID);
            }
        }

        /// <summary>
        /// Does nothing if the id is not in LobbyChannelList; otherwise it sets ChannelType (2 for
        /// room type 2, else 1), the room server address and currChannel, then sends the token and
        /// id to the room server.
        /// </summary>
        void JoinChannel(int channelIDX)
        {
            foreach (ChannelInfo channelInfo in LobbyManager.Instance.LobbyChannelList)
            {
                if (channelInfo.id == channelIDX)
                {
                    if (channelInfo.allowedRoomTypeId == 2)
                        LobbyManager.Instance.ChannelType = 2;
                    else LobbyManager.Instance.ChannelType = 1;
                    LoginManager.roomServerIp = channelInfo.serverDomain;
                    LoginManager.roomServerPort = channelInfo.port;
                    String token = LobbyManager.Instance.token;
                    ArrayList list = new ArrayList();
                    list.Add(token);
                    list.Add(channelInfo.id);

                    LobbyManager.Instance.currChannel = channelInfo;

                    LobbyManager.Instance.callRemoteRoom("enterChannel", list);
                    // Stored so onEnterChannel can accept only the reply for this channel.
                    chanelID = channelIDX;

                    break;
                }
            }
        }

        void onChannelAvaliable(ArrayList para)
        {
            // para[0] is the channel id and para[1] the result code; result 1 joins, and -1, -2
            // and -3 each get their own alert.
            int channelId = (int)para[0];
            int result = (int)para[1];

            if (result == 1)
            {
                JoinChannel(channelId);

            }
            else
            {
                if (result == -1)
                {
                    ShowAlert(getStr(3138));
                }
                else if (result == -2)
                {
                    ShowAlert(getStr(3139));
                }
                else
                if (result == -3)
                {
                    string[] strs_rank = { getStr(524), getStr(525), getStr(526), getStr(527), getStr(529), getStr(528), getStr(522) };
                    foreach (ChannelInfo channelInfo in LobbyManager.Instance.LobbyChannelList)
                    {
                        if (channelInfo.id == channelId)
                        {
                            string mes = "";
                            if (channelInfo.limitMinLV > 0)
                                mes = channelInfo.limitMinLV + getStr(1875);
                            if (channelInfo.ranklimitMinLV > 0)
                            {
                                if (mes.Length > 0) mes += getStr(3140);
                                // The rank limit is split into a tier and a level: limit 7 gives
                                // tier 7/5+1 = 2 and level (7-1)%5+1 = 2; limit 5 gives tier 2,
                                // level 5; limit 30 gives tier 7, capped to 6. Since the limit is
                                // above 0, the tier is at least 1 and index 0 of strs_rank is
                                // never used.
                                int rankid = (channelInfo.ranklimitMinLV / 5 + 1);
                                if (rankid > 6) rankid = 6;
                                int ranklv = (channelInfo.ranklimitMinLV - 1) % 5 + 1;
                                mes += getStr(3141) + strs_rank[rankid] + ranklv;
                            }
                            mes += getStr(3142);
                            ShowAlert(mes);


                        }
                    }
                }
                
                    // Every result other than 1 resets the country switch, the awaited channel and
                    // the loading screen.
                    switchCountryChannel = false;
                chanelID = -1;
                CommonManager.Instance.closeLoading();
            }
        }

        void onEnterChannel(int channelID)
        {
            // A reply for another channel is ignored; either way the awaited id is reset to -1, so
            // a second reply for the same channel is also ignored.
            if (chanelID != channelID)
            {
                chanelID = -1;
                return;
            }
            chanelID = -1;

            LobbyManager.Instance.callRemoteRoom("roomList", null);

            // Country channels join the pending room only when a room id is selected and a join is
            // waiting, and otherwise request the battle report; in the plain channel branch a
            // pending create and a pending join can both run.
            if (LobbyManager.Instance.currChannel != null && LobbyManager.Instance.currChannel.countryToFightFlag)
            {
                LobbyManager.Instance.bCountryType = true;
                if (seleceRoomId > 0 && bWaiteJoinRoom)
                    JoinRoomHandler(bWaiteJoinRoomPassword);
                else
                    LobbyManager.Instance.callRemoteRoom("showCountryBattleReport", null);
            }
            else
                if (LobbyManager.Instance.ChannelType == 2)
            {
                Debug.Log("onEnterChannel_1");
                if (bWaiteJoinRoom)
                    JoinRoomHandler(bWaiteJoinRoomPassword);
            }
            else
            {
                Debug.Log("onEnterChannel_2");
                if (bWaiteCreateRoom)
                    createRoomSettingHandler();
                if (bWaiteJoinRoom)
                    JoinRoomHandler(bWaiteJoinRoomPassword);
            }
        }

        private void callBackShowRoomList(ArrayList roomlist)
        {
            // A roomID of 0 means no invited room is waiting; otherwise that room is joined with a
            // callback that ignores the password and sends its id, and roomID is reset so it is
            // joined once.
            if (roomID == 0)
                return;
            var ara = new ArrayList();
            ara.Add(roomID);         
            
            onJoinRoom(roomlist,roomID,(string pas)=>LobbyManager.Instance.callRemoteRoom("joinRoom", ara)) ;
            roomID = 0;
            JoinRoomState = true;
        }

        void callbackjoinRoom()
        {
            // A match join with a connected room server starts the game at once under a 20-second
            // loading screen; otherwise only channel type 1 moves to InRoom, and type 2 does
            // nothing here.
            if (bMatchRoom
               && LobbyManager.Instance.RoomServer.State == LobbyServerState.Connected)
            {
                waitingStartGame = true;
                LobbyManager.Instance.callRemoteRoom("startGame", null);
                CommonManager.Instance.openLoading(20f);
                CommonManager.Instance.popWord(getStr(3143), "red", 2f);
            }
            else if (LobbyManager.Instance.ChannelType == 1)
            {
                LobbyManager.Instance.State = LobbyState.InRoom;
                setGotoScene(false);
                CommonManager.Instance.closeLoading();
            }
        }

        void callbackjoinPveRoom()
        {
            // Unlike callbackjoinRoom, the match case does not check the room server connection; a
            // normal join opens the PvE room screen.
            if (bMatchRoom)
            {
                waitingStartGame = true;
                LobbyManager.Instance.callRemoteRoom("startGame", null);
                CommonManager.Instance.openLoading(20f);
                CommonManager.Instance.popWord(getStr(3143), "red", 2f);
            }
            else
            {
                GotoUISync(LobbyState.pveRoom, 0.3f, true);
                CommonManager.Instance.closeLoading();
            }
        }

        public void onAgree()
        {
            // A leftover country flag is cleared when the current channel is not a country
            // channel, before either branch reads it.
            if (LobbyManager.Instance.bCountryType
                &&
                (LobbyManager.Instance.currChannel == null ||
              !LobbyManager.Instance.currChannel.countryToFightFlag))
                LobbyManager.Instance.bCountryType = false;
            if (MessageBoxType == ShowMessageBoxType.exitBtn)
            {
                // The exit box drops both server links and the announcements and resets the login
                // state before returning to the Login scene.
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                LoginManager.initState = LoginState.Idle;
                StartCoroutine(Loader.SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, this, "Loading"));
            }
            else if (MessageBoxType == ShowMessageBoxType.beInvite)
            {
                if (LobbyManager.Instance.RaceMatchProxy.isInRaceTeam())
                {
                    LobbyManager.Instance.callRemote("leaveRaceRoom", new ArrayList());
                }

                // In any of these six room states the current room is left (leaveRoom only when
                // RoomInfo has a creator id above 0) and the room server is disconnected before
                // the invite is followed.
                if (LobbyManager.Instance.State == LobbyState.InRoom || LobbyManager.Instance.State == LobbyState.RoomSelecting || LobbyManager.Instance.State == LobbyState.CountryRooM
                    || LobbyManager.Instance.State == LobbyState.RoomSetting || LobbyManager.Instance.State == LobbyState.CountryRoomSetting
                    || LobbyManager.Instance.State == LobbyState.pveRoom
                    )
                {
                    if (LobbyManager.Instance.RoomInfo != null && LobbyManager.Instance.RoomInfo.createCharacterId > 0)
                    {
                        LobbyManager.Instance.callRemoteRoom("leaveRoom", null);
                    }
                    LobbyManager.Instance.RoomServer.Disconnect();
                }
                // InviteType 2 enters the race, or raises an event when already in RaceGame; type
                // 1 sets the channel type from cRoom's mode and joins cRoom. Other box types only
                // get the country flag cleanup.
                if (InviteType == 2)
                {
                    if(LobbyManager.Instance.State!= LobbyState.RaceGame)
                    LobbyManager.Instance.callRemote("enterRace", null);
                    else
                     EventManager.Instance.RaiseEvent("AgreeInviteJoinRaceRoom", null, null, true);
                }
                else if (InviteType == 1)
                {
                    if (GameModeProxy.Instance.isPve(cRoom.raceType))
                        LobbyManager.Instance.ChannelType = 2;
                    else LobbyManager.Instance.ChannelType = 1;
                    onJoinRoom(cRoom, onJoinButtonClick);
                }
                CommonManager.Instance.openLoading(10f);
            }
        }
        public void onJoinRoom(ArrayList roomInfoList, long roomId, Action<string> passwordCallBack)
        {
            // Dividing by 2^38 and truncating keeps the bits above bit 37: 3*2^38 + 100 gives 3.
            int channelId = (int)(seleceRoomId / Math.Pow(2, 38));
            ClientRoom roomInfo=null;
            // The loop does not break, so if ids repeat the last matching room wins; when none
            // matches only an error is logged.
            foreach (ClientRoom cr in roomInfoList)
            {
                if (cr.roomId==roomId)
                {
                    roomInfo = cr;
                }
            }

            if (roomInfo==null)
                Debug.LogError("未找到房间");
            else
                onJoinRoom(roomInfo, passwordCallBack);
          
        }

        long nLastBeinviteTime;
        /// <summary>
        /// The room followed by an InviteType 1 invite in onAgree.
        /// </summary>
        ClientRoom cRoom;
        /// <summary>
        /// Checked by onEnterChannel before a country channel join.
        /// </summary>
        public long seleceRoomId = 0;
        LobbyServerState oldstate;

        #region setListener

        Text titleImag;
        Text titleText;
        Image _topUIGradient;

        Coroutine coroutine;

        #endregion

        public bool bLockChangeAvIcon;
        int _ChannelId;
        long _roomId;
        public int seleceChildModeId;
        public int seleceBaseModeId;
        public int selectMapId;

        Transform _GetNewThingsUI;
        Text goodsInfo;
        Text AvatarText;
        Text AvatarInfoText;
        Image goodsImage;
        Image avatarImage;
        Text goodsNoticeText;
        Text NoticeText;
        Button equipButton;
        Button equipAvatarButton;
        Button GoButton;
        long buyItemIDstorageID;
        Button popBG;
        int GotoWareHourseType;
        int GotoWareHourseTid;
        GameObject commonPanel;
        GameObject goodsPanel;
        GameObject BagsPanel;
        GameObject avatarPanel;
        GameObject PacksPanel;
        Button PacksPanelGoBtn;
        Vector3 BagsPanelVector3;

        /// <summary>
        /// Null until initBuyConfirm runs; AwakeAsync calls that only while this is null.
        /// </summary>
        Transform _buyConfirmPanel;
        Transform _RechargeUI;
        Transform _RechargePayUI;
        public Transform AlertRechargePayUI;
        public float fireTime;
        public string payInfo;
        public int amount;
        public int sendGold;
        public string product;
        public int quantity;
        public int clickIdAll;
        Transform _QuickBuyExpiredUI;
        public GameObject AlertRechargeUI;
        Button RechargeOkBtn;
        Button RechargeCancelBtn;
        Text RechargeText;
        Text PayMoneyNum;
        Text PayDiamondNum;
        /// <summary>
        /// Its Image receives the top-bar gradient sprite in loading step 0.
        /// </summary>
        GameObject obj3bg;
        Text moneyText;
        Text remainText;
        Text nowGold;
        Text priceGold;
        Text endGold;
        Transform popItemImg;
        Text popItemName;
        Text popDescription;
        Button leftArr;
        Button rightArr;
        Text popPT;
        Text popPT0;
        GameObject popGold;
        GameObject popMoney;
        GameObject line;
        Button popSayItLater;
        Button popSayYes_Money;
        Button popSayYes_Gold;
        Button recharge;
        Transform popWindow;
        GameObject LvUpUI;
        ShopInfo shopItem;
        int buyKind;
        int sellKindNum;
        int NOmoney;
        Button pay_alipay_btn;
        Transform ExpiredBuyList;
        Transform ExpiredPriceInfo;
        Transform ExpiredPriceInfoList;
        List<long> SelectExpiredList;
        List<long> ExpiredWarnList;
        Button ExpiredSelectAllButton;
        Sprite[] weaponBGsprites;
        Sprite[] AvatarTypeIcon;
        Button PopRenewBtn;
        Button PopGoldRenewBtn;
        Transform CreateNamePanel;
        InputField CreateNameInput;
        string newName;
        GameObject ShopShowWeaponRoot;
        GameObject ShopSoleWeapon;
        string ShopSoleWeaponCodename;
    }
}
