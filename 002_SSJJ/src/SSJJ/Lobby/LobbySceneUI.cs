/*
 * Runs the lobby's main screen. Awake wires the view's buttons to handlers, sets up press effects,
 * the avatar drag area and the first badge states, and subscribes eventHandler to EventManager.
 * Start drops any connected room server, resets mode selection, loads the user-info prefab,
 * redraws currency and character labels, and asks the server for data behind several badges. Most
 * handlers either ask Scene to switch to another LobbyState or send a remote call through
 * LobbyManager and open a loading overlay. The server's reply comes back as a named event in
 * eventHandler, which closes the overlay, sets flags on LobbyManager and redraws a badge or moves
 * on. Shared state lives mostly on LobbyManager.Instance and Scene, and OnDestroy unsubscribes
 * eventHandler and destroys the panels this class created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using common;
using common.net;
using APC = common.net.APC;
using SSJJ.Channel;
using SSJJ.Data;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;
using SSJJ.UI;
using SSJJ.UI.View;
using SSJJ.Utility;
using Loader;
using Loader.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;

namespace SSJJ.Lobby
{
    public partial class LobbySceneUI : MonoBehaviour
    {
        //UI
        LobbyUIView v = new LobbyUIView();
        Text FpsText;
        Button BgmBtn;
        /// <summary>
        /// Shorthand for LanguageManager.GetString, used for labels set in Awake and the resume
        /// popup text.
        /// </summary>
        string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Sampling state for updateFPS: every updateInterval seconds, fps becomes the mean of the
        /// per-frame rates summed in accum over frames, and the counters restart.
        /// </summary>
        float updateInterval = 0.5f;
        float timeLeft = 0;
        float accum = 0;
        float frames = 0;
        float fps = 0;
        /// <summary>
        /// Mirrors the CanvasGroup's blocksRaycasts; Awake clears it so the lobby ignores clicks
        /// until openBlockRaycasts runs, which Start schedules 0.2 s later.
        /// </summary>
        private bool _blocksRaycasts = true;
        public LobbyScene Scene;

        //room selecting
        Text versionText;
        ArrayList roomRandomList = new ArrayList();
        int roomCount = 0;
        int matchTimes = 0;
        bool serverConnected = false;

        /// <summary>
        /// Panels this class instantiates on demand; OnDestroy destroys TaskUI and SettingUI when
        /// they are set.
        /// </summary>
        public GameObject UserInfoUI = null;
        public GameObject TaskUI = null;
        public GameObject SettingUI = null;

        /// <summary>
        /// This component's own GameObject, set in Awake; its CanvasGroup gates input.
        /// </summary>
        private GameObject currUI;
        Button ShopBtn;
        Button changeAvatar;
        Animator changeAvAnim;

        private Button equipBtn;
        /// <summary>
        /// Reset to 0 each time CallBattleReport requests the two battle reports.
        /// </summary>
        int ShowUserInfoHandler = 0;

        private Button taskBtn;
        private Button clearButton;
        private Button exitButton;
        private Button rechargeButton;

        private Button moneyPlusIconButton;

        private Button WeaponStorageBtn;

        private Button ChannelBtn;
        private Button BotBtn;
        private Button CountryBtn;
        /// <summary>
        /// Local mode selection written by taskGotoRoom; separate from the same-named fields on
        /// Scene that onBotBtnClick and clearSelectModelId set.
        /// </summary>
        private long seleceRoomId = 0;
        private int seleceBaseModeId = 0;
        private int seleceChildModeId = 0;
        private int selectMapId = 0;//当前选择的地图Id
        private ArrayList roomInfoList;
        private Button PveBtn;
        private Button RaceBtn;
        private Button CharacterBtn;
        private Button WelfareBtn;
        private Button ArtifactBtn;
        private Button ActivityBtn;
        public float speed = 300f;
        private Text NameText;
        private Text ExpText;
        private Text LvText;
        private Canvas headCanvas;

        private GameObject weapon;
        private string weaponBundleAssetName;
        private AssetBundle weaponBundle;
        private Button AvatarUp;
        private Button AvatarDown;
        private Button AvatarLeft;
        private Button AvatarRight;
        private Button AvatarFar;
        private Button AvatarNear;

        private Button AvatarTunerL;
        private Button AvatarTunerR;

        private Button SettingButton;
        private bool bcheckWeapon = true;
        private int todayOnlineTime = 0;
        /// <summary>
        /// Set to Shop only when the shop button had to request shop info first; the ShopInfoOK
        /// event checks it before opening the shop view.
        /// </summary>
        private LobbyState hereState = LobbyState.Idle;
        /// <summary>
        /// Delay in seconds handed to Scene.GotoUISync by the handlers that also fire the exit
        /// animation.
        /// </summary>
        private float Delaytime = 0.3f;

        private GameObject AnnounceUI;
        private Button WeaponUlockBtn;
        private Button RankBtn;
        private Button friendBtn;
        private Image messageAlert;
        private Text talkMsg;
        private Text charName;
        private Text charLv;
        private GameObject FcmIcon;
        //按键的动画
        private bool isPlay = false;
        /// <summary>
        /// State for RandomPlayEffect: lastPlay is when the last highlight started, PlayDelay the
        /// wait before the next one, and playNow which mode button is highlighted (0 channel, 1
        /// race, 2 PvE).
        /// </summary>
        private float lastPlay = 0;
        private float PlayDelay = 10;
        private int playNow = 0;

        /// <summary>
        /// Animator trigger hashes computed once in Awake and reused by playPressed and
        /// closePressed.
        /// </summary>
        private int pressedKey;
        private int normalKey;

        private Button mailBtn;
        private Image redPoint;
        private Text mailCountText;

        private Button serviceBtn;
        private Button informationBtn;

        private Button MasteryBtn;
        private GameObject huoxin;
        private DragEventHandler dragHandler;
        private Button SigninBtn;
        private Image GoldBGImage;
        private Text GoldText;
        private Image GPBGImage;
        private Text GPText;
        private Image MoneyBGImage;
        private Text MoneyText;
        /// <summary>
        /// Avatar-change coroutine; onChangeAvatarClick stops the previous one before starting a
        /// new one, so two never run together.
        /// </summary>
        private Coroutine Cor;
        private Animator UiAni;

        private int activityFlag = 0;
        /// <summary>
        /// Set when the mail button sends its request; oncallbackGetMailList opens the mail view
        /// only while this is true and then clears it, so mail replies not started by that button
        /// do not open the view.
        /// </summary>
        private bool isMailClick = false;
        /// <summary>
        /// Ad page created by ShowAdUI; OnDestroy destroys it.
        /// </summary>
        private GameObject AdPageUI;
        /// <summary>
        /// Chat window from the latest openTalkUI call; while it is null, personal and team
        /// messages from other players light messageAlert.
        /// </summary>
        private GameObject talkUIObj;

        /// <summary>
        /// Runs before Start. v.Init must come first because every later lookup reads members that
        /// it fills. After that, the method wires all buttons, applies online-config switches and
        /// sets the initial badge and preview states.
        /// </summary>
        public void Awake()
        {
            v.Init(this);
            ++LobbyManager.lobbySceneCount;
            if (LobbyManager.lobbySceneCount < 1)
            {
                LobbyManager.Instance.callRemote("getFriendMailList", null);
            }

            // The coroutine is hosted on this MonoBehaviour, so Unity stops it if this object is
            // destroyed.
            StartCoroutine(ActivityProxy.checkActivitiesIsOK());

            hereState = LobbyState.Idle;
            currUI = base.gameObject;
            // Input stays blocked until openBlockRaycasts, so clicks cannot reach buttons while
            // Start is still setting up the avatar and camera.
            _blocksRaycasts = false;
            currUI.GetComponent<CanvasGroup>().blocksRaycasts = _blocksRaycasts;
            pressedKey = Animator.StringToHash("Pressed");
            normalKey = Animator.StringToHash("Normal");

            // Paired with the unsubscribe in OnDestroy; without that, the manager would keep
            // calling this component after it is destroyed.
            EventManager.Instance.Event += eventHandler;


            ChannelBtn = v.btnChannelBtn;
            BotBtn = v.btnBotBtn;
            PveBtn = v.btnPveBtn;
            RaceBtn = v.btnRaceBtn;
            CountryBtn = v.btnCountryBtn;

            // Lambdas wrap the handlers because they take an optional checkCallback parameter,
            // which a no-argument UnityAction cannot bind directly; it always takes its default
            // false here.
            ChannelBtn.onClick.AddListener(() => 
            {
                onChannelButtonClick();
            });
            BotBtn.onClick.AddListener(() => 
            {
                onBotBtnClick();
            });
            RaceBtn.onClick.AddListener(() =>
            {
                onRaceBtn();
            });
            CountryBtn.onClick.AddListener(() => 
            {
                onCountryBtnClick();
            });
            PveBtn.onClick.AddListener(() => 
            {
                OnClickPve();
            });

            // On non-PC channels the world_battle switch in the lobby config gates the country
            // button. When off, the button is greyed with ColorGrayMaterial and a click only pops
            // a localized notice. When on, it gets its default material and the normal handler.
            // RemoveAllListeners in both branches drops the listener added above, so a click never
            // fires twice.
            if (!(ChannelManager.CurrentChannel is Channel_PC))
            {
                bool IsOpen = OnlineConfigManager.GetBool("world_battle", "lobby");
                Image countryText = v.goCountryBtn.transform.FindChild("text").gameObject.GetComponent<Image>();

                // Child 0 of the country button is shown only while the feature is open.
                v.btnCountryBtn.transform.GetChild(0).gameObject.SetActive(IsOpen);
                Material mat = AssetManager.GetMaterial("Scenes/scene_lobby_asset", "ColorGrayMaterial");

                if (!IsOpen)
                {
                    v.imgCountryBtn.material = mat;
                    countryText.material = mat;

                    v.btnCountryBtn.onClick.RemoveAllListeners();
                    v.btnCountryBtn.onClick.AddListener(() =>
                        {
                            CommonManager.Instance.popWordY(LanguageManager.GetString(3632), -100);
                        });
                }
                else
                {
                    v.imgCountryBtn.material = v.imgCountryBtn.defaultMaterial;
                    countryText.material = v.imgCountryBtn.defaultMaterial;
                    v.btnCountryBtn.onClick.RemoveAllListeners();
                    v.btnCountryBtn.onClick.AddListener(() =>
                    {
                        onCountryBtnClick();
                    });
                }
            }

            Debug.Log("country world :" + (OnlineConfigManager.GetBool("world_battle", "lobby") == true ? 1 : 0));

            // Gives the three mode buttons the scale-on-press animation that RandomPlayEffect also
            // plays on its own.
            setNewEffect(ChannelBtn.gameObject);
            setNewEffect(PveBtn.gameObject);
            setNewEffect(RaceBtn.gameObject);

            // The broadcast banner starts hidden; openBroadcast shows it only while a message
            // scrolls.
            broadCastBg = v.imgbroadCastBg;
            broadCastBg.enabled = false;

            BroadCastText = v.txtBroadCastText;
            BroadCastText.text = "";
            BroadCastText.enabled = false;

            taskBtn = v.btnTaskBtn;
            ActivityBtn = v.btnActivityBtn;
            SettingButton = v.btnSettingBtn;
            SettingButton.onClick.AddListener(onSettingButtonClick);
            // The task button opens the task view, and the activity button below runs the
            // announcement flow.
            taskBtn.onClick.AddListener(() => 
            {
                onActivityButtonClick();
            });
            ActivityBtn.onClick.AddListener(AnnounceBtnClick);

            // Only the reference is stored here; Start adds the recharge listener to this button.
            rechargeButton = v.btnMoneyIcon;

            moneyPlusIconButton = v.btnMoneyPlusIcon;
            // The plus icon opens the recharge panel and is shown only when the pay switch in the
            // lobby config is on.
            moneyPlusIconButton.onClick.AddListener(onRechargeUIPanel);
            moneyPlusIconButton.transform.gameObject.SetActive(OnlineConfigManager.GetBool("pay", "lobby"));
            bool isopen = OnlineConfigManager.GetBool("pay", "lobby");
            Debug.Log("quick_login=OnlineConfigManager==0000002==" + isopen);

            // Adds a soft mask to the GP icon, shaped by its parent's sprite texture and scaled to
            // the parent's rect. The path is looked up by name, so renaming that hierarchy makes
            // this line throw.
            Transform GP1 = transform.Find("Top/Topright/GP/Image");
            SoftMaskScript m_script13 = GP1.gameObject.AddComponent<SoftMaskScript>();

            m_script13.MaskArea = GP1.GetComponent<RectTransform>();
            m_script13.maskScalingRect = GP1.transform.parent.GetComponent<RectTransform>();
            m_script13.AlphaMask = GP1.transform.parent.GetComponent<Image>().sprite.texture;

            RankBtn = v.btnRankBtn;
            RankBtn.onClick.AddListener(onRankClick);

            mailBtn = v.btnMailBtn;
            mailBtn.onClick.AddListener(onClickMail);
            // The mail button's count label and red dot are filled in by UnreadMailCount.
            mailCountText = mailBtn.transform.Find("num").GetComponent<Text>();
            redPoint = mailBtn.transform.Find("redpoint").GetComponent<Image>();
            // Shown only for the four channel types listed; onServiceBtn sends SDK messages only
            // for those same types.
            serviceBtn = UIUtility.FindButton("ServiceBtn", onServiceBtn);
            serviceBtn.gameObject.SetActive(ChannelManager.CurrentChannel is Channel_Melrenia ||
                                              ChannelManager.CurrentChannel is Channel_Vietnam ||
                                              ChannelManager.CurrentChannel is Channel_Melrenia_UC ||
                                              ChannelManager.CurrentChannel is Channel_Apple);
            informationBtn = UIUtility.FindButton("InformationBtn", openInformation);
            informationBtn.transform.FindChild("text (1)").GetComponent<Text>().text = getStr(3853);
            // The information button stays hidden unless the webview section of the online config
            // has an isopen key, and then follows that key's boolean.
            if (!OnlineConfigManager.Contains("isopen", "webview"))
            {
                informationBtn.gameObject.SetActive(false);
            }
            else
            {
                informationBtn.gameObject.SetActive(OnlineConfigManager.GetBool("isopen", "webview"));
            }
            charName = v.txtcharName;
            charLv = v.txtcharLv;

            FcmIcon = v.goFcmIcon;
            // Hides the icon and shifts its siblings left to close the gap (see closeFcmIcon).
            closeFcmIcon();

            // The right-side buttons swap two child visuals on press: child 1 is shown while held
            // and child 0 otherwise.
            Action<GameObject> onRightBtnDownEffect = (go) =>
            {
                go.transform.GetChild(1).gameObject.SetActive(true);
                go.transform.GetChild(0).gameObject.SetActive(false);
            };

            Action<GameObject> onRightBtnUpEffect = (go) =>
                {
                    go.transform.GetChild(0).gameObject.SetActive(true);
                    go.transform.GetChild(1).gameObject.SetActive(false);
                };

            WelfareBtn = v.btnWelfareBtn;
            WeaponStorageBtn = v.btnWeaponStorageBtn;
            ShopBtn = v.btnShopBtn;


            List<Button> right_btn_list = new List<Button>() { WelfareBtn, WeaponStorageBtn, ShopBtn };

            WelfareBtn.onClick.AddListener(onClickWelfare);
            WeaponStorageBtn.onClick.AddListener(onWeaponStorage);
            ShopBtn.onClick.AddListener(onShopButtonClick);

            // These press callbacks run next to onClick and change only visuals.
            foreach (var btn in right_btn_list)
            {
                UIEventListener.Get(btn.gameObject).onDown += (go) => { onRightBtnDownEffect(go); };
                UIEventListener.Get(btn.gameObject).onUp += (go) => { onRightBtnUpEffect(go); };
            }

            Image ImgDrag = v.imgAvatarDrag;

            // The handler type is found by name through AssemblyManager and attached at runtime.
            // TalkUI, AdPageUI, userInfoUI and LobbySettingUI are attached the same way.
            Type dragHandlerType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.UI.DragEventHandler");
            dragHandler = ImgDrag.gameObject.AddComponent(dragHandlerType) as DragEventHandler;

            // Pressing the drag area calls Scene.drag, and dragging rotates the avatar through
            // spinfree.
            dragHandler.onPress.AddListener(drag);
            dragHandler.OnDragEvent.AddListener(spinfree);

            changeAvatar = v.btnchangeAvatar;
            changeAvatar.onClick.AddListener(onChangeAvatarClick);
            // Animator on the change-avatar button; its triggers follow Scene.currentGroupIndex in
            // Start and onChangeAvatarClick.
            changeAvAnim = changeAvatar.transform.GetComponent<Animator>();

            // The left-side buttons show their child 0 only while held down.
            Action<GameObject> onClickDownLeftBtnDown = (go) =>
                {
                    go.transform.GetChild(0).gameObject.SetActive(true);
                };

            Action<GameObject> onClickDownLeftBtnUp = (go) =>
                {
                    go.transform.GetChild(0).gameObject.SetActive(false);
                };

            equipBtn = v.btnequipBtn;
            equipBtn.onClick.AddListener(onEquipButtonClick);
            UIEventListener.Get(equipBtn.gameObject).onDown += (go) => { onClickDownLeftBtnDown(go); };
            UIEventListener.Get(equipBtn.gameObject).onUp += (go) => { onClickDownLeftBtnUp(go); };

            friendBtn = v.btnFriendsBtn;
            friendBtn.onClick.AddListener(clickfriend);
            UIEventListener.Get(friendBtn.gameObject).onDown += (go) => { onClickDownLeftBtnDown(go); };
            UIEventListener.Get(friendBtn.gameObject).onUp += (go) => { onClickDownLeftBtnUp(go); };

            MasteryBtn = v.btnMasteryBtn;
            MasteryBtn.onClick.AddListener(openMastery);
            UIEventListener.Get(MasteryBtn.gameObject).onDown += (go) => { onClickDownLeftBtnDown(go); };
            UIEventListener.Get(MasteryBtn.gameObject).onUp += (go) => { onClickDownLeftBtnUp(go); };

            CharacterBtn = v.btnCharacterBtn;
            CharacterBtn.onClick.AddListener(CallBattleReport);
            UIEventListener.Get(CharacterBtn.gameObject).onDown += (go) => { onClickDownLeftBtnDown(go); };
            UIEventListener.Get(CharacterBtn.gameObject).onUp += (go) => { onClickDownLeftBtnUp(go); };

            v.btnTeamBtn.onClick.AddListener(openTeam);
            UIEventListener.Get(v.goTeamBtn).onDown += (go) => { onClickDownLeftBtnDown(go); };
            UIEventListener.Get(v.goTeamBtn).onUp += (go) => { onClickDownLeftBtnUp(go); };

            Debug.Log("LobbySceneUI come 5");

            ArtifactBtn = v.btnArtifactBtn;
            ArtifactBtn.onClick.AddListener(onClickArtifact);

            Button btnTalkBtn = v.btnTalkBtn;
            btnTalkBtn.onClick.AddListener(openTalkUI);

            // Child 1 of the talk button is the unread alert image, hidden until a message or the
            // friend proxy turns it on.
            messageAlert = btnTalkBtn.transform.GetChild(1).GetComponent<Image>();
            talkMsg = v.txttalkMsg;
            messageAlert.enabled = false;
            // The preview starts with the newest cached chat message; index msg_count - 1 is read
            // only when the cache is not empty.
            int msg_count = LobbyManager.Instance.talkProxy.messageCache.Count;
            if (msg_count > 0)
                addmessage(LobbyManager.Instance.talkProxy.messageCache[msg_count - 1]);
            else
                talkMsg.text = string.Empty;
            // The friend proxy's unread flag sets the starting alert state, and addmessage or the
            // unread check below may turn it on again.
            if (LobbyManager.Instance.friendProxy != null)
            {
                messageAlert.enabled = LobbyManager.Instance.friendProxy.unReadFlag;
            }

            UiAni = GetComponent<Animator>();

            // EffectParent must exist in the scene. Its second child is switched on here, and that
            // child's children 2 and 3 are shown only when NewDeviceManager.DeviceLevel is at
            // least 2.
            huoxin = GameObject.Find("EffectParent").transform.GetChild(1).gameObject;
            huoxin.SetActive(true);
            if (NewDeviceManager.DeviceLevel < 2)
            {
                huoxin.transform.GetChild(2).gameObject.SetActive(false);
                huoxin.transform.GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                huoxin.transform.GetChild(2).gameObject.SetActive(true);
                huoxin.transform.GetChild(3).gameObject.SetActive(true);
            }

            // The service label gets a channel-specific localized string; other channels keep the
            // text from the prefab.
            if (ChannelManager.CurrentChannel is Channel_Melrenia || ChannelManager.CurrentChannel is Channel_Melrenia_UC)
            {
                v.txtservice_text.text = getStr(401);
            }
            else if (ChannelManager.CurrentChannel is Channel_Vietnam)
            {
                v.txtservice_text.text = getStr(2502);
            }

            // Computes the badges from data LobbyManager already holds; Start later asks the
            // server for fresher data for several of them.
            FriendApplyRedPoint();
            RefreshActivityPoint();
            MasteryRedPoint();

            CheckWelfareRedpoint();
            CheckArtifact();

            // An unread message held by the talk proxy replaces the preview set above.
            if (LobbyManager.Instance.talkProxy.hasUnReadMessage)
            {
                addmessage(LobbyManager.Instance.talkProxy.unReadMessage);
            }

            CommonManager.Instance.closePopScrollText();

        }

        void drawBack()
        {
            Scene.drawBack();
        }

        void drag()
        {
            Scene.drag();
        }

        /// <summary>
        /// Turns the avatar about the vertical axis by the drag's horizontal delta, one degree per
        /// unit, and sets pitch and roll to 0. For example, a yaw of 90 and a 15-unit drag to the
        /// right give 75.
        /// </summary>
        void spinfree(Vector2 vc2)
        {
            float time = Time.deltaTime * speed;
            float Y = Scene.AvatarDjd.transform.rotation.eulerAngles.y;

            Quaternion targetChar = Quaternion.Euler(0, Y - vc2.x, 0);

            Scene.AvatarDjd.transform.rotation = targetChar;


        }

        /// <summary>
        /// Unity calls this after Awake for the same object, so mailCountText and redPoint are set
        /// by then; the mail badge is refreshed each time the lobby UI becomes active.
        /// </summary>
        void OnEnable()
        {
            UnreadMailCount();
        }

        /// <summary>
        /// Counts mails whose readFlag is 0 and shows the count capped at 50: 73 unread shows 50,
        /// while 0 unread clears the text and hides the dot. A null mailProxy counts as no mail.
        /// </summary>
        void UnreadMailCount()
        {
            int num = 0;
            if (null == LobbyManager.Instance.mailProxy)
            {
                mailCountText.text = "";
                redPoint.enabled = false;
            }
            else
            {
                foreach (MailBean tmpBean in LobbyManager.Instance.mailProxy.mailList)
                {
                    if (tmpBean.readFlag == 0)
                    {
                        ++num;
                    }
                }
                if (num > 0)
                {
                    if (num > 50)
                    {
                        num = 50;
                    }
                    mailCountText.text = num.ToString();
                    redPoint.enabled = true;
                }
                else
                {
                    mailCountText.text = "";
                    redPoint.enabled = false;
                }
            }
        }

        //给一些按钮添加刷新效果
        void setNewEffect(GameObject go)
        {
            // The press scales the button instead of using the generic effect, and routes press
            // and release into the Animator triggers and the visibility of child 0.
            PressDownEffect effect = PressDownEffect.Get(go);
            effect.effectFlag = false;
            effect.scaleFlag = true;
            effect.onPress.AddListener(() => { playPressed(go); });
            effect.onUp.AddListener(() => { closePressed(go); });
        }

        /// <summary>
        /// Expects go to carry an Animator with Pressed and Normal triggers and to have at least
        /// one child.
        /// </summary>
        void playPressed(GameObject go)
        {
            go.GetComponent<Animator>().SetTrigger(pressedKey);
            go.transform.GetChild(0).gameObject.SetActive(true);
        }

        void closePressed(GameObject go)
        {
            go.GetComponent<Animator>().SetTrigger(normalKey);
            go.transform.GetChild(0).gameObject.SetActive(false);
        }

        //画金币，钻石，魔石
        void drawGolgNum()
        {
            // The six widgets are found once, on the first call, and cached; GoldBGImage being
            // null is what marks the lookup as not yet done.
            if (GoldBGImage == null)
            {
                Transform tmpTransform = transform.Find("Top/Topright").transform;

                GoldBGImage = tmpTransform.Find("GoldBG").GetComponent<Image>();
                GoldText = tmpTransform.Find("GoldText").GetComponent<Text>();

                GPBGImage = tmpTransform.Find("GPBG").GetComponent<Image>();
                GPText = tmpTransform.Find("GPText").GetComponent<Text>();

                MoneyBGImage = tmpTransform.Find("MoneyBG").GetComponent<Image>();
                MoneyText = tmpTransform.Find("MoneyText").GetComponent<Text>();
            }

            int gold_ = LobbyManager.Instance.userInfo.gold;
            int gp_ = LobbyManager.Instance.userInfo.gp;
            int money_ = LobbyManager.Instance.userInfo.money;

            GoldText.text = gold_.ToString();
            GPText.text = gp_.ToString();
            MoneyText.text = money_.ToString();

            // Each background is sized to its text's preferred width plus 90, at a fixed height of
            // 59; a text 60 wide gets a 150 x 59 background.
            GoldBGImage.rectTransform.sizeDelta = new Vector2(GoldText.preferredWidth + 90, 59);
            GPBGImage.rectTransform.sizeDelta = new Vector2(GPText.preferredWidth + 90, 59);
            MoneyBGImage.rectTransform.sizeDelta = new Vector2(MoneyText.preferredWidth + 90, 59);
        }

        void clickfriend()
        {
            // Plays the exit animation alongside a delayed switch to the Friend view, as the
            // equip, mail and mastery buttons also do.
            Scene.playBtnSound(BtnSounds.MainClick);
            Scene.GotoUISync(LobbyState.Friend, Delaytime);
            PlayExitAnimaotion();

        }

        //打开充值界面
        void onRechargeUIPanel()
        {
            Debug.Log("openRechargeUIPanel()==before");
            Debug.Log("openRechargeUIPanel()==return");

            // Goes through LobbyManager.Instance.Scene instead of the Scene field.
            LobbyManager.Instance.Scene.openRechargeUIPanel();

            Debug.Log("openRechargeUIPanel()==after");
        }

        /// <summary>
        /// Restarts Scene.changAvatar with 0.2 and fires the button animation that matches
        /// Scene.currentGroupIndex: 2 fires RtoB, 1 fires BtoR, and any other value fires no
        /// trigger.
        /// </summary>
        private void onChangeAvatarClick()
        {
            Scene.playBtnSound(BtnSounds.MainClick);

            if (Cor != null)
                StopCoroutine(Cor);

            Cor = StartCoroutine(Scene.changAvatar(0.2f));
            switch (Scene.currentGroupIndex)
            {
                case 2:
                    changeAvAnim.SetTrigger("RtoB");
                    break;
                case 1:
                    changeAvAnim.SetTrigger("BtoR");
                    break;
            }
        }

        private void onSettingButtonClick()
        {
            LoadLobbySettingUI();
        }


        /// <summary>
        /// Unsubscribes first, then tears down what this class created. The step counter records
        /// how far the try block got, so a NullReferenceException, for example from
        /// CommonManager.Instance, is logged with the last step reached instead of escaping
        /// OnDestroy.
        /// </summary>
        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
            if (AdPageUI != null)
                Destroy(AdPageUI);

            int step = 0;
            try
            {
                if (huoxin != null)
                    huoxin.SetActive(false);
                step = 1;
                if (TaskUI != null)
                    Destroy(TaskUI);
                step = 2;

                step = 3;
                if (SettingUI != null)
                    Destroy(SettingUI);
                step = 4;

                CommonManager.Instance.closeLoading();
            }
            catch (NullReferenceException)
            {
                Debug.Log("null, step = " + step);
            }
        }

        /// <summary>
        /// Handles the getRaceState reply list; an empty list does nothing. A negative data[0] is a
        /// refusal: -1 builds an alert from the time fields in data[2] to data[5], -3 an alert
        /// carrying data[6], and -2 an alert with data[1] as the minimum level. When data[0] is 1
        /// and data[7] is true, Scene.resumeObj is shown as a popup with localized text 1846.
        /// </summary>
        private void processBackData(ArrayList data)
        {
            if (data.Count == 0) return;
            string msg;
            // The -1 test stands apart from the -3/-2 chain, but a single status value can match
            // only one of the three.
            if ((int)data[0] < 0)
            {
                if (((int)data[0]) == -1)
                {
                    string open_str = data[2].ToString() + "点" + ((((int)data[4])) == 0 ? "" : (((int)data[3]).ToString() + "分"));
                    string close_str = data[4].ToString() + "点" + ((((int)data[4])) == 0 ? "" : (((int)data[5]).ToString() + "分"));
                    msg = "天梯联赛开放时间为每天" + open_str + "到" + close_str + "，请准时参加";
                    Scene.ShowAlert(msg);
                }
                if (((int)data[0]) == -3)
                {
                    msg = "服务器炸了 " + data[6];
                    Scene.ShowAlert(msg);
                }
                else if (((int)data[0]) == -2)
                {
                    msg = "等级太低，不让你进，最低等级" + (((int)data[1]));
                    Scene.ShowAlert(msg);
                }
            }
            else
            {
                if (((int)data[0]) == 1)
                {
                    // The unboxing casts throw InvalidCastException if an element is not the boxed
                    // type expected, for example data[7] not being a bool.
                    bool isok = (bool)data[7];
                    if (isok)
                    {
                        Debug.Log("resumeRaceGame!! %%%%%%%%%%%%%%");
                        Scene.resumeObj.SetActive(true);
                        Scene.showPopUpUI(Scene.resumeObj.transform.GetChild(0).transform);
                        Scene.resumeText.text = getStr(1846);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the task's mode rule and its parent rule in gameModelProxy, then stores the
        /// pair. Both branches end with seleceBaseModeId = vo.parentId and seleceChildModeId =
        /// TaskModelType; for example, task mode 12 with parent 5 stores 5 and 12. An id that is
        /// not a GameModeRuleVO in the proxy gives null, and reading parentId then throws.
        /// </summary>
        public void taskGotoRoom(int TaskModelType)
        {
            GameModeRuleVO vo = LobbyManager.Instance.gameModelProxy[TaskModelType] as GameModeRuleVO;
            GameModeRuleVO pvo = LobbyManager.Instance.gameModelProxy[vo.parentId] as GameModeRuleVO;

            int gotoModelType = 0;
            int gotoBaseModel = 0;
            int gotoChildModel = 0;
            if (pvo.Virtual)   //如果任务为简单模式 则为pvp模式
            {
                gotoModelType = TaskModelType;
                gotoBaseModel = 0;
                seleceChildModeId = gotoModelType;
                gotoChildModel = gotoModelType;
                seleceBaseModeId = vo.parentId;
            }
            else   //名场面和单挑赛等不限制武器的模式
            {
                gotoModelType = vo.parentId;
                gotoChildModel = TaskModelType;

                seleceBaseModeId = gotoModelType;
                seleceChildModeId = gotoChildModel;
                gotoChildModel = TaskModelType;
            }
            seleceChildModeId = gotoChildModel;
        }

        /// <summary>
        /// Single dispatcher for EventManager events, matched by name. Each branch redraws a
        /// widget, closes the loading overlay opened by the handler that sent the request, or moves
        /// to another state. The type of args depends on the event name and is cast without checks.
        /// </summary>
        void eventHandler(string name, object args)
        {
            // Any currency change, or a login, redraws all three currency labels together.
            if (name == "changeGold" || name == "changeGP" || name == "changeMoney" || name == "LoginSuccess")
            {
                drawGolgNum();
            }
            
            else if (name == "OnShowCountryBattleReport")
            {
                // Switches to the country lobby at once and clears the loading overlay.
                LobbyManager.Instance.Scene.GotoUISync(LobbyState.CountryLobby, 0);
                CommonManager.Instance.closeLoading();
            }
            else if (name == "lvChanged")
            {
                charLv.text = "Lv : " + LobbyManager.Instance.userInfo.lv;
            }
            else if (name == "onGetWeaponStorgae")
            {
                GotoWeaponStorage();
            }
            else if (name == "oncallbackGetMailList")
            {
                // Only a reply to the mail button's own request opens the mail view.
                if (isMailClick)
                {
                    CommonManager.Instance.closeLoading();
                    GotoMail();
                    isMailClick = false;
                }
            }
            else if (name == "ShopInfoOK")
            {
                // Finishes a shop open that onShopButtonClick had to defer until shop info
                // arrived.
                if (hereState == LobbyState.Shop)
                {
                    PlayExitAnimaotion();
                    Scene.GotoUISync(LobbyState.WeaponShop2, Delaytime);
                }
            }
            else if (name == "getRaceState")
            {
                // processBackData shows any alert first. The state change below runs only when the
                // status is not negative and data[7] is false: it clears the loading overlay, sets
                // RaceGame and asks Scene to move on.
                var backData = args as ArrayList;
                Debug.Log("getRaceState !!!%%#$%#$^#^");
                processBackData(backData);
                if (backData.Count == 0)
                    return;
                int state = (int)backData[0];
                if (state < 0)
                    return;
                bool isGaming = (bool)backData[7];
                if (isGaming) return;
                CommonManager.Instance.closeLoading();
                LobbyManager.Instance.State = LobbyState.RaceGame;
                Scene.setGotoScene(false);

            }
            else if (name == "callbackGetMyRank")
            {
                Scene.GotoUISync(LobbyState.Rank, 0);
            }
            else if (name == "addChatMessage")
            {
                // A chat message from the talk proxy replaces the one-line preview.
                Message msg = args as Message;
                addmessage(msg);
            }
            else if (name == "hasUnReadMessage")
            {
                messageAlert.enabled = true;
            }
            else if (name == "buySucceed")
            {
                int[] get_goods_num = args as int[];
                // args is an int[] with at least five items; the chat window opens in mode 4 only
                // when item 4 is 3 and item 0 is 91.
                if (get_goods_num[4] == 3 && get_goods_num[0] == 91)
                {
                    this.openTalkUI(4);
                }
            }
            else if (name == "callbackFcmHandler")
            {
                CommonManager.Instance.closeLoading();
                // args is the result as a string, and 1 hides the icon; int.Parse throws on null
                // or non-numeric text.
                int result = int.Parse(args as string);
                if (result == 1)
                {
                    closeFcmIcon();
                }
            }
            else if (name == "ChangeFcmIcon")
            {
                // Shows child 1 of the icon; closeFcmIcon hides the whole icon again.
                FcmIcon.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (name == "onGetOldUserGift")
            {
                return;
            }
            else if (name == "addMail")
            {
                UnreadMailCount();
            }
            else if (name == "KFLoginSuccess")
            {
                CommonManager.Instance.closeLoading();
            }
            else if (name == "KFLoginFailed")
            {
                CommonManager.Instance.closeLoading();
            }
            else if (name == "updateFriendMail")
            {
                FriendApplyRedPoint();
            }
            else if (name == "RefreshActivity")
            {
                RefreshActivityPoint();
            }
            else if(name == "callBackRenewals")
            {
                CommonManager.Instance.openNotify("恭喜您续费成功，可前往仓库装备使用");
            }
            else if (name == "LobbyScrollText")
            {
                // Starts a scroll; openBroadcast drops the text at once if another message is
                // still scrolling.
                StartCoroutine(openBroadcast(args as string));
            }
            else if (name == "onGetOclockChestsInfo")
            {
                // The flag is cleared, then set when any comma-separated entry in parameters[0] is
                // exactly "0": "1,0,1" gives true and "1,1" gives false. The welfare badge is then
                // redrawn.
                LobbyManager.Instance.OclockChestsFlag = false;
                common.net.APC sc_apc = (common.net.APC)args;
                string str = sc_apc.parameters[0].ToString();
                string[] strArr = str.Split(',');
                for (int i = 0; i < strArr.Length; i++)
                {
                    if(strArr[i].Equals("0") == true)
                    {
                        LobbyManager.Instance.OclockChestsFlag = true;
                        break;
                    }
                }

                CheckWelfareRedpoint();
            }
            else if (name == "onGetDaySurpriseWeaopnListInfo")
            {
                CommonManager.Instance.closeLoading();
                common.net.APC sc_apc = (common.net.APC)args;
                // parameters[1] is parsed as a bool and parameters[2] as a count, and the flag is
                // true only when the bool is true and the count is 15 or more. For example, true
                // with 14 gives false.
                bool comInSign = bool.Parse(sc_apc.parameters[1].ToString());
                int signNum = int.Parse(sc_apc.parameters[2].ToString());
                if (signNum >= 15 && comInSign == true)
                {
                    LobbyManager.Instance.daySurpriseFlag = true;
                }
                else
                {
                    LobbyManager.Instance.daySurpriseFlag = false;
                }

                CheckWelfareRedpoint();
            }
            else if (name == "startRaceGame")
            {
                ArrayList info = args as ArrayList;
                string ip = (string)info[0];
                // The second port is port + 51. Example: 7000 gives 7051. The last argument is
                // 10000.
                int port = Convert.ToInt32(info[1]);
                // Session values for the battle server are stored on LoginManager before Connect
                // runs; info items 2 to 6 give the room id, user id, timestamp, sign and scene id
                // in that order.
                LoginManager.RoomID = Convert.ToInt64(info[2]);
                LoginManager.UserID = Convert.ToInt64(info[3]);
                LoginManager.TimeStamp = (string)info[4];
                LoginManager.IsTestLogin = false;
                LoginManager.Sign = (string)info[5];
                LoginManager.SceneID = (int)info[6];
                LoginManager.IsTestLogin = false;
                //进入战斗倒数程序加载
                BattleGameManager.Instance.Server.Connect(ip, port, port + 51, 10000);
                // Entry 7 of LobbyManager's race callback list is set once the connect call has
                // been made.
                LobbyManager.Instance.raceCallBackStateList[7] = true;
            }
            else if (name == "onGetArtifactGoodsInfo")
            {
                common.net.APC sc_apc = (common.net.APC)args;
                // A null, empty or "0" cost falls back to 10000. The casting flag turns true when
                // the balance from getSuipianBalance reaches the cost; for example, a cost of
                // 10000 with 12000 held gives true. int.Parse throws if the cost is not numeric.
                string cost = sc_apc.parameters[1].ToString();
                LobbyManager.Instance.artifactCastingFlag = false;
                if (string.IsNullOrEmpty(cost) || cost == "0")
                {
                    cost = "10000";
                }
                if (int.Parse(cost) <= getSuipianBalance())
                {
                    LobbyManager.Instance.artifactCastingFlag = true;
                }
                CheckArtifact();
            }
            else if (name == "artifact_pieces_check")
            {
                CheckArtifact();
            }
            else if (name == "GuideEvent")
            {
                ProcessGuideEvent((GuideEvent)args);
            }
            else if(name == "team_receiveInviteJoinTeam")
            {
                // parameters[0] must be a boxed int, and parameters[1] and [2] supply the two
                // names for the prompt. Accept replies 1 and reject replies 0 through
                // InviteResult, and either choice closes the panel and its mask.
                APC sc_apc = args as APC;
                int cid = (int)sc_apc.parameters[0];
                string username = sc_apc.parameters[1].ToString();
                string teamname = sc_apc.parameters[2].ToString();

                string str = string.Format("玩家 {0} 邀请你加入战队 {1} ，是否同意加入战队？", username, teamname);

                CommonManager.Instance.OpenMask();
                CommonManager.Instance.open2ButtonPanel(str, "同意", "拒绝", () => {
                    InviteResult(cid, 1);
                    close2ButtonPanel();
                }, () => {
                    InviteResult(cid, 0);
                    close2ButtonPanel();
                });
            }
            else if(name == "team_receiveChangeTeamleader")
            {
                // Same two-button flow as the team invite, but the answer goes through
                // ChangeTeamleaderResult; only parameters[0] and [1] feed the reply and the
                // prompt.
                APC sc_apc = args as APC;
                int cid = (int)sc_apc.parameters[0];
                string oldteamname = sc_apc.parameters[1].ToString();
                string newteamname  = sc_apc.parameters[2].ToString();

                string str = string.Format("战队队长{0}，任命您为新任队长，望你努力把战队做强做大！", oldteamname);

                CommonManager.Instance.OpenMask();
                CommonManager.Instance.open2ButtonPanel(str, "同意", "拒绝", () => {
                    ChangeTeamleaderResult(cid, 1);
                    close2ButtonPanel();
                }, () => {
                    ChangeTeamleaderResult(cid, 0);
                    close2ButtonPanel();
                });
            }
        }

        /// <summary>
        /// Returns the amount of the first stored stack whose tid is 129, or 0 if there is none;
        /// only that one stack is counted.
        /// </summary>
        private int getSuipianBalance()
        {
            int suipianAmount = 0;
            foreach (KeyValuePair<long, StorageBean> item in LobbyManager.Instance.userInfo.stuffs)
            {
                if (item.Value.tid == 129)  //碎片
                {
                    suipianAmount = item.Value.amount;
                    break;
                }
            }
            return suipianAmount;
        }

        /// <summary>
        /// Closes the two-button panel and the mask that eventHandler opened together with it.
        /// </summary>
        private void close2ButtonPanel()
        {
            CommonManager.Instance.close2ButtonPanel();
            CommonManager.Instance.CloseMask();
        }

        /// <summary>
        /// Sends [cid, ret] to the server, where ret is 1 for accept and 0 for refuse, as chosen in
        /// eventHandler.
        /// </summary>
        private void InviteResult(int cid, int ret)
        {
            ArrayList data = new ArrayList();
            data.Add(cid);
            data.Add(ret);
            LobbyManager.Instance.callRemote("inviteJoinTeamResult", data);
        }

        private void ChangeTeamleaderResult(int cid, int ret)
        {
            ArrayList data = new ArrayList();
            data.Add(cid);
            data.Add(ret);
            LobbyManager.Instance.callRemote("changeTeamleaderResult", data);
        }

        /// <summary>
        /// The welfare dot shows when any of these holds: signFlag is positive, CheckCouldReSignin
        /// returns 2, or either of the two flags that eventHandler sets from server replies is
        /// true.
        /// </summary>
        void CheckWelfareRedpoint()
        {
            bool hasNew = false;
            if (LobbyManager.Instance.signFlag > 0 || LobbyManager.Instance.signInProxy.CheckCouldReSignin() == 2)
                hasNew = true;
            if (LobbyManager.Instance.daySurpriseFlag == true)
                hasNew = true;
            if (LobbyManager.Instance.OclockChestsFlag == true)
                hasNew = true;

            GameObject redpoint = v.btnWelfareBtn.transform.Find("redpoint").gameObject;
            redpoint.SetActive(hasNew);
        }

        /// <summary>
        /// The artifact dot shows when a login or online piece reward is flagged, or when
        /// eventHandler found enough pieces to cover the casting cost.
        /// </summary>
        void CheckArtifact()
        {
            bool hasNew = false;
            if (LobbyManager.Instance.artifactLoginGetSuipianFlag == true || LobbyManager.Instance.artifactOnlineGetSuipianFlag == true)
                hasNew = true;
            if(LobbyManager.Instance.artifactCastingFlag)
                hasNew = true;

            GameObject redpoint = ArtifactBtn.transform.Find("redpoint").gameObject;
            redpoint.SetActive(hasNew);
        }

        /// <summary>
        /// Hides the icon and moves the parent's first three children 60 units left. The shift adds
        /// to their current position, so each call moves them another 60; Awake calls it once, and
        /// a callbackFcmHandler result of 1 calls it again.
        /// </summary>
        void closeFcmIcon()
        {
            FcmIcon.SetActive(false);
            Transform weaponTransform = FcmIcon.transform.parent;
            for (int i = 0; i < 3; i++)
            {
                weaponTransform.GetChild(i).GetComponent<RectTransform>().anchoredPosition3D += new Vector3(-60f, 0, 0);
            }

        }
   
        /// <summary>
        /// Builds the rich-text preview line: a green channel tag, then for world, private and team
        /// messages the sender in a blue colour and a colon before the content, while system
        /// messages show only content. The message type is compared with MessageType names through
        /// ToString.
        /// </summary>
        void addmessage(Message msg)
        {
            string end = @"</color>";
            string headBef = "<color=";
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append(@"<color=green>");
            if (msg.type == MessageType.current.ToString())
            {
                builder.Append("[世界]");
                builder.Append(end);
                builder.Append(headBef);
                builder.Append(@"#62b5e0>");
                builder.Append(msg.fromUser); builder.Append(end);
                builder.Append(':');
                builder.Append(msg.getContent(false));
            }
            else if (msg.type == MessageType.system.ToString())
            {
                builder.Append("[系统]");
                builder.Append(end);
                builder.Append(msg.getContent(true));
            }
            else if (msg.type == MessageType.personal.ToString())
            {
                // Private and team messages from other players light the alert only while no chat
                // window has been opened.
                if (talkUIObj == null)
                {
                    if (msg.fromUser != LobbyManager.Instance.userInfo.playerName)
                        messageAlert.enabled = true;
                }

                builder.Append("[私聊]");
                builder.Append(end);
                builder.Append(headBef);
                builder.Append(@"#62b5e0>");
                builder.Append(msg.fromUser); builder.Append(end);
                builder.Append(':');
                builder.Append(msg.getContent(false));
            }
            else if (msg.type == MessageType.team.ToString())
            {
                if (talkUIObj == null)
                {
                    if (msg.fromUser != LobbyManager.Instance.userInfo.playerName)
                        messageAlert.enabled = true;
                }

                builder.Append("[战队]");
                builder.Append(end);
                builder.Append(headBef);
                builder.Append(@"#62b5e0>");
                builder.Append(msg.fromUser); builder.Append(end);
                builder.Append(':');
                builder.Append(msg.getContent(false));
            }
            talkMsg.text = (builder.ToString());
        }

        private void onEquipButtonClick()
        {
            Scene.playBtnSound(BtnSounds.MainClick);

            PlayExitAnimaotion();
            Scene.GotoUISync(LobbyState.WareHouse, Delaytime);
        }

        /// <summary>
        /// Uses channel type 1, clears the room info, sets Scene's base mode to 1004 and child mode
        /// to 2003, and asks it to match a global room with those same ids. Unlike the other mode
        /// buttons, it opens no loading overlay.
        /// </summary>
        private void onBotBtnClick(bool checkCallback = false)
        {
            LobbyManager.Instance.ChannelType = 1;

            LobbyManager.Instance.clearRoomInfo();

            Scene.seleceBaseModeId = 1004;
            Scene.seleceChildModeId = 2003;
            Scene.bMatchRoom = true;

            Scene.matchGlobalRoom(2003, 1004, 0, 40);
        }

        private void onChannelButtonClick(bool checkCallback = false)
        {
            // Uses channel type 1, clears the room info and switches straight to room selection
            // with no delay.
            Scene.playBtnSound(BtnSounds.Model);

            LobbyManager.Instance.ChannelType = 1;

            LobbyManager.Instance.clearRoomInfo();

            CommonManager.Instance.openLoading(0.5f);

            LobbyManager.Instance.Scene.GotoUISync(LobbyState.RoomSelecting, 0);
        }
      
        /// <summary>
        /// If shop info is already loaded, the shop opens after the exit animation. Otherwise the
        /// method records the Shop state and requests the info, and the ShopInfoOK event finishes
        /// the switch.
        /// </summary>
        private void onShopButtonClick()
        {
            Scene.playBtnSound(BtnSounds.Shop);

            if (LobbyManager.Instance.shopinfos.Count > 0)
            {
                PlayExitAnimaotion();
                Scene.GotoUISync(LobbyState.WeaponShop2, Delaytime);
            }
            else
            {
                hereState = LobbyState.Shop;
                LobbyManager.Instance.initShopInfo();
            }
        }

        /// <summary>
        /// Does nothing for Idle. For any other state it pushes Idle on Scene, sets the target
        /// state and defers setGotoScene by 0.4 s through Invoke, which depends on the method name
        /// delayJump matching.
        /// </summary>
        void jump2Other(LobbyState st)
        {
            if (st == LobbyState.Idle) return;
            PlayExitAnimaotion();
            Scene.pushState(LobbyState.Idle);
            LobbyManager.Instance.State = st;
            Invoke("delayJump", 0.4f);
        }

        void delayJump()
        {
            Scene.setGotoScene(false);
        }

        /// <summary>
        /// Fires the exit trigger on this object's Animator, which Awake cached.
        /// </summary>
        public void PlayExitAnimaotion()
        {
            UiAni.SetTrigger("exit");
        }

        /// <summary>
        /// Runs after Awake. It disconnects any connected room server and clears the current
        /// channel, reloads the channel list, resets both country flags, and starts loading the
        /// UserInfoUI prefab so showUserInfos can create the panel later.
        /// </summary>
        public void Start()
        {
            if(LobbyManager.Instance.RoomServer.State == SSJJ.Server.LobbyServerState.Connected)
            {
            LobbyManager.Instance.RoomServer.Disconnect();
            LobbyManager.Instance.currChannel = null;
            }

            Scene.getChannelList();

            Scene.switchCountryChannel = false;

            LobbyManager.Instance.bCountryType = false;

            Scene.ChangeLobbyBGImg();

            // Kept in a field because showUserInfos reads its asset, so the user-info panel
            // depends on Start having run.
            UserInfoRequest = Scene.bundle.LoadAssetAsync<GameObject> ("UserInfoUI");  

            drawGolgNum();

            Scene.closeBG();
            StartCoroutine(Scene.refreshLobbyAatar());
            this.OpenCharCamare();
            Scene.openAvatarDjd(true);
            // Input is unblocked 0.2 s later, after the avatar, camera and 3D weapon calls above.
            Invoke("openBlockRaycasts", 0.2f);
            Scene.check3DweaponView(false);
            // Puts the change-avatar button in the idle pose for the current group: 2 fires BIdle,
            // 1 fires RIdle, and any other value leaves it unchanged.
            switch (Scene.currentGroupIndex)
            {
                case 2:
                    changeAvAnim.SetTrigger("BIdle");
                    break;
                case 1:
                    changeAvAnim.SetTrigger("RIdle");
                    break;
            }
            
              charName.text = LobbyManager.Instance.userInfo.playerName;
              charLv.text = "Lv :" + LobbyManager.Instance.userInfo.lv;
            // The recharge listener is added here, once, because Start runs once per component.
            rechargeButton = v.btnMoneyIcon;
            if (rechargeButton != null)
                rechargeButton.onClick.AddListener(onRechargeUIPanel);

            OnStartPopUp();

            // An exception in any badge refresh is logged, and the mode reset and resume-button
            // setup below still run; the calls after the failing one in this block are skipped.
            try
            {
                everydayTaskRedPoint();
                unlockRedPoint();
                TreasureChestPoint();
                DaySurprisePoint();
                ArtifactPoint();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            clearSelectModelId();

            // RemoveAllListeners stops Scene's shared cancel button from gathering one more
            // listener on each lobby entry.
            Scene.resumeCancelBtn.onClick.RemoveAllListeners();
            Scene.resumeCancelBtn.onClick.AddListener(()=> 
            {
                Scene.playBtnSound(BtnSounds.Back);
                Scene.resumeObj.SetActive(false);
                Scene.closePopUpUI();
            });
        }

     
        
        /// <summary>
        /// Shows at most one popup at start, in this order: the lobby guide; the ad page, if not
        /// turned off for today, not yet shown this run and the list is not empty; the
        /// expired-items warning; and the welfare view when signFlag is exactly 1.
        /// </summary>
        void OnStartPopUp()
        {
            if (CheckLobbyGuide()) return;
            else if (!AdPageProxy.Ins.TodayDontShowAgain && !AdPageProxy.Ins.HasShowThisTime && AdPageProxy.Ins.adlist != null && AdPageProxy.Ins.adlist.Count > 0)
                ShowAdUI();
            else if (LobbyManager.Instance.warehouseProxy.StorageExpiredWarn.Count > 0)
            {
                LobbyManager.Instance.Scene.openBuyExpired();
            }
            else
                if (LobbyManager.Instance.signFlag == 1)
                    onClickWelfare();
        }



        void ShowAdUI()
        {
            // Marked as shown before the page is created, so later lobby entries in this run skip
            // the ad.
            AdPageProxy.Ins.HasShowThisTime = true;
            AdPageUI = Instantiate(AssetManager.GetGameObject("Scenes/scene_lobby_asset","AdPageUI"));
            Type TalkUIType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.AdPageUI");
            var did = AdPageUI.AddComponent(TalkUIType) as AdPageUI;
        }
        
        /// <summary>
        /// Clears Scene's mode and map selection and empties its map touch list, so each lobby
        /// entry starts with nothing selected.
        /// </summary>
        void clearSelectModelId()
        {
            Scene.seleceBaseModeId = 0;
            Scene.seleceChildModeId = 0;
            Scene.selectMapId = 0;
            Scene.defultMapId = 0;
            Scene.mapTouchItemList.Clear();
        }

        /// <summary>
        /// Invoked by name from Start; the guard leaves the CanvasGroup alone on repeat calls.
        /// </summary>
        public void openBlockRaycasts()
        {
            if (!_blocksRaycasts)
            {
                _blocksRaycasts = true;
                currUI.GetComponent<CanvasGroup>().blocksRaycasts = _blocksRaycasts;
            }
        }

        public void OpenCharCamare()
        {
            Scene.OpenCharCamare();
        }

        // Update is called once per frame
        public void Update()
        {
            // Escape asks the channel SDK to quit only on channels that report an exit window.
            if (Input.GetKeyDown(KeyCode.Escape) && ChannelManager.CurrentChannel.hasExitWindow)
            {
                ChannelManager.CurrentChannel.SendSDKMessage("Quit", "");
            }

            RandomPlayEffect();
        }


        /// <summary>
        /// Cycles an idle highlight over the three mode buttons. Once idle and past the delay, it
        /// picks a new 2 to 5 s delay, advances playNow by 1 or 2 modulo 3 (so the same button
        /// never plays twice in a row) and presses that button. About 0.67 s (60/90) later it
        /// releases the button. For example, playNow 2 plus 2 gives 1, the race button. The first
        /// press comes once Time.time passes 10.
        /// </summary>
        void RandomPlayEffect()
        {
            if (!isPlay && lastPlay + PlayDelay < Time.time)
            {
                PlayDelay = UnityEngine.Random.Range(2f, 5f);
                lastPlay = Time.time;
                playNow += UnityEngine.Random.Range(1, 3);
                playNow = playNow % 3;
                if (playNow == 0)
                    playPressed(ChannelBtn.gameObject);
                else if (playNow == 1)
                    playPressed(RaceBtn.gameObject);
                else
                    playPressed(PveBtn.gameObject);

                isPlay = true;
            }
            if (isPlay && Time.time > lastPlay + 60.0f / 90)
            {
                isPlay = false;
                if (playNow == 0)
                    closePressed(ChannelBtn.gameObject);
                else if (playNow == 1)
                    closePressed(RaceBtn.gameObject);
                else
                    closePressed(PveBtn.gameObject);
            }
        }

        /// <summary>
        /// Adds the instantaneous rate timeScale/deltaTime every frame; when timeLeft reaches 0,
        /// fps becomes the average and a new 0.5 s window starts. Three frames at rates 60, 50 and
        /// 40 give 50.
        /// </summary>
        void updateFPS()
        {
            timeLeft -= Time.deltaTime;
            accum += Time.timeScale / Time.deltaTime;
            ++frames;

            // Interval ended - update GUI text and start new interval
            if (timeLeft <= 0.0)
            {
                fps = accum / frames;
                timeLeft = updateInterval;
                accum = 0f;
                frames = 0;
            }

        }

        /// <summary>
        /// Sends enterRace and opens a 1.5 s loading overlay; any state change waits for a server
        /// event.
        /// </summary>
        public void onRaceBtn(bool checkCallback = false)
        {
            Scene.playBtnSound(BtnSounds.Model);

            CommonManager.Instance.openLoading(1.5f);

            LobbyManager.Instance.callRemote("enterRace", null);
        }

        /// <summary>
        /// The optional time is passed through as the GotoUISync delay to the Task view.
        /// </summary>
        public void onActivityButtonClick(float time = 0)
        {
            LoadTaskUI(time);
        }

        public void OnClickBag()
        {
            Scene.playBtnSound(BtnSounds.MainClick);

            // Pushes Idle on Scene before leaving for the bag, as jump2Other also does.
            Scene.pushState(LobbyState.Idle);
             PlayExitAnimaotion();
            Scene.GotoUISync(LobbyState.Bag, Delaytime);
        }

        public void gotoWeaponUnlock()
        {
        }

        /// <summary>
        /// Opens chat in mode 3 when the unread alert is lit, otherwise in mode 0.
        /// </summary>
        public void openTalkUI()
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            if (messageAlert.enabled)
                openTalkUI(3);
            else
                openTalkUI(0);
        }

        /// <summary>
        /// Clears the alert, creates TalkUI from the lobby bundle, attaches its component by name,
        /// hands it Scene and the mode, and pops it as a window from its first child. Each call
        /// creates a new instance and overwrites talkUIObj.
        /// </summary>
        public void openTalkUI(int type, int cid = 0)
        {
            messageAlert.enabled = false;
            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_lobby_asset");
            talkUIObj = Instantiate(bundle.LoadAsset("TalkUI")) as GameObject;
            Type TalkUIType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.TalkUI");
            var did = talkUIObj.AddComponent(TalkUIType) as TalkUI;
            did.setPos(0);
            did.Scene = Scene;
            did.init(type, cid);

            CommonManager.Instance.closeBlur();
            CommonManager.Instance.popWindow(talkUIObj.transform.GetChild(0));
        }

        /// <summary>
        /// Only sends the request; the onGetWeaponStorgae event later switches to the storage view.
        /// </summary>
        public void onWeaponStorage()
        {
            Scene.playBtnSound(BtnSounds.MainClick);

            LobbyManager.Instance.callRemote("getWeaponStorageInfo", null);
            CommonManager.Instance.openLoading(2f);
        }
        void onClickWelfare()
        {
            Scene.GotoUISync(LobbyState.Welfare, 0);
        }

        /// <summary>
        /// Points artifactId at openArtifactId before switching, so the view opens on that
        /// artifact.
        /// </summary>
        public void onClickArtifact()
        {
            LobbyManager.Instance.artifactProxy.artifactId = LobbyManager.Instance.artifactProxy.openArtifactId;
            Scene.GotoUISync(LobbyState.Artifact, 0);
        }

        public void onClickWeaponShop2()
        {
            Scene.GotoUISync(LobbyState.WeaponShop2, 0);
        }

        /// <summary>
        /// The exit animation starts at once. On first use this creates the mail proxy; otherwise
        /// it sends the number of mails already held with getMailList. isMailClick lets
        /// oncallbackGetMailList open the mail view when the reply arrives.
        /// </summary>
        void onClickMail()
        {
            Scene.playBtnSound(BtnSounds.MainClick);

            PlayExitAnimaotion();
            if (null == LobbyManager.Instance.mailProxy)
            {
                LobbyManager.Instance.initMailProxy();
            }
            else
            {
                ArrayList mailReq = new ArrayList();
                mailReq.Add(LobbyManager.Instance.mailProxy.mailList.Count);
                LobbyManager.Instance.callRemote("getMailList", mailReq);
            }
            isMailClick = true;
            CommonManager.Instance.openLoading(3f);
        }

        public void GotoWeaponStorage()
        {
            Scene.GotoUISync(LobbyState.WeaponStorage, 0);
        }
        public void GotoMail()
        {
            Scene.GotoUISync(LobbyState.Mail, Delaytime);
        }

        /// <summary>
        /// Requests the player's rank for RankType.RACE_INTEGRAL with a second argument of 1;
        /// callbackGetMyRank then switches to the Rank view.
        /// </summary>
        public void onRankClick()
        {
            Scene.playBtnSound(BtnSounds.MainClick);

            ArrayList reqMyRank = new ArrayList();
            reqMyRank.Add(RankType.RACE_INTEGRAL);
            reqMyRank.Add(1);
            LobbyManager.Instance.callRemote("getMyRank", reqMyRank);

            CommonManager.Instance.openLoading(2f);
        }

        /// <summary>
        /// Fetches sign-in info if missing, sets the Activity state, plays the top UI close
        /// animation and asks Scene to go on with a one-element parameter array holding 0.
        /// </summary>
        public void AnnounceBtnClick()
        {
            Scene.playBtnSound(BtnSounds.MainClick);

            if (LobbyManager.Instance.signInProxy.signinInfo == null)
            {
                LobbyManager.Instance.getSignInBean();
            }
            LobbyManager.Instance.State = LobbyState.Activity;

            Scene.PlayTopUICloseAni();

            int[] n;

            int[] dfg = new int[1];
            n = dfg;
            Scene.setGotoScenePara(n);

            Scene.setGotoScene(false);
        }


        //跳指定场景
        void switchIU()
        {
            Scene.setGotoScene(false);
        }

        //登录
        private void onLoginButtonClick()
        {
        }

        private void onLoginButtonClick2()
        {
        }

        private void onLoginButtonClick3()
        {
        }

        private void onClearButtonClick()
        {
        }

        /// <summary>
        /// Disconnects the lobby server, sets the Login state and asks Scene to move there through
        /// switchIU.
        /// </summary>
        private void onExitButtonClick()
        {
            SSJJ.Manager.LobbyManager.Instance.Server.Disconnect();

            SSJJ.Manager.LobbyManager.Instance.State = LobbyState.Login;

            switchIU();
        }

        public void EnableButtons(bool enable)
        {
        }

        /// <summary>
        /// Uses channel type 1 and sets switchCountryChannel before quick-joining from the lobby
        /// channel list; Start clears the flag on the next lobby entry.
        /// </summary>
        private void onCountryBtnClick(bool checkCallback = false)
        {
            LobbyManager.Instance.ChannelType = 1;
            LobbyManager.Instance.clearRoomInfo();
            Scene.switchCountryChannel = true;

            Scene.quickJoinChannel(LobbyManager.Instance.LobbyChannelList, LobbyManager.Instance.ChannelType, 0);

            CommonManager.Instance.openLoading(1.0f);
        }

        private void AccountFlagClick()
        {
            LobbyManager.Instance.callRemote("getAccountFlags", null);
        }

        /// <summary>
        /// Sends both battle-report requests, then builds the user-info panel in a coroutine
        /// without waiting for their replies.
        /// </summary>
        private void CallBattleReport()
        {
       
            Scene.playBtnSound(BtnSounds.MainClick);

            ShowUserInfoHandler = 0;

            LobbyManager.Instance.callRemote("showCharacterBattleReport", null);
            LobbyManager.Instance.callRemote("showSingleBattleReport", null);

            StartCoroutine(showUserInfos());
        }

        /// <summary>
        /// Opens a 10 s loading overlay and waits a frame, then instantiates the prefab from
        /// Start's request and waits another frame. It toggles the Canvas off and on, attaches
        /// userInfoUI by name, hands it Scene, this component and the two unlock flags, and closes
        /// the overlay.
        /// </summary>
        public IEnumerator showUserInfos()
        {
            CommonManager.Instance.openLoading(10f);
            yield return null;
            UserInfoUI = Instantiate(UserInfoRequest.asset as GameObject);
            yield return null;

            UserInfoUI.GetComponent<Canvas>().enabled = false;
            UserInfoUI.GetComponent<Canvas>().enabled = true;

            Type UserInfoType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.userInfoUI");
            var customedComponent = UserInfoUI.AddComponent(UserInfoType) as userInfoUI;

            customedComponent.Scene = Scene;
            customedComponent.lobbySceneUI = this;
            customedComponent.unlock1OK = unlock1OK;
            customedComponent.unlock2OK = unlock2OK;

            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// The daily task request and the switch to the Task view are made together; the view does
        /// not wait for the reply.
        /// </summary>
        public void LoadTaskUI(float time = 0)
        {
            LobbyManager.Instance.callRemote("getDailyTaskInfo",null);
            Scene.GotoUISync(LobbyState.Task, time);
        }

        //打开大厅设置
        void LoadLobbySettingUI()
        {
            // The 10 s overlay covers the creation in showLobbySettingUI, which closes it one
            // frame later.
            SSJJ.Manager.CommonManager.Instance.openLoading(10f);
            StartCoroutine(showLobbySettingUI());
        }

        /// <summary>
        /// Creates the settings canvas from Scene.bundle1, renders it through Scene.MainCamera,
        /// attaches LobbySettingUI by name and links it back to Scene and this component; OnDestroy
        /// destroys SettingUI.
        /// </summary>
        public IEnumerator showLobbySettingUI()
        {
            SettingUI = Instantiate(Scene.bundle1.LoadAsset("LobbySettingCanvas") as GameObject);
            SettingUI.GetComponent<Canvas>().worldCamera = Scene.MainCamera;

            Type CloudSetType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.LobbySettingUI");
            var customedComponent = SettingUI.AddComponent(CloudSetType) as LobbySettingUI;

            customedComponent.Scene = Scene;
            customedComponent.lobbySceneUI = this;
            yield return null;

            CommonManager.Instance.closeLoading();
        }

        //铜牌赛初级求练
        void OnClickPve(bool checkCallback = false)
        {
            // Uses channel type 2, where the battle, bot and country buttons use 1, then switches
            // to the PvE room after the usual delay.
            Scene.playBtnSound(BtnSounds.Model);

            LobbyManager.Instance.ChannelType = 2;
            LobbyManager.Instance.clearRoomInfo();
            CommonManager.Instance.openLoading(0.5f);
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.pveRoom, Delaytime);
        }


        public void OnTrainFieldBtn()
        {
            // Closes the top UI, sets TrainField as the state and asks Scene to go there behind a
            // 2 s overlay.
            Scene.PlayTopUICloseAni();
            CommonManager.Instance.openLoading(2f);
            LobbyManager.Instance.State = LobbyState.TrainField;
            LobbyManager.Instance.Scene.setGotoScene(false);
        }


        /// <summary>
        /// Opens a 3 s loading overlay, then for three of the channel types sends GotoKFHelp with
        /// the channel's KFUserData, and for the remaining one sends ShowUserInfo. Awake hides this
        /// button on every other channel.
        /// </summary>
        void onServiceBtn()
        {
            CommonManager.Instance.openLoading(3);
            if (ChannelManager.CurrentChannel is Channel_Melrenia
                || ChannelManager.CurrentChannel is Channel_Melrenia_UC
                || ChannelManager.CurrentChannel is Channel_Apple)
            {
                ChannelManager.CurrentChannel.SendSDKMessage("GotoKFHelp", ChannelManager.CurrentChannel.KFUserData);
            }
            else if (ChannelManager.CurrentChannel is Channel_Vietnam)
            {
                ChannelManager.CurrentChannel.SendSDKMessage("ShowUserInfo", "");
            }
        }

        /// <summary>
        /// Lights the task badge if any daily task with a positive id has completeNums at least
        /// equal to its ConditionValue in the taskperday table and has not had its reward taken.
        /// For example, 5 of 5 done with isGetedReward 0 lights it. The loop stops at the first
        /// match; with no task data the badge keeps its current state.
        /// </summary>
        void everydayTaskRedPoint()
        {
            if (LobbyManager.Instance.CDTaskBean == null || LobbyManager.Instance.CDTaskBean.dailyTaskArr == null)
                return;
            Hashtable taskTable = LobbyManager.Instance.tpDataList["taskperday"] as Hashtable;
            foreach (DailyTaskData task_bean in LobbyManager.Instance.CDTaskBean.dailyTaskArr)
            {
                if (task_bean.taskId > 0)
                {
                    Hashtable taskDetailTable = taskTable[task_bean.taskId] as Hashtable;
                    int needCompleteNums = Convert.ToInt32(taskDetailTable["ConditionValue"]);
                    bool isComplete = task_bean.completeNums >= needCompleteNums;
                    bool isGeted = task_bean.isGetedReward > 0;
                    if (isComplete && !isGeted)
                    {
                        taskBtn.transform.Find("redpoint").gameObject.SetActive(true);
                        return;
                    }
                }
            }
            taskBtn.transform.Find("redpoint").gameObject.SetActive(false);
        }

        /// <summary>
        /// Set only in unlockRedPoint and never reset in this class; showUserInfos hands both to
        /// the user-info panel.
        /// </summary>
        bool unlock1OK = false;
        bool unlock2OK = false;

        /// <summary>
        /// Entries whose unlock value is 3 set unlock1OK when the template kind is 1 and unlock2OK
        /// otherwise; either one lights the character badge.
        /// </summary>
        void unlockRedPoint()
        {
            var weapon_unlock = TplManager.Instance.getWeaponUnlockMap();
            foreach (var wup in LobbyManager.Instance.weaponUnlocks)
            {
                if (wup.Value == 3)
                {
                    if (weapon_unlock[wup.Key].kind != 1)
                        unlock2OK = true;
                    else
                        unlock1OK = true;
                }
            }

            CharacterBtn.transform.Find("redpoint").gameObject.SetActive(unlock2OK || unlock1OK);
        }

        void openMastery()
        {
            // Fires the exit animation, then switches to the Mastery view after Delaytime.
            PlayExitAnimaotion();

            Scene.GotoUISync(LobbyState.Mastery, Delaytime);
        }

        void openTeam()
        {
            Scene.GotoUISync(LobbyState.Team, 0);
        }

        void openInformation()
        {
            Scene.GotoUISync(LobbyState.Information, 0);
        }

        /// <summary>
        /// Lit when the mail proxy holds any friend mail; reads LobbyManager.Instance.mailProxy
        /// directly.
        /// </summary>
        void FriendApplyRedPoint()
        {
            GameObject point = friendBtn.transform.Find("redpoint").gameObject;

            if (LobbyManager.Instance.mailProxy.getFriendMail().Count > 0)
                point.SetActive(true);
            else
                point.SetActive(false);
        }
        /// <summary>
        /// Only sends the request; onGetOclockChestsInfo sets the flag and redraws the welfare
        /// badge.
        /// </summary>
        void TreasureChestPoint()
        { 
            LobbyManager.Instance.callRemote("getOclockChestsInfo", null);
        }
        /// <summary>
        /// Only sends the request; onGetDaySurpriseWeaopnListInfo sets daySurpriseFlag and redraws
        /// the welfare badge.
        /// </summary>
        void DaySurprisePoint()
        {
            LobbyManager.Instance.callRemote("getDaySurpriseWeaopnListInfo", null);
        }

        /// <summary>
        /// The reply to getArtifactGoodsInfo arrives as onGetArtifactGoodsInfo, which compares the
        /// cost with the pieces held and redraws the artifact badge.
        /// </summary>
        void ArtifactPoint()
        {
            ArrayList param = new ArrayList();
            //玩家拥有的神器商品信息的碎片商品Id
            param.Add(LobbyManager.Instance.artifactProxy.openArtifactId);
            LobbyManager.Instance.callRemote("getArtifactGoodsInfo", param);
            //登录每日领取情况 和 每日在线领取情况
            LobbyManager.Instance.artifactProxy.GetPiecesInfo();
        }
        /// <summary>
        /// Lit if any entry in activityOK has the value 1; the loop stops at the first such entry.
        /// </summary>
        void RefreshActivityPoint()
        {
            GameObject point = ActivityBtn.transform.Find("redpoint").gameObject;

            foreach (KeyValuePair<int, int> item in LobbyManager.Instance.activityProxy.activityOK)
            {
                if (item.Value == 1)
                {
                    point.SetActive(true);
                    return;
                }
            }
            point.SetActive(false);
        }

        /// <summary>
        /// A PlayerPrefs value of 1 lights the badge; a missing key reads as 0 and leaves it off.
        /// </summary>
        void MasteryRedPoint()
        {
            GameObject mastery_red_point = MasteryBtn.transform.Find("redpoint").gameObject;

            if(PlayerPrefs.GetInt("MasteryRedpoint") == 1)
                mastery_red_point.SetActive(true);
            else
                mastery_red_point.SetActive(false);
        }

        //打开公告
        IEnumerator openBroadcast(string str)
        {
            // Scrolls one broadcast across the banner: the text starts at x = 576 and moves left
            // 100 units per second until x passes minus its preferred width, then the banner
            // hides. A 400-wide text travels 976 units, about 9.8 s. A message that arrives while
            // one is scrolling is dropped, not queued.
            float broadCastTextW,NextTimeSendX;
            RectTransform broadCastTextRectTransform;
            Vector3 move;

            if(BroadcastRunning == true)
                yield break;

            BroadcastRunning = true;

            BroadCastText.enabled = true;
            broadCastBg.enabled = true;

            BroadCastText.text = str;

            broadCastTextW = BroadCastText.preferredWidth;

            broadCastTextRectTransform = BroadCastText.rectTransform;

            broadCastTextRectTransform.anchoredPosition3D = new Vector3(576f, 0, 0);

            move = new Vector3(-100F, 0, 0);

            while (broadCastTextRectTransform.anchoredPosition3D.x>-broadCastTextW)
            {
                broadCastTextRectTransform.anchoredPosition3D += move*Time.deltaTime;
                yield return null;
            }

            BroadCastText.text = "";
            BroadCastText.enabled = false;
            BroadcastRunning = false;
            broadCastBg.enabled = false;
        }

        /// <summary>
        /// Async load started in Start and read by showUserInfos.
        /// </summary>
        AssetBundleRequest UserInfoRequest;

        Text BroadCastText;

        Image broadCastBg;
        /// <summary>
        /// True while openBroadcast is scrolling; any other call exits at once while it is set.
        /// </summary>
        bool BroadcastRunning = false;

        /// <summary>
        /// Points the guide at the button matching the event; other events are ignored.
        /// </summary>
        void ProcessGuideEvent(GuideEvent ge)
        {
            if (GuideEvent.ShowLobbyMasteryBtn == ge)
            {
                LobbyGuideManager.Instance.OpenGuideButton(MasteryBtn.gameObject, ge);
            }
            else if(GuideEvent.ShowLobbyBattleBtn == ge)
            {
                LobbyGuideManager.Instance.OpenGuideButton(ChannelBtn.gameObject, ge);
            }
            else if (GuideEvent.ShowLobbyRaceBtn == ge)
            {
                LobbyGuideManager.Instance.OpenGuideButton(RaceBtn.gameObject, ge);
            }
            else if(GuideEvent.ShowLobbyTrainingBtn == ge)
            {
                LobbyGuideManager.Instance.OpenGuideButton(v.goTrainFieldBtn, ge);
            }
        }

        /// <summary>
        /// Checks the guide steps in order and starts the first that applies, returning true so
        /// OnStartPopUp shows nothing else. VersionCompatible is always called first, and it
        /// toggles the training and bot buttons as a side effect.
        /// </summary>
        bool CheckLobbyGuide()
        {
            if (VersionCompatible() && LobbyGuideManager.Instance.checkNewUser())
            {
                LobbyGuideManager.Instance.OpenGuide(GuideEvent.ShowLobbyNewUserInfo);
                return true;
            }
            else if (LobbyGuideManager.Instance.checkMastery())
            {
                ProcessGuideEvent(GuideEvent.ShowLobbyMasteryBtn);
                return true;
            }
            else if (LobbyGuideManager.Instance.StateNow == GuideEvent.ShowLobbyBattleBtn)
            {
                ProcessGuideEvent(GuideEvent.ShowLobbyBattleBtn);
                return true;
            }
            else if (LobbyGuideManager.Instance.CheckRace())
            {
                ProcessGuideEvent(GuideEvent.ShowLobbyRaceBtn);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Built once per process on the first non-editor, non-iOS call: the 1.3.5 threshold and
        /// the running app version.
        /// </summary>
        static AppVersion ver1_3_5;
        static AppVersion version;

        /// <summary>
        /// In the editor it returns true and leaves the buttons alone. On iOS it hides the training
        /// button, shows the bot button and returns false. On other platforms it returns true and
        /// shows only the training button when the app version is at least 1.3.5; for older
        /// versions, such as 1.3.4, it shows only the bot button and returns false.
        /// </summary>
        bool VersionCompatible()
        {
            if (PlatformManager.IsEditor)
            {
                return true;
            }
            else if (PlatformManager.IsIOS)
            {
                v.goTrainFieldBtn.gameObject.SetActive(false);
                BotBtn.gameObject.SetActive(true);
            }
            else
            {
                if (ver1_3_5 == null)
                {
                    ver1_3_5 = new AppVersion("1.3.5");
                    version = new AppVersion(Application.version);
                }
                var res = version < ver1_3_5;
                v.goTrainFieldBtn.gameObject.SetActive(!res);
                BotBtn.gameObject.SetActive(res);
                return !res;
            }

            return false;
        }
    }
}
