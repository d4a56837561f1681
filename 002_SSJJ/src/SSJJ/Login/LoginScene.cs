/*
 * Drives the game client's login screen. Awake wires the UI and creates channel-specific helpers,
 * Start applies the initial LoginState, and Update ticks the lobby and battle managers, moves the
 * parallax background and polls the wait queue. A login runs as a chain of coroutines:
 * checkUpdateNew loads the server status and copies the chosen server to LoginManager, a channel
 * account check follows, and then connectLoginServer runs. Socket callbacks only store result
 * codes, and Update raises them as events. eventHandler then follows the remote replies from time
 * sync through login, the name check and character creation to the next scene. globalServerID,
 * chosen in the server list, decides which status entry checkUpdateNew uses, and ChangeState
 * switches the main panels for each LoginState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Loader;
using Loader.Model;
using SSJJ.Utility;
using SSJJ.Battle;
using SSJJ.Lobby;
using SSJJ.Channel;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Server;
using SSJJ.Model;
using SSJJ.Scene;
using SSJJ.ImageEffects;
using System.IO;
using System.Security.Cryptography;
using System.Net;

namespace SSJJ.Login
{ 
    public class LoginScene : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it refers to the LoginScene that woke most recently.
        /// </summary>
        public static LoginScene Instance;

        #region UI
        private Text nameText;
        private Text syncTimeText;
        private Text defaultNameText;
        private InputField loginAccountInputField;

        private Text CreateNameText;

        private Text CreateNamePlaceHolderText;

        private InputField CreateNameInputField;

        private Text TravelerText;

        private Button CreateOK;
        private Button CreateCancel;

        private Button VersionButton;
        private Button BuildButton;

        private Button OKBtn;
        private Button TravelerBtn;
        private Button QQBtn;
        private Button WXBtn;
        private Button randomBtn;

        private GameObject DebugPanel;
        private GameObject LoginPanel;

        private GameObject CreateName;

        private GameObject LoadingCanvas;

        private GameObject SelectServerPanel;
        private GameObject userAgreement;
        private Button ServerBtn;
        private Button colse_btn;
        private Button CloseAgreementBtn;//关闭隐私协议按钮
        /// <summary>
        /// ServerID_hide holds the selected server's id as hidden text, ServerID_text its display
        /// number (sid) and ServerName_text its name. selectServerID and ifSelectServer both write
        /// all three.
        /// </summary>
        private Text ServerID_hide;
        private Text ServerID_text;
        private Text ServerName_text;
        private Text userAgreementBtn;

        private GameObject item_inter_1;//兴趣标签
        private GameObject item_inter_2;//兴趣标签
        //默认显示区服save
        private string ServerID_hide_xml = "";
        private string ServerID_text_xml = "";
        private string ServerName_text_xml = "";
        
        private GameObject LoginAccountPanel;
        private GameObject TravelerBtn_GO;

        private Button Server1Button;
        private Button Server2Button;
        private Button Server3Button;
        private Button Server4Button;
        private Button Server5Button;

        private Button ClearButton;
        private Button TestButton;

        private Text versionText;
        private Text buildText;
        private Text errorText;
        private Animator errorAnim;

        private Image logoImage;
        private Image serverImage;

        /// <summary>
        /// checkUpdateNew fills ServerID, ServerAddress, ServerPort and ServerStatus from the
        /// selected status entry. A ServerStatus of "1" is the only value that lets ProcessOne and
        /// ProcessFour go on to log in.
        /// </summary>
        public int ServerID = 0;
        public string ServerAddress = null;
        public int ServerPort = 0;
        public string ServerStatus = null;
        /// <summary>
        /// AccountCheckResult is 0 while a channel check runs, 1 after LoginCheckSuccess and 2 for
        /// any other end state.
        /// </summary>
        public int AccountCheckResult = 0;
        public string AccountCheckMessage = null;
        private Blur mainBlur;
        //用于通用规则对帐号进行校验的
        private GameObject activationCodeUI;
        private GameObject EditionText;
        private WDLoginManager wdManager;

        /// <summary>
        /// sprite1 holds the background layers that Update moves by tilt, and source1 their
        /// starting local positions. Each frame's offset is applied to the rest pose instead of
        /// building up.
        /// </summary>
        private Transform[] sprite1;
        private Vector3[] source1;
        /// <summary>
        /// multiPassValue is the ring buffer of the last eight accelerometer samples that
        /// LowPassFilterAccelerometer averages.
        /// </summary>
        private Vector3[] multiPassValue;
        private float[] an;

        private GameObject WaitUI;
        private Text WaitNumber;
        private Text WaitTime;
        private InputField ServerIPText;
        private GameObject CommonUI;
        private GameObject _bulletinBoard;
        private Text boardmsg;
        #endregion

        /// <summary>
        /// Polled in Update. When set, the traveler button is shown with its default layout on the
        /// next frame and the flag is cleared, so other code can request it with a plain field
        /// write.
        /// </summary>
        public bool showBtn =false;
        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        
        /**
         * 上号按钮
         * 
         * */
        private void IntoGame()
        {
            // Runs on the "IntoGame" event. It hides the helper UI, copies the game account into
            // the placeholder, the input field and defaultName, then runs ProcessTwo, whose
            // account falls back to the placeholder when nameText is empty.
            if (wdManager != null)
                wdManager.MelreniaUIControl(WDLoginManager.MelreniaUIEnum.None);
            defaultNameText.text = WDLoginManager.currentAccount.GameAccount;
            defaultName = WDLoginManager.currentAccount.GameAccount;
            loginAccountInputField.text = WDLoginManager.currentAccount.GameAccount;
            StartCoroutine(ProcessTwo());
        }
        /**
         * 登录按钮
         * 
         * */
        private void IntoLoginGame()
        {
            // Works like IntoGame but uses the numeric account ID as the name and runs
            // ProcessThree, which also passes the current account's NickName to the channel login.
            if (wdManager != null)
                wdManager.MelreniaUIControl(WDLoginManager.MelreniaUIEnum.None);
            defaultNameText.text = WDLoginManager.currentAccount.ID.ToString();
            defaultName = WDLoginManager.currentAccount.ID.ToString();
            loginAccountInputField.text = WDLoginManager.currentAccount.ID.ToString();
            Debug.Log("ChannelManager.CurrentChannel.ChannelUserID000==="+ChannelManager.CurrentChannel.ChannelUserID+"WDLoginManager.currentAccount.ID=="+WDLoginManager.currentAccount.ID);
             StartCoroutine(ProcessThree());
        }

        /// <summary>
        /// 开始游戏时Login场景的Awake
        /// </summary>
        public void Awake()
        {
            Debug.Log("Login log============================005===="+Time.realtimeSinceStartup);
            GameObject OKBtn_1 = ObjectUtility.FindObject("OKBtn");
            ObjectUtility.FindComponentInChild<UnityEngine.UI.Text>(OKBtn_1.transform, "Text").text = getStr(314);//进入游戏
            TravelerBtn_GO = ObjectUtility.FindObject("TravelerBtn");
            // The traveler button starts hidden. checkUpdateNew or the showBtn flag reveals it
            // later through ifShowTravelerBtn.
            TravelerBtn_GO.SetActive(false);
            GameObject.Find("LoginUI").transform.Find("ScreenMask").gameObject.SetActive(false);
            
            Debug.Log("#### in login scene awake");
            // Instance is set before ServerProcessOne starts, so anything that coroutine reaches
            // through LoginScene.Instance already sees this object.
            Instance = this;
            // Unity runs a started coroutine synchronously up to its first yield. The status check
            // therefore begins now and finishes on later frames while the rest of Awake keeps
            // wiring the UI.
            StartCoroutine(ServerProcessOne());

            //先强制加载language的assetbundle（不管现在是用什么语言）
            StartCoroutine(LanguageManager.LoadLanguageAsset());

            string path = FileManager.PersistentFilePath("user_data.xml");
            Debug.Log("path===="+path);

            // Each saved server field falls back to an empty string when absent.
            // executeSelectServer, called further down, needs ServerID_hide_xml to be set by then.
            if (UserDataManager.UserDataExist("ServerID_hide"))
            {
                ServerID_hide_xml = UserDataManager.GetUserData("ServerID_hide");
            }
            else
            {
                ServerID_hide_xml = "";
            }
            if (UserDataManager.UserDataExist("ServerID_text"))
            {
                ServerID_text_xml = UserDataManager.GetUserData("ServerID_text");
            }
            else {
                ServerID_text_xml = "";
            }
            if (UserDataManager.UserDataExist("ServerName_text"))
            {
                ServerName_text_xml = UserDataManager.GetUserData("ServerName_text");
            }
            else
            {
                ServerName_text_xml = "";
            }
            Debug.Log("login 1");
            // spriteNum is 14 and ks has 14 rows, so index i addresses one layer, its rest
            // position and its two gain factors.
            sprite1 = new Transform[spriteNum];
            source1 = new Vector3[spriteNum];
            // All eight samples start at (0, 0.3, 0), the same y that Update subtracts, so the
            // background starts at its rest pose before real readings fill the buffer.
            multiPassValue = new Vector3[8];
            
            for (int i = 0; i < multiPassValue.Length; i++)
                multiPassValue[i] = new Vector3(0f, 0.3f, 0f);

            an = new float[] { 0.5f, 0.35f, 0.15f };
            // Row i of ks holds the x and y gains for layer i. Negative gains move a layer against
            // the tilt and larger magnitudes move it further: row 1 at x tilt 0.1 shifts that
            // layer by -1.2 × 0.1 = -0.12.
            ks = new float[,]{
            {-0.5f, -0.5f},
            {-1.2f, -1f},
            {-1.2f, -1f},
            {-0.8f,-0.8f},
            {-0.8f,-0.8f},
            {-0.2f,-0.2f},
            {-0.2f,-0.2f},
            {-0.1f,-0.1f},
            {-0.1f,-0.1f},
            {0f,0f},
            {0.01f,0.02f},
            {0.4f,0.05f},
            {0.8f,0.15f},
            {0.1f,0.1f}
            };
            // ksK scales each row of ks per layer and is set to 1 for every layer in the loop
            // below.
            ksK = new float[14];
            Transform furtherObject = GameObject.Find("effectbg").transform.GetChild(0);
            Debug.Log("login 2");
            for (int i = 0; i < spriteNum; i++)
            {
                // Child 0 of the effect root is skipped and children 1 to 14 become the moving
                // layers. The root therefore needs at least 15 children, or GetChild throws.
                sprite1[i] = furtherObject.transform.GetChild(i + 1);
                source1[i] = sprite1[i].localPosition;
                ksK[i] = 1f;
            }

            Application.targetFrameRate = 30;

            // CommonUI survives scene loads through DontDestroyOnLoad, so a later visit to this
            // scene finds it by name instead of creating a second copy. resetCommonAsset destroys
            // it before the common bundle is reloaded.
            CommonUI = ObjectUtility.FindObject("CommonUI");
            if (CommonUI == null) {
                CommonUI = GameObject.Instantiate(AssetManager.GetGameObject("Scenes/scene_common_asset", "CommonUI")) as GameObject;
                CommonUI.name = "CommonUI";
                DontDestroyOnLoad(CommonUI);
            }
            mainBlur = ObjectUtility.FindComponent<Blur>("Main Camera");
            OKBtn = ObjectUtility.FindComponent<UnityEngine.UI.Button>("OKBtn");
            OKBtn.onClick.AddListener(onOKButtonClick);
            EditionText = GameObject.Find("EditionText");
            EditionText.SetActive(LanguageManager.currentLanguage != LanguageManager.Language.vnm);
            QQBtn = ObjectUtility.FindComponent<UnityEngine.UI.Button>("QQBtn");
            QQBtn.onClick.AddListener(onQQButtonClick_yyb);
            // Both platform buttons start hidden. channelLogin reveals them for Channel_yyb when
            // no PlatformType has been chosen.
            QQBtn.gameObject.SetActive(false);
            Debug.Log("QQBtn===============");

            WXBtn = ObjectUtility.FindComponent<UnityEngine.UI.Button>("WXBtn");
            WXBtn.onClick.AddListener(onWXButtonClick_yyb);
            WXBtn.gameObject.SetActive(false);

            randomBtn = ObjectUtility.FindComponent<UnityEngine.UI.Button>("randomBtn");
            randomBtn.onClick.AddListener(onRandomBtn);

            // 同步时间
            syncTimeText = ObjectUtility.FindComponent<Text>("syncServerTimeText");

            nameText = ObjectUtility.FindComponent<Text>("nameText");

            Server1Button = UIUtility.FindButton("Server1Button", onServer1Button);
            Server2Button = UIUtility.FindButton("Server2Button", onServer2Button);
            Server3Button = UIUtility.FindButton("Server3Button", onServer3Button);
            Server4Button = UIUtility.FindButton("Server4Button", onServer4Button);
            Server5Button = UIUtility.FindButton("Server5Button", onServer5Button);
            ClearButton = UIUtility.FindButton("ClearButton", onClearButton);
            // The manual server IP field and its connect button are wired only on PC and in the
            // editor. The last address used by onTestConnect is restored from PlayerPrefs.
            if (PlatformManager.IsPC || PlatformManager.IsEditor)
            {
                UIUtility.FindButton("Connectest", onTestConnect);
                ServerIPText = Server4Button.transform.parent.Find("ServerIP").GetComponent<InputField>();
                if (PlayerPrefs.HasKey("ServerIPinTest"))
                {
                    ServerIPText.text = PlayerPrefs.GetString("ServerIPinTest");
                }
            }
            UIUtility.FindButton("playButton", onPlayButton);
            UIUtility.FindButton("playButton1", onPlayButton1);
            UIUtility.FindButton("Language1", onLanguageButton);
            UIUtility.FindButton("Language2", onLanguageButton1);
            UIUtility.FindButton("Language0", onLanguageButton0);

            TestButton = UIUtility.FindButton("TestButton", onTestButton);

            CreateNameText = ObjectUtility.FindComponent<UnityEngine.UI.Text>("CreateNameText");

            CreateNamePlaceHolderText = UIUtility.FindText("CreateNamePlaceholder");

            CreateNameInputField = ObjectUtility.FindComponent<UnityEngine.UI.InputField>("CreateNameInputField");

            CreateOK = ObjectUtility.FindComponent<UnityEngine.UI.Button>("CreateOK");
            CreateOK.onClick.AddListener(createOkClick);
            CreateCancel = UIUtility.FindButton("CreateCancel", createCancelClick);
            DebugPanel = ObjectUtility.FindObject("DebugPanel");
            CreateName = ObjectUtility.FindObject("CreateName");
            CreateName.SetActive(false);
            LoginPanel = ObjectUtility.FindObject("LoginPanel");
            DebugPanel.SetActive(false);
            LoadingCanvas = ObjectUtility.FindObject("LoadingCanvas");
            //SelectServerPanel
            ServerID_hide = UIUtility.FindText("ServerID");//隐藏区服ID
            ServerID_text = UIUtility.FindText("ServerID_text");//区服ID编号
            ServerName_text = UIUtility.FindText("ServerName_text");//区服名称
            SelectServerPanel = ObjectUtility.FindObject("SelectServerPanel");//选择区服面板
            // The server list starts hidden. executeSelectServer fills it a few lines down and
            // picks the default server before the panel is ever opened.
            SelectServerPanel.SetActive(false);
            ServerBtn = ObjectUtility.FindComponent<UnityEngine.UI.Button>("ServerBtn");//进入区服按钮
            ServerBtn.onClick.AddListener(onSelectServerPanel);
            colse_btn = ObjectUtility.FindComponentInChild<UnityEngine.UI.Button>(SelectServerPanel.transform, "colse_btn");//关闭按钮
            colse_btn.onClick.AddListener(onColseServerPanel);
            userAgreementBtn = ObjectUtility.FindComponentInChild<UnityEngine.UI.Text>(SelectServerPanel.transform, "UserAgreementBtn");//查看更多信息
            UGUIEventListener.Get(userAgreementBtn.gameObject).onClick = openUserAgreement;

            item_inter_1 = ObjectUtility.FindObjectInChild(SelectServerPanel.transform, "item_inter_1");//按照兴趣推荐
            UGUIEventListener.Get(item_inter_1).onClick = openTips;
            item_inter_2 = ObjectUtility.FindObjectInChild(SelectServerPanel.transform, "item_inter_2");//按照兴趣推荐
            UGUIEventListener.Get(item_inter_2).onClick = openTips;

            userAgreement = SelectServerPanel.transform.Find("UserAgreement").gameObject;
            userAgreement.SetActive(false);
            CloseAgreementBtn = ObjectUtility.FindComponentInChild<UnityEngine.UI.Button>(SelectServerPanel.transform, "CloseAgreementBtn");//关闭隐私协议
            CloseAgreementBtn.onClick.AddListener(onColseUserAgreementPanel);
            // Must run after SelectServerPanel, LoginPanel and the three server labels above are
            // found, because it looks up items under the panel and writes those labels.
            executeSelectServer();
            versionText = UIUtility.FindText("VersionText");
            versionText.text = "版本 : v" + ConfigManager.ConfigFile.Version.ToString();
            buildText = UIUtility.FindText("BuildText");
            buildText.text = "b" + ConfigManager.ConfigFile.Build.ToString();

            VersionButton = UIUtility.FindButton("VersionButton", onVersionButton);
            BuildButton = UIUtility.FindButton("BuildButton", onBuildButton);
            // VersionButton and BuildButton swap visibility when clicked, so only one of them is
            // shown at a time.
            BuildButton.gameObject.SetActive(false);

            errorText = UIUtility.FindText("ErrorText");
            errorText.gameObject.SetActive(false);
            errorAnim = errorText.gameObject.GetComponent<Animator>();

            logoImage = UIUtility.FindImage("LogoImage");
            serverImage = UIUtility.FindImage("ServerImage");
            
            // The wait screen is built once here. Its quit button leaves the queue through
            // QuitWaitState, and DrawWaitUI refreshes the time and num texts while the state is
            // Wait.
            WaitUI = UIUtility.FindImage("WaitUI").gameObject;
            Transform tsf = WaitUI.transform.GetChild(0);
            WaitTime = tsf.Find("time").GetComponent<Text>();
            WaitNumber = tsf.Find("num").GetComponent<Text>();
            var quitBtn = tsf.Find("quit").GetComponent<Button>();
            quitBtn.onClick.AddListener(QuitWaitState);
            WaitUI.SetActive(false);

            // Subscribes to the shared event bus. OnDestroy removes this handler, so remote
            // replies reach eventHandler only while this object lives.
            EventManager.Instance.Event += eventHandler;

            //初始化账户登录界面
            LoginAccountPanel = ObjectUtility.FindObject("LoginAccountPanel");

            loginAccountInputField = LoginAccountPanel.transform.Find("InputField").GetComponent<UnityEngine.UI.InputField>();
            GameObject loginPlaceholder = LoginAccountPanel.transform.Find("InputField/Placeholder").gameObject;
            // defaultName starts as the username saved by the last sendLogin that had a non-empty
            // name, or empty. It is shown as the placeholder and used as the account when nothing
            // is typed.
            defaultName = UserDataManager.UserDataExist("username") ? UserDataManager.GetUserData("username") : "";
            defaultNameText = loginPlaceholder.GetComponent<UnityEngine.UI.Text>();
            defaultNameText.text = defaultName;
            // Channel type decides the login UI. The PC channel shows the account panel; the
            // listed SDK channels hide it and spawn the LoginPanelMelrenia prefab plus a
            // WDLoginManager component; any other channel just hides it.
            if (ChannelManager.CurrentChannel is Channel_PC)
            {
                LoginAccountPanel.SetActive(true);
                Debug.Log("Channel_Test==defaultName==Channel_PC=="+ defaultName);
            }
            else if (ChannelManager.CurrentChannel is Channel_Melrenia
                || ChannelManager.CurrentChannel is Channel_Apple
                || ChannelManager.CurrentChannel is Channel_Melrenia_UC
                || ChannelManager.CurrentChannel is Channel_Sumang)
            {
                LoginAccountPanel.SetActive(false);

                var WDerisland = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("Scenes/scene_login_asset", "LoginPanelMelrenia")) as GameObject;
                WDerisland.name = "LoginPanelMelrenia";
                var wdisland = new GameObject("MelreniaLogin");
                // The component type is resolved by name through AssemblyManager. GetComponent on
                // a freshly created GameObject finds nothing, so AddComponent always runs here.
                var WDtype = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Login.WDLoginManager");
                wdManager = wdisland.GetComponent(WDtype) as WDLoginManager;
                if (wdManager == null)
                {
                    wdManager = wdisland.AddComponent(WDtype) as WDLoginManager;

                }
            }
            else
            {
                LoginAccountPanel.SetActive(false);
            }

            // Test bundles turn the account panel back on, except builds whose bundle identifier
            // contains ".uwa".
            if (PlatformManager.IsTestBundle && !Application.bundleIdentifier.Contains(".uwa"))
            {
                LoginAccountPanel.SetActive(true);
            }

            // These callbacks only store result codes. checkConnectResult, called from Update,
            // turns the codes into events.
            LobbyManager.Instance.Server.ConnectEvent += serverConnectHandler;
            LobbyManager.Instance.Server.DisconnectEvent += serverDisconnectHandler;

            StartCoroutine(AssetManager.LoadBundle("Scenes/scene_lobby_data"));

            //用于通用规则对帐号进行校验的
            activationCodeUI = UnityEngine.GameObject.Instantiate(BattleUtility.LoadAsset("Scenes/scene_login_asset", "ActivationCodeUI")) as GameObject;
            activationCodeUI.name = "ActivationCodeUI";

            GameObject activationCode = new GameObject("ActivationCodeLogic");

            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Login.ActivationCodeLogic");
            ActivationCodeLogic _activationCode = activationCode.GetComponent(type) as ActivationCodeLogic;
            if (_activationCode == null)
            {
                _activationCode = activationCode.AddComponent(type) as ActivationCodeLogic;
            }


            // isLoadFromRestart is static and starts true, so these resets happen only on the
            // first Awake in the process. Later reloads of the login scene keep the battle FPS
            // average and the minimap setting.
            if (isLoadFromRestart)
            {
                isLoadFromRestart = false;
                BattleSceneUI.RunTimeAvg30_FPS = -1;
                BaseRaderUI.showSmallMap = true;
            }

            StartCoroutine(reloadDeviceLevel());
            Debug.Log("Login log============================006===="+Time.realtimeSinceStartup);
            // Only the Windows player preloads the data tables and pops a notice when they are
            // done.
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                DataUtil.Preload(() =>
                {
                    CommonManager.Instance.popWordY("测试数据加载完成", -100);
                });
            }
        }

        private IEnumerator reloadDeviceLevel()        
        {
            // Captures the level before LoadSpecialDevice so a change from the special-device
            // table can be logged. Quality is then forced to 0 whichever level results.
            int oldDeviceLevel = DeviceManager.Device.DeviceLevel;

            yield return StartCoroutine(DeviceManager.LoadSpecialDevice());

            int newDeviceLevel = NewDeviceManager.ReloadDeviceLevel();

            if (oldDeviceLevel != newDeviceLevel)
                Debug.Log("device level changed, old " + oldDeviceLevel + ", new " + newDeviceLevel);

            // 调整到低品质画面
            QualityManager.SetQuality(0);
            yield return null;
        }
        /// <summary>
        /// Moves OKBtn to (x, y) whether or not the traveler button is shown. When shown, the
        /// traveler button goes to (-156, -281), mirroring the default OK position (156, -281) so
        /// the two sit side by side. Callers that hide it pass x = 10. The listener is removed
        /// before it is added, so repeated calls keep a single handler.
        /// </summary>
        public void ifShowTravelerBtn(bool ifShow,float x=156f,float y = -281f)//显示游客按钮
        {
            TravelerBtn_GO.SetActive(ifShow);
            RectTransform r = OKBtn.gameObject.GetComponent<RectTransform>();
            r.localPosition = new Vector3(x, y, 0);
            GameObject OKBtn_1 = ObjectUtility.FindObject("OKBtn");
            if (ifShow)
            {
                TravelerBtn = ObjectUtility.FindComponent<UnityEngine.UI.Button>("TravelerBtn");
                TravelerBtn.onClick.RemoveListener(onTravelerBtnClick);
                TravelerBtn.onClick.AddListener(onTravelerBtnClick);
                RectTransform r_1 = TravelerBtn.gameObject.GetComponent<RectTransform>();
                r_1.localPosition = new Vector3(-156f, -281f, 0);
            }
            else {
            }
        }

        /// <summary>
        /// Rebuilds the shared common assets before leaving the login scene. It hides AccLoginUI,
        /// destroys the persistent CommonUI, unloads the common bundle with every object loaded
        /// from it, waits one frame and loads the bundle again. If the bundle is not loaded,
        /// CommonUI is still destroyed but nothing is reloaded.
        /// </summary>
        private IEnumerator resetCommonAsset()
        {
            GameObject obj = GameObject.Find("LoginUI/AccLoginUI");

            if (obj != null) obj.SetActive(false);

            GameObject.Destroy(CommonUI);

            AssetBundle commonBundle = AssetManager.GetBundle(SceneResource.CommonSceneKey);

            if (commonBundle != null)
            {
                commonBundle.Unload(true);
                yield return null;
                yield return StartCoroutine(AssetManager.LoadBundle(SceneResource.CommonSceneKey));
            }

            yield return null;
        }

        #region 区服选择 storage_boolean/cnfq_int_XXX
        /// <summary>
        /// 判断字符是否含有指定字符
        /// </summary>
        /// <param name="str">字符源</param>
        /// <param name="indexOfStr">查询字符</param>
        /// <returns></returns>
        private bool strIfIndexOf(string str, string indexOfStr)
        {
            bool isIndex = false;
            int index = str.IndexOf(indexOfStr);
            {
                if (index > -1)
                {
                    isIndex = true;
                }
                else
                {
                    isIndex = false;
                }
            }
            return isIndex;
        }

        /// <summary>
        /// 选区服的ID
        /// </summary>
        private bool selectServerID()
        {
            bool isOK = false;
            if (AppManager.Status != null && AppManager.Status.servers != null && AppManager.Status.servers.Length > 0)
            {
                Loader.Model.Server server_single_2 = null;
                for (var i = 0; i < AppManager.Status.servers.Length; i++)
                {
                    server_single_2 = AppManager.Status.servers[i];

                    Debug.Log("ServerID_hide_xml====001==" + ServerID_hide_xml);
                    Debug.Log("server_single_2.id====001==" + server_single_2.id);
                    if (string.Equals(ServerID_hide_xml, server_single_2.id.ToString()))
                    {
                        ServerID_hide.text = server_single_2.id.ToString();
                        ServerID_text.text = server_single_2.sid.ToString();
                        ServerName_text.text = server_single_2.name.ToString();
                        isOK = true;
                    }

                }
            }
            return isOK;
        }

        /// <summary>
        /// 选区服的ID
        /// </summary>
        private void ifSelectServer(int clickId)
        {
            if (AppManager.Status != null && AppManager.Status.servers != null && AppManager.Status.servers.Length > 0)
            {
                Loader.Model.Server server_single = null;
                for (var i = 0; i < AppManager.Status.servers.Length; i++)
                {
                    server_single = AppManager.Status.servers[i];
                    // Items are found as item_0, item_1, … by server index, so the panel needs one
                    // item per status entry.
                    GameObject item = ObjectUtility.FindObjectInChild(SelectServerPanel.transform, "item_" + i);
                    if (clickId == i)
                    {
                        ObjectUtility.FindObjectInChild(item.transform, "button_1").SetActive(false);
                        ObjectUtility.FindObjectInChild(item.transform, "button_2").SetActive(true);
                        ServerID_hide.text = server_single.id.ToString();
                        ServerID_text.text = server_single.sid.ToString();
                        ServerName_text.text = server_single.name.ToString();

                        //添加火爆标签
                        bool tag_hot = false;//火爆
                        bool tag_recommend = false;//推荐
                        bool tag_maintain = false;//维护
                        bool tag_crowded = false;//拥挤
                        string serverTag = server_single.tag;
                        tag_hot = strIfIndexOf(serverTag, "hot");
                        tag_recommend = strIfIndexOf(serverTag, "recommend");
                        tag_maintain = strIfIndexOf(serverTag, "maintain");
                        tag_crowded = strIfIndexOf(serverTag, "crowded");

                        GameObject tag_1 = ObjectUtility.FindObjectInChild(LoginPanel.transform, "item_0");//正常
                        GameObject tag_2 = ObjectUtility.FindObjectInChild(LoginPanel.transform, "item_1");//拥挤
                        GameObject tag_3 = ObjectUtility.FindObjectInChild(LoginPanel.transform, "item_2");//火爆
                        GameObject tag_4 = ObjectUtility.FindObjectInChild(LoginPanel.transform, "item_3");//维护

                        // The normal badge is shown first and hidden by any of hot, crowded or
                        // maintain. Those three are independent, so a server tagged both hot and
                        // maintain shows both badges.
                        tag_1.SetActive(true);
                        tag_2.SetActive(false);
                        tag_3.SetActive(false);
                        tag_4.SetActive(false);
                        if (tag_hot)
                        {
                            tag_3.SetActive(true);
                            tag_1.SetActive(false);
                        }
                        if (tag_crowded)
                        {
                            tag_2.SetActive(true);
                            tag_1.SetActive(false);
                        }
                        if (tag_maintain)
                        {
                            tag_4.SetActive(true);
                            tag_1.SetActive(false);
                        }
                    }
                    else
                    {
                        ObjectUtility.FindObjectInChild(item.transform, "button_1").SetActive(true);
                        ObjectUtility.FindObjectInChild(item.transform, "button_2").SetActive(false);
                    }
                }
            }
        }



        /// <summary>
        /// 关闭更多信息
        /// </summary>
        private void onColseUserAgreementPanel()
        {
            Debug.Log("add law");
            userAgreement.SetActive(false);
        }
        /// <summary>
        /// 显示更多信息中
        /// </summary>
        private void openUserAgreement(GameObject go)
        {
            Debug.Log("add law");
            userAgreement.SetActive(true);
        }

        /// <summary>
        /// 显示即将开发信息中
        /// </summary>
        private void openTips(GameObject go)
        {
            Debug.Log("add law");
            ShowError("即将开放,敬请期待!");
        }
        /// <summary>
        /// 选区服
        /// </summary>
        private void executeSelectServer()
        {
            // Fills the server list from AppManager.Status and, while globalServerID is still -1,
            // picks a default: the saved server first, then the first entry tagged recommend, then
            // entry 0. Each onSelectServer call sets globalServerID, which stops the later checks.
            // Example: the saved id matches entry 5 and entry 2 is recommended. At entry 2 the
            // recommend rule is skipped because the saved server exists, so entry 5 is selected.
            Loader.Model.Server server_single = null;//选择的服务器

            if (AppManager.Status != null && AppManager.Status.servers != null && AppManager.Status.servers.Length > 0)
            {
                Loader.Model.Server server_single_2 = null;
                //返回bool表示是否存在此默认存储的服务器ID
                bool ifOnServer = selectServerID();
                for (var i = 0; i < AppManager.Status.servers.Length; i++)
                {
                    Debug.Log("server_single.name====0001==i==== " + i);
                    int clickId = i;
                    // clickId is copied per iteration so each listener captures its own index.
                    // Listeners are added, not replaced, so each run adds one more per item.
                    // onSelectServerPanel reruns this only until the panel has been closed once.
                    ObjectUtility.FindComponentInChild<UnityEngine.UI.Button>(SelectServerPanel.transform, "item_" + i).onClick.AddListener(delegate { this.onSelectServer(clickId); });

                    GameObject item = ObjectUtility.FindObjectInChild(SelectServerPanel.transform, "item_" + i);
                    item.SetActive(true);
                    //判断是否包含指定类型的标记
                    bool tag_0 = false;//火爆
                    bool tag_1 = false;//拥挤
                    bool tag_3 = false;//维护
                    bool tag_4 = false;//推荐
                    server_single = AppManager.Status.servers[i];
                    string serverTag = server_single.tag;
                    tag_0 = strIfIndexOf(serverTag, "hot");
                    tag_4 = strIfIndexOf(serverTag, "recommend");
                    tag_3 = strIfIndexOf(serverTag, "maintain");
                    tag_1 = strIfIndexOf(serverTag, "crowded");
                    {
                        //是否存在此区服id
                        if ((globalServerID == -1) && ifOnServer && string.Equals(ServerID_hide_xml, server_single.id.ToString()))
                        {
                            //执行单击对应的区服
                            onSelectServer(clickId);
                            Debug.Log("server_single.name====10002==clickId==== " + clickId);
                        }
                    }
                    ObjectUtility.FindComponentInChild<UnityEngine.UI.Text>(item.transform, "server_id_text").text = server_single.sid.ToString();
                    ObjectUtility.FindComponentInChild<UnityEngine.UI.Text>(item.transform, "server_name_text").text = server_single.name.ToString();

                    //添加火爆标签
                    if (tag_0)
                    {
                        // The item's tag_3 child is hidden whenever hot, crowded or maintain
                        // applies. recommend only turns on recommend_tag and leaves tag_3 as it
                        // is.
                        ObjectUtility.FindObjectInChild(item.transform, "tag_2").SetActive(true);
                        ObjectUtility.FindObjectInChild(item.transform, "tag_3").SetActive(false);
                    }
                    //添加拥挤标签
                    if (tag_1)
                    {
                        ObjectUtility.FindObjectInChild(item.transform, "tag_1").SetActive(true);
                        ObjectUtility.FindObjectInChild(item.transform, "tag_3").SetActive(false);
                    }
                    //添加维护标签
                    if (tag_3)
                    {
                        ObjectUtility.FindObjectInChild(item.transform, "tag_4").SetActive(true);
                        ObjectUtility.FindObjectInChild(item.transform, "tag_3").SetActive(false);
                    }
                    //添加推荐标签
                    if (tag_4)
                    {
                        ObjectUtility.FindObjectInChild(item.transform, "recommend_tag").SetActive(true);
                        Debug.Log("server_single.name====10003==clickId====ifOnServer== " + ifOnServer);
                        Debug.Log("server_single.name====10003==clickId====ServerID_hide_xml== " + ServerID_hide_xml);
                        //是否存在此区服id
                        if ((globalServerID == -1) && (!ifOnServer || ServerID_hide_xml == ""))
                        {
                            //执行单击对应的区服//推荐区服
                            onSelectServer(clickId);
                            Debug.Log("server_single.name====10003==clickId==== " + clickId);
                        }
                    }
                }
                //设置默认进入区服
                if (globalServerID == -1)
                {
                    // Falls back to the first server when neither a saved nor a recommended one
                    // was picked. With an empty status list this block is never reached, so
                    // globalServerID stays -1 and checkUpdateNew reports that no server is
                    // available.
                    onSelectServer(0);
                    Debug.Log("server_single.name====10001==clickId==== " + 0);
                }
            }
        }
        /// <summary>
        /// 设置为开发版本
        /// </summary>
        private void onBuildButton()
        {
            VersionButton.gameObject.SetActive(true);
            BuildButton.gameObject.SetActive(false);
            DebugPanel.SetActive(false);
        }
        /// <summary>
        /// 设置为测试版本
        /// </summary>
        private void onVersionButton()
        {
            // Only test-version builds can open the debug panel, which also makes OnGUI draw its
            // extra button.
            if (!ChannelManager.IsTestVersion)
                return;

            VersionButton.gameObject.SetActive(false);
            BuildButton.gameObject.SetActive(true);
            DebugPanel.SetActive(true);
        }
        #endregion

        public void OnDestroy()
        {
            // Detaches the connect handler and the event handler that Awake registered.
            LobbyManager.Instance.Server.ConnectEvent -= serverConnectHandler;
            EventManager.Instance.Event -= eventHandler;
        }
        /// <summary>
        /// Computed once per process by setDesignContentScale and kept in these static properties.
        /// Zero means no reduced resolution was chosen.
        /// </summary>
        public static int scaleWidth{get;private set;}

        public static int scaleHeight{get;private set;}

        public void setDesignContentScale()
        {
            // Picks a reduced render size by device level (1 gives 700×400, 2 gives 800×450),
            // widens or heightens it to the screen's aspect ratio, and switches to it only if it
            // is smaller than the screen. Example: level 1 on 1920×1080 has aspect 1.75 < 1.78, so
            // width becomes floor(400 × 1.7778) = 711, and the scale 711/1920 < 1 stores 711×400.
            Debug.Log("begin scale, device level " + NewDeviceManager.DeviceLevel);

            Type type = DeviceManager.Device.GetType();
            if (type.GetProperty("width") != null)
            {
            }
            else
            {
            }

            int width = 0;
            int height = 0;
            
            // 高低品质配置
            if (NewDeviceManager.DeviceLevel == 1)
            {
                width = 700;
                height = 400;
            }
            else if (NewDeviceManager.DeviceLevel == 2)
            {
                width = 800;
                height = 450;
            }

            int screenWidth = Screen.currentResolution.width;
            int screenHeight = Screen.currentResolution.height;
            
            // Overrides the level choice on Android screens wider than 1280. For 2340×1080 (aspect
            // 2.17), 1280×720 widens to floor(720 × 2.1667) = 1560, giving 1560×720 and a scale of
            // 0.67.
            if (screenWidth > 1280 && PlatformManager.IsAndroid)
            {
                width = 1280;
                height = 720;
            }

			// Other device levels leave width at 0, except on wide Android screens, and the native
			// resolution is kept.
			if(width == 0){
				return;
			}

			// Only the first call computes the size. Later calls reuse the stored values even if
			// the screen has changed.
			if(scaleWidth == 0 && scaleHeight == 0){
				float gameAspect = (float)width/(float)height;
				float screenAspect = (float)screenWidth/(float)screenHeight;
				
				if(gameAspect < screenAspect){
					width = Mathf.FloorToInt(height * screenAspect);
				}else if(gameAspect > screenAspect){
					height = Mathf.FloorToInt(width / screenAspect);
				}
				
				float scale =(float)width / (float)screenWidth;
				
				// A scale of 1 or more means the screen is no larger than the target, so nothing
				// is stored and the resolution is left alone.
				if(scale < 1){
					
					scaleWidth = width;
					scaleHeight = height;
					
				}
			}
			
			Debug.Log("screen width : "+ Screen.currentResolution.width +", height : " + Screen.currentResolution.height +" scale width : " + scaleWidth + ", scale height : " + scaleHeight);

			if(scaleWidth > 0 && scaleHeight > 0){

				Resolution res = Screen.currentResolution;

				// SetResolution is skipped when the current resolution already matches, so
				// repeated calls do not switch modes again.
				if(res.width != scaleWidth || res.height != scaleHeight){
				
					Screen.SetResolution(scaleWidth,scaleHeight,true);
				}
				
				Debug.Log("set resolution scale width : " + scaleWidth + ", scale height : " + scaleHeight);
			}
        }
        
        public void Start()
        {
            // Runs after Awake. It registers this scene's bundles with LoadingManager and clears
            // lobby data only when LoginManager.initState is Idle. It always clears the channel
            // and activity lists, then applies initState through ChangeState.
            Debug.Log("Login log============================007===="+Time.realtimeSinceStartup);
            AnalyzeManager.SendStatEvent(5);
            LoadingManager.Set("Login", SceneResource.LoginSceneBundleList);
            logoImage.gameObject.SetActive(false);
            if (LoginManager.initState == LoginState.Idle)
            {
                LobbyManager.Instance.clearData();
            }

            LobbyManager.Instance.LobbyChannelList.Clear();

            LobbyManager.Instance.clearActData();

            ChangeState(LoginManager.initState);
            InstantiateHelper.Initialize();
            Debug.Log("Login log============================008===="+Time.realtimeSinceStartup);
        }

        private void createOkClick()
        {
            // Validates the name in three steps before asking the server. Empty shows string 3289,
            // any character outside letters, digits and the common CJK block shows 3287, and any
            // '*' in the filtered text shows 3288. checkNameSymbol already rejects '*', so a star
            // can only come from processSentenceLogic.
            string name = CreateNameInputField.text;
            Debug.Log("createOkClick nameText=" + name);

            if (!string.IsNullOrEmpty(name))
            {
                if (!this.checkNameSymbol(name))
                {
                    ShowError(this.getStr(3287));
                    return;
                }
                
                string experssName = BadWordManager.Instance.processSentenceLogic(name);
                foreach (char c in experssName)
                {
                    if (c == '*')
                    {
                        ShowError(this.getStr(3288));
                        return;
                    }
                }


                AnalyzeManager.SendStatEvent(8);
                // The check is sent with a fixed origin server id of 1 plus the name and the
                // account field. The reply arrives as callBackCheckPlayerName.
                var originServerId = 1;
                ArrayList args = new ArrayList();
                args.Add(name);
                args.Add(account);
                args.Add(originServerId);
                Debug.Log("checkPlayerName name=" + name + " ,account=" + account + " ,serverId=" + originServerId);
                LobbyManager.Instance.callRemote("checkPlayerName", args);
            }
            else
            {
                ShowError(this.getStr(3289));
            }
        }

        private bool checkNameSymbol(string str)
        {
            // Accepts only ASCII letters, digits and characters from U+4E00 to U+9FBB; an empty
            // string passes. Encoding.ASCII turns any non-ASCII character into '?' (63), which
            // fails the ASCII ranges, so CJK characters fall through to the regex test. Example:
            // "Ab3" passes, and "A_b" fails at '_' (95).
            var strs = str;
            char[] stringChar = strs.ToCharArray();

            bool isCharacter;
            for (int i = 0; i < stringChar.Length; i++)
            {
                //ASCII 65 -90
                int charAsciiNumber = System.Text.Encoding.ASCII.GetBytes(stringChar[i].ToString())[0];
                //ASCII 97 -122
                //ASCII 48 -57
                if ((charAsciiNumber >= 65 && charAsciiNumber <= 90) || (charAsciiNumber >= 97 && charAsciiNumber <= 122) || (charAsciiNumber >= 48 && charAsciiNumber <= 57))
                {
                    isCharacter = true;
                }
                else
                {
                    //常用汉字 汉字的范围为 0x4e00 - 0x9fbb   这里只判断常用汉字
                    if (System.Text.RegularExpressions.Regex.IsMatch(stringChar[i].ToString(), @"[\u4e00-\u9fbb]"))
                    {
                        isCharacter = true;
                    }
                    else
                    {
                        //非法字符
                        return false;
                    }
                }
            }

            return true;
        }

        private void createCancelClick()
        {
            // Leaving name creation drops the login-server connection and returns to Idle. The
            // account panel comes back only for the test channel, and Channel_Melrenia also hides
            // the traveler button and moves OK to x = 10.
            LobbyManager.Instance.DisConnectLoginServer();
            //人物创建界面没有点击取消的按钮，切换状态
            ChangeState(LoginState.Idle);
            if (ChannelManager.CurrentChannel is Channel_Test)
            {
                Debug.Log("Channel_Test==defaultName==Channel_Test==true");
                LoginAccountPanel.SetActive(true);
            } else {
                LoginAccountPanel.SetActive(false);
            }
            if (ChannelManager.CurrentChannel is Channel_Melrenia)
            {
                ifShowTravelerBtn(false,10f,-281f);
            }
        }
        /**
         * 网络情况不好时，重试登录
         * */
        private void retryLogin()
        {

            // While bRetryLogin is true, this resends syncServerTime and schedules itself again 6
            // seconds later through Invoke. The loop stops once the flag is false.
            if (bRetryLogin)
            {
                LobbyManager.Instance.callRemote("syncServerTime", new ArrayList());
                Invoke("retryLogin", 6f);
            }
        }

        private void eventHandler(string name, object args)
        {
            // Each event name is one step of the login protocol. A successful connect sends
            // syncServerTime, and its reply onSyncServerTime triggers sendLogin. LoginSuccess then
            // either opens name creation or tells the channel the server index and loads the
            // lobby.
            if (name == "onServerConnectSuccess")
            {
                LobbyManager.Instance.callRemote("syncServerTime", new ArrayList());
                bRetryLogin = false;
                Invoke("retryLogin", 6f);
            }
            else if (name == "onServerConnectFailed")
            {
                ShowError(this.getStr(3302));
                ChangeState(LoginState.Idle);
                bRetryLogin = false;
            }
            else if (name == "onSyncServerTime")
            {
                sendLogin();
            }
            else if (name == "LoginSuccess")
            {
                AdPageProxy.Ins.parseData();
                var firstRole = args as string;
                bRetryLogin = false;
                // An empty first-role string means no character exists yet. A null args value
                // gives a null firstRole, which takes the else branch and goes to the lobby.
                if (firstRole == "")
                {
                    ifShowBtn = false;
                    ChangeState(LoginState.Create);
                    AnalyzeManager.SendStatEvent(7);
                }
                else
                {
                    EventManager.Instance.RaiseEvent("MelreniaLoginDestory",null,null, true);

                    ChannelManager.CurrentChannel.OnLoginChannelGlobalServerID(globalServerID);
                    ChannelManager.CurrentChannel.OnLoginSucc(false);
                    StartCoroutine(gotoNextScene());
                }
            }
            else if (name == "onRandomPlayerName")
            {
                common.net.APC apc = args as common.net.APC;
                // parameters[0] is the result code. A code of 0 shows string 3303; any other value
                // puts parameters[1] into the name field.
                int code = Convert.ToInt32(apc.parameters[0]);
                if (code == 0)
                {
                    ShowError(this.getStr(3303));
                }
                else
                {
                    CreateNameInputField.text = apc.parameters[1] as string;
                }

            }
            else if (name == "OnloginFail")
            {
                //登录验证没有成功
                bRetryLogin = false;
                ChangeState(LoginState.Idle);
                // Failure codes -1 to -11 map to fixed message ids, with -9 and -10 sharing 2258.
                // Any other code shows string 2260 followed by the number, so -15 shows that text
                // plus "-15". Convert.ToInt16 throws OverflowException for values outside the
                // short range.
                int code = Convert.ToInt16(args);
                switch (code)
                {
                    case -1:
                        ShowError(2251);
                        break;
                    case -2:
                        ShowError(2252);
                        break;
                    case -3:
                        ShowError(2253);
                        break;
                    case -4:
                        ShowError(2254);
                        break;
                    case -5:
                        ShowError(2255);
                        break;
                    case -6:
                        ShowError(2256);
                        break;
                    case -7:
                        ShowError(2257);
                        break;
                    case -8:
                        ShowError(2210);
                        break;
                    case -9:
                        ShowError(2258);
                        break;
                    case -10:
                        ShowError(2258);
                        break;
                    case -11:
                        ShowError(2259);
                        break;
                    default:
                        ShowError(getStr(2260)+code.ToString());
                        break;
                }
            }
            else if (name == "OnloginFailBlock")
            {
                bRetryLogin = false;
                ChangeState(LoginState.Idle);
                // ary[0] is the blocked username and ary[1] the end time. The end time must arrive
                // boxed as a double, since it is unboxed as double before the cast to long. The
                // notice lists the name, the block text and the end time formatted as yyyy-MM-dd
                // hh:mm:ss.
                ArrayList ary = args as ArrayList;
                string username = ary[0] as string;
                long endtime = (long)(double)ary[1];
                DateTime dt = LobbyTimeManager.Instance.long2DateTime(endtime);
                StringBuilder sb = new StringBuilder();
                sb.Append(username);
                sb.Append('，');
                sb.Append(getStr(2257));
                sb.Append('\n');
                sb.Append(this.getStr(3128));
                sb.Append(dt.ToString("yyyy-MM-dd hh:mm:ss"));
                sb.Append('\n');
                sb.Append(this.getStr(3127));
                CommonManager.Instance.openNotify(sb.ToString());

            }
            else if (name == "callBackEnterWaitQueue")
            {
                // The packet holds the queue length, the per-position time (divided by 1000 in
                // EnterWaitQueue), a full-server flag and the caller's own number. Each is unboxed
                // directly, so they must arrive boxed as int, int, bool and int, or the cast
                // throws InvalidCastException.
                ArrayList pack = args as ArrayList;
                int waitsize = (int)pack[0];
                int PerPosTime = (int)pack[1];
                bool serverIsFull = (bool)pack[2];
                int CallWaitNumber = (int)pack[3];
                EnterWaitQueue(waitsize, PerPosTime, serverIsFull, CallWaitNumber);
            }
            else if (name == "onCurrentCallNumber")
            {
                // Updates the number currently being served. DrawWaitUI shows the gap to
                // myWaitCallNumber on every frame.
                WaitCallNumber = (int)args;
                Debug.Log("myWaitCallNumber" + WaitCallNumber);
            }
            else if (name == "callBackCheckPlayerName")//客户端的昵称可以通过服务器检查
            {
                int code = Convert.ToInt16(args);
                if (code == 1)
                {
                    // On approval the name is read back from CreateNameText, the displayed text of
                    // the input, not from the input field itself. createCharacter is sent only
                    // when that text is non-empty.
                    string name1 = CreateNameText.text;
                    if (name1 != "")
                    {
                        ArrayList args1 = new ArrayList();
                        args1.Add(name1);
                        Debug.Log("createCharacter name=" + name1);
                        LobbyManager.Instance.callRemote("createCharacter", args1);
                    }
                }
                else
                {
                    ShowError(this.getStr(2250));
                    Debug.Log("callBackCheckPlayerName is error " + code);
                }
            }
            else if (name == "callBackCreateCharacter")//创建角色成功
            {
                int code = Convert.ToInt16(args);
                if (code == 1)
                {
                    Debug.Log("callBackCreateCharacter");
                    // A new character is set to the first Training guide step and scene id 40. If
                    // the NewBieGuideOver key is missing, it is written first. The client then
                    // enters the newbie scene when the memory level is above 1 and the online
                    // config does not close the guide, and otherwise reloads Login. If the key
                    // already exists, the lobby loads.
                    LobbyManager.Instance.bIsFirstLogin = true;
                    LobbyGuideManager.Instance.setGuideStateStep(GuideState.Training, 1);
                    LoginManager.SceneID = 40;

                    ChannelManager.CurrentChannel.OnLoginChannelGlobalServerID(globalServerID);
                    ChannelManager.CurrentChannel.OnLoginSucc(true);

                    if (!PlayerPrefs.HasKey("NewBieGuideOver"))
                    {
                        PlayerPrefs.SetInt("NewBieGuideOver", 1);
                        PlayerPrefs.Save();
                        if (NewDeviceManager.MemoryLevel > 1 && !OnlineConfigManager.GetBool("isCloseNewBieGuide", "login"))
                        {
                            //直接进入新手副本
                            StartCoroutine(gotoNewBieScene());
                            return;
                        }
                        else
                        {
                            StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, this, "Loading"));
                            return;
                        }
                    }


                    StartCoroutine(gotoNextScene());
                }
                else
                {
                    ChangeState(LoginState.Idle);
                    ShowError(this.getStr(3304));
                    Debug.Log("callBackCreateCharacter is error " + code);
                }
            }
            else if (name == "onServerDisconnected")
            {
                ShowError(this.getStr(3305));
                ChangeState(LoginState.Idle);
            }
            else if (name == "OnUdpP2PReceived")
            {
                //开始进入对战。
                List<string> bundleList = SceneResource.GetBundleList();
                StartCoroutine(SceneManager.LoadingToScene("Battle", bundleList, this, "Loading"));
            }
            else if (name == "onFangChenMiNotice")
            {
                openFcm(args as string);
                bRetryLogin = false;
            }
            else if (name == "FcmLogin")
            {
                // isadult 3 becomes the second argument of the next login. goLocal reconnects so
                // the login runs again with that value.
                isadult = 3;
                StartCoroutine(goLocal());
            }
            else if (name == "IntoGame")
            {
                IntoGame();
            }
            else if (name == "IntoLoginGame")
            {
                IntoLoginGame();
            }
        }

        #region fcm
        private void openFcm(string time)
        {
            // Only the "DownlineTimeTooShort" notice opens FcmUI. An existing object is reused,
            // otherwise it is instantiated from the common bundle, and the component is added by
            // its reflected type when the prefab lacks it.
            if (time == "DownlineTimeTooShort")
            {
                var com = GameObject.Find("FcmUI");
                if (com == null)
                {
                    var commonAssetBundle = AssetManager.GetBundle("Scenes/scene_common_asset");
                    com = GameObject.Instantiate(commonAssetBundle.LoadAsset<GameObject>("FcmUI")) as GameObject;
                    com.name = "FcmUI";
                }
                com.SetActive(true);
                FcmUI fcmui = com.GetComponent<FcmUI>();
                if (fcmui == null)
                {
                    var FcmType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.FcmUI");
                    fcmui = com.AddComponent(FcmType) as FcmUI;
                }
                fcmui.initFCMUI(-1);
            }
        }
        #endregion

        /**
         * 重连时，直接进入新手副本
         * */
        private IEnumerator gotoNewBieScene()
        {
            // Resets common assets unless a loading screen has already run, loads the loading
            // scene bundles, and sends callRemoteArray only if LoginManager reports success. The
            // newbie scene loads in either case.
            if (!LoginManager.hasGotoLoading)
                yield return StartCoroutine(resetCommonAsset());

            //设置登陆标志
            LoginManager.IsTestLogin = false;

            yield return StartCoroutine(AssetManager.LoadSceneBundles("loading", this));

            if (LoginManager.LoginSucceed)
                LobbyManager.Instance.callRemoteArray(true);

            StartCoroutine(SceneManager.LoadingToScene(SceneResource.NewBieScene2, SceneResource.NewbieSceneBundleList, this, SceneResource.LoadingScene));
        }

        private IEnumerator gotoNextScene()
        {
            // Reports the device level before any scene work and resets common assets when needed.
            // It then sets the lobby's starting state from checkNewUser (Idle for a new user,
            // Activity otherwise) before loading the lobby scene.
            ArrayList clientDeviceObj = new ArrayList();
            clientDeviceObj.Add(NewDeviceManager.DeviceLevel);

            LobbyManager.Instance.callRemote("setDeviceLevel", clientDeviceObj);

            if (!LoginManager.hasGotoLoading)
                yield return StartCoroutine(resetCommonAsset());

            LobbyManager.Instance.callRemoteArray(true);

            bool ages = LobbyGuideManager.Instance.checkNewUser();
            if (ages)
            {
                LobbyManager.Instance.State = LobbyState.Idle;
            }
            else
                LobbyManager.Instance.State = LobbyState.Activity;
            StartCoroutine(SceneManager.LoadingToScene("Lobby", SceneResource.LobbySceneBundleList, this, SceneResource.LoadingScene));
        }

        public void Update()
        {
            // Both managers are ticked from this Update while the login scene runs.
            // checkConnectResult follows and raises any stored connection results as events.
            BattleGameManager.Instance.Update();
            LobbyManager.Instance.Update();

            checkConnectResult();

            // The first back press shows string 2516 for 2 seconds and sets BackKeyState to 1. A
            // second press within those 2 seconds quits, and after 2 seconds the state returns to
            // 0. Channels that have their own exit window get Quit called instead.
            if (BackKeyState == 1)
            {
                ClickBackTime += Time.deltaTime;
                if (ClickBackTime > 2f)
                {
                    ClickBackTime = 0;
                    BackKeyState = 0;
                }
            }

            if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)))
            {
                if (ChannelManager.CurrentChannel.hasExitWindow)
                    ChannelManager.CurrentChannel.Quit();
                else
                {
                    if (BackKeyState == 0)
                    {
                        BackKeyState = 1;
                        CommonManager.Instance.setPopWordYW(-579, 600);
                        CommonManager.Instance.popWord(getStr(2516), "white", 2f);
                    }
                    else
                    {
                        Application.Quit();
                    }
                }
            }

            // A channel that resumes into LoginOnResume is reset to Idle on both sides, which
            // brings the login panel back.
            if (ChannelManager.CurrentChannel.LoginState == ChannelLoginState.LoginOnResume)
            {

                ChannelManager.CurrentChannel.LoginState = ChannelLoginState.Idle;
                ChangeState(LoginState.Idle);
            }
            // The averaged tilt drives the background. y is measured from the 0.3 seeded into the
            // buffer, and each layer sits at its rest position plus tilt × its ks gain × its ksK
            // factor. Example: x tilt 0.1 on row 0 (gain -0.5) shifts that layer by -0.05 along x.
            Vector3 acceler = LowPassFilterAccelerometer();

            float sx = acceler.x;
            float sy = acceler.y - 0.3f;

            for (int i = 0; i < sprite1.Length; i++)
                sprite1[i].localPosition = new Vector3(source1[i].x + sx * ks[i, 0] * ksK[i],
                    source1[i].y + sy * ks[i, 1] * ksK[i],
                    source1[i].z
                    );
            // While queued, the wait UI is redrawn every frame and WaitQueueEnterNumber is
            // requested at most once every 5 seconds. The reply updates WaitCallNumber through
            // onCurrentCallNumber.
            if (state == LoginState.Wait)
            {
                DrawWaitUI();

                if (lastCallRemoteNumber + 5f < Time.time)	//5秒
                {
                    lastCallRemoteNumber = Time.time;
                    LobbyManager.Instance.callRemote("WaitQueueEnterNumber",null);
                }
            }
            if (showBtn)
            {
                ifShowTravelerBtn(true, 156f, -281f);
                showBtn = false;
            }
        }


        /// <summary>
        /// multiOffset is the write position in the accelerometer ring buffer and grows by one per
        /// call.
        /// </summary>
        int multiOffset = 0;
        /// <summary>
        /// Awake fills ks and ksK. spriteNum sets how many background layers are read, so it must
        /// not exceed the 14 rows of ks.
        /// </summary>
        float[,] ks;
        float[] ksK;
        int spriteNum = 14;

        private Vector3 LowPassFilterAccelerometer()
        {
            // Averages the last eight samples by overwriting the oldest slot and summing all
            // eight. Example: on the first frame seven slots still hold (0, 0.3, 0), so a reading
            // a gives (a + (0, 2.1, 0)) / 8.
            Vector3 result;
            result = new Vector3(0,0,0);

            multiPassValue[multiOffset % multiPassValue.Length] = Input.acceleration;

            for (int i = 0; i < multiPassValue.Length; i++)
                result += multiPassValue[i];

            result /= (float)multiPassValue.Length;

            multiOffset++;

            return result;
        }

        //时间戳转换
        private static string ToTimestamp(DateTime value)
        {
            // Counts seconds from the epoch taken in local time. The int cast drops fractions, so
            // 90.7 seconds gives "90".
            TimeSpan span = value - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            return ((int)span.TotalSeconds).ToString();
        }

        public string CreateMD5Hash(string input)
        {
            // Hashes the ASCII bytes of input, so non-ASCII characters hash as '?'. The result is
            // 32 lowercase hex digits, two per byte.
            var md5 = System.Security.Cryptography.MD5.Create();
            var inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            var hash = md5.ComputeHash(inputBytes);
            var sb = new System.Text.StringBuilder();
            for (var i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }

            return sb.ToString().ToLower();
        }
        public void onServer4Button()
        {
            // Shortcut that sets the lobby state to Gameing and loads the Map scene directly,
            // without logging in.
            LobbyManager.Instance.State = LobbyState.Gameing;
            StartCoroutine(SceneManager.LoadingToScene("Map", SceneResource.MapSceneBundleList, this, "Loading"));
        }
        public void onServer5Button()
        {
            StartCoroutine(SceneManager.LoadingToScene(SceneResource.PassBattleLoaderScene, new List<string>(){SceneResource.PassBattleLevel}, this, SceneResource.LoadingScene));
        }

        /// <summary>
        /// Wipes local state. Every top-level folder under persistentDataPath is deleted with its
        /// contents, then every top-level file. FileManager's path cache is then reset and all
        /// PlayerPrefs are removed, including the saved test address and the NewBieGuideOver key.
        /// </summary>
        public void onClearButton()
        {
            //清除数据 
            DirectoryInfo directoryInfo = new DirectoryInfo(Application.persistentDataPath);
            //清除文件
            foreach (DirectoryInfo subdir in directoryInfo.GetDirectories("*", SearchOption.TopDirectoryOnly))
            {
                subdir.Delete(true);
            }
            foreach (FileInfo file in directoryInfo.GetFiles("*", SearchOption.TopDirectoryOnly))
            {
                file.Delete();
            }
            FileManager.ResetPersistentFileCache();

            //清除数据 playerPrefs
            PlayerPrefs.DeleteAll();
        }

        public void onPlayButton()
        {
            Debug.Log("play CG " + Application.streamingAssetsPath + "/cg.mp4 XX");
            Handheld.PlayFullScreenMovie("cg.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        }

        public void onPlayButton1()
        {
            Debug.Log("play CG " + Application.streamingAssetsPath + "/cg.mp4");
            Handheld.PlayFullScreenMovie("13M.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        }

        private void onLanguageButton()
        {
            LanguageManager.SetLanguage(LanguageManager.Language.chs);
            StartCoroutine(LanguageManager.LoadLanguageAsset());
        }
        private void onLanguageButton1()
        {
            Debug.Log("越南文");
            LanguageManager.SetLanguage(LanguageManager.Language.vnm);
            StartCoroutine(LanguageManager.LoadLanguageAsset());
        }
        private void onLanguageButton0()
        {
            LanguageManager.SetLanguage(LanguageManager.Language.eng);
            StartCoroutine(LanguageManager.LoadLanguageAsset());
        }
        public void onTestButton()
        {
            // Skips login and opens the newbie scene with scene id 40, the same id set after
            // character creation.
            LoginManager.IsTestLogin = false;

            LoginManager.SceneID = 40;
            StartCoroutine(gotoNewBie());
        }

        private IEnumerator gotoNewBie()
        {
            yield return StartCoroutine(SceneManager.LoadingToScene(SceneResource.NewBieScene2, SceneResource.NewbieSceneBundleList, this, SceneResource.LoadingScene));
        }

        public void handleRegister(HttpResult result)
        {
            Debug.Log(result.ResponseString);
        }

        private IEnumerator goLocal()
        {
            yield return StartCoroutine(connectLoginServer());
        }

        public void onOKButtonClick()
        {
            // The OK button reruns the status check through ProcessOne, so a server picked in the
            // list takes effect before channelLogin.
            if (wdManager != null)
                wdManager.ShowLoad();
            StartCoroutine(ProcessOne());
        }

        public void onTravelerBtnClick()
        {
            // On Channel_Melrenia the traveler button shows the loading canvas and hands
            // registration to WDLoginManager. Other channels run ProcessFour, the status check
            // followed by the quick-login path.
            if (ChannelManager.CurrentChannel is Channel_Melrenia)
            {
                LoadingCanvas.SetActive(true);
                if (wdManager != null)
                    wdManager.AutoRegister();
            }
            else
            {
                StartCoroutine(ProcessFour());
            }
            Debug.Log("onTravelerBtnClick===001");
        }

        public void channelLogin()
        {
            // Dispatches by channel. Channel_yyb logs in with a stored PlatformType, or shows the
            // two platform buttons in place of OK when none is stored. The SDK channel group asks
            // WDLoginManager to log in unless the last WDResult code is -1; then its message is
            // shown and the code reset to 0 so the next click tries again. Other channels go
            // straight to loginProcess.
            AnalyzeManager.SendStatEvent(6);

            //第三方登录状态
            if (ChannelManager.CurrentChannel is Channel_yyb)
            {
                if (ChannelManager.CurrentChannel.PlatformType.Equals("QQ"))
                {
                    onQQButtonClick_yyb();
                }
                else if (ChannelManager.CurrentChannel.PlatformType.Equals("WX"))
                {
                    onWXButtonClick_yyb();
                }
                else
                {
                    QQBtn.gameObject.SetActive(true);
                    WXBtn.gameObject.SetActive(true);
                    OKBtn.gameObject.SetActive(false);
                    TravelerBtn_GO.SetActive(false);
                }

            }
            else if (ChannelManager.CurrentChannel is Channel_Melrenia
                || ChannelManager.CurrentChannel is Channel_Apple
                || ChannelManager.CurrentChannel is Channel_Melrenia_UC
                || ChannelManager.CurrentChannel is Channel_Sumang)
            {
                if (null != wdManager && DALMEVIA.WDResult.CodeResult != -1)
                {
                    wdManager.ClickOKBtn();
                }
                else
                {
                    ShowError(DALMEVIA.WDResult.MsgResult);
                    DALMEVIA.WDResult.CodeResult = 0; //重置Code

                }
            }
            else
            {
                Debug.Log("else//c 其他渠道");
                StartCoroutine(loginProcess());
            }
        }
        //点击快速登录的方法
        public void channelQuickLogin()
        {
            AnalyzeManager.SendStatEvent(6);
            
            Debug.Log("else//c 游客登录(新增快速注册流程)");
            StartCoroutine(quickLoginProcess());
        }

        public void onSelectServerPanel()
        {
            Debug.Log("选区服功能" + ifCloseBtn);
            // The list is rebuilt each time the panel opens until the close button has been used
            // once. After that the panel is only shown again.
            if (!ifCloseBtn)
            {
                executeSelectServer();
            }
            SelectServerPanel.SetActive(true);
        }
        public void onColseServerPanel()
        {
            Debug.Log("关闭选区服面板");
            ifCloseBtn = true;
            SelectServerPanel.SetActive(false);

        }


        /*
        点击QQ的方法，根据渠道需要更改
        */
        public void onQQButtonClick_yyb()
        {
            Debug.Log("QQ登录");
            // Stores the platform choice on the channel before logging in, so a later channelLogin
            // takes the matching branch directly.
            ChannelManager.CurrentChannel.PlatformType = "QQ";
            StartCoroutine(loginProcess());

        }
        /*
        点击微信的方法，根据渠道需要更改
        */
        public void onWXButtonClick_yyb()
        {
            Debug.Log("微信登录");
            ChannelManager.CurrentChannel.PlatformType = "WX";
            StartCoroutine(loginProcess());
        }

        /*
        点击QQ的方法，根据渠道需要更改
        */
        public void onQQButtonClick()
        {
            ChannelManager.loginThirdParty = "5";
            DALMEVIA.WDManager.LoginThirdParty("5", "YOUR_QQ_APP_KEY", "Away", null, 1);
            Debug.Log("QQ登录");
        }
        /*
        点击微信的方法，根据渠道需要更改
        */
        public void onWXButtonClick()
        {
            Debug.Log("微信登录");
            ChannelManager.loginThirdParty = "3";
            ChannelManager.CurrentChannel.LoginThirdParty(ChannelManager.loginThirdParty);

        }


        public void onRandomBtn()
        {
            // Asks the server for a random name. The onRandomPlayerName reply fills the input
            // field.
            LobbyManager.Instance.callRemote("randomPlayerName", null);
        }

        public void onSelectServer(int clickId)
        {
            Debug.Log("选择对应的区服" + clickId);
            // Stores the list index, not the server id. checkUpdateNew later uses it to index
            // AppManager.Status.servers.
            globalServerID = clickId;
            ifSelectServer(globalServerID);
            SelectServerPanel.SetActive(false);
        }
        public void onServer1Button()
        {
            LoginManager.serverIp = "192.168.0.31";
            LoginManager.serverPort = 2008;
            LoginManager.serverPort = 2000;
            
            if (ChannelManager.CurrentChannel is Channel_yyb)
            {
                ChannelManager.CurrentChannel.PlatformType = "QQ";
            }
            StartCoroutine(loginProcess());
        }

        public void onServer2Button()
        {
            LoginManager.serverIp = "203.0.113.10";
            LoginManager.serverPort = 2000;
            LoginManager.serverIp = "192.168.0.31";
            LoginManager.serverPort = 2008;

            LoginManager.serverIp = "203.0.113.11";
            LoginManager.serverPort = 2000;
            LoginManager.serverIp = "app.gameserver.example";
            LoginManager.serverPort = 10231;
            LoginManager.serverIp = "127.0.0.1";
            LoginManager.serverPort = 2000;

            StartCoroutine(loginProcess());
        }
        public void onServer3Button()
        {
            LoginManager.serverIp = "203.0.113.12";
            LoginManager.serverIp = "203.0.113.13";
            LoginManager.serverIp = "192.168.100.100";
            LoginManager.serverIp = "203.0.113.14";
            LoginManager.serverPort = 10220;
            StartCoroutine(loginProcess());
        }

        public void onTestConnect()
        {
            // Connects to the typed address on a fixed port. A non-empty address is saved so Awake
            // can restore it on PC and in the editor.
            LoginManager.serverIp = ServerIPText.text;
            LoginManager.serverPort = 10220;

            if (LoginManager.serverIp.Length>0)
            {
                PlayerPrefs.SetString("ServerIPinTest", LoginManager.serverIp);
            }
            StartCoroutine(loginProcess());
        }

        public void onExitBtnnClick()
        {
            Application.Quit();
        }

        public void Grey(bool grey)
        {
            float v = 1.0f;
            if (grey) v = 0.3f;
        }



        //checkAccount Melrenia
        private IEnumerator checkMelreniaAccount()
        {
            yield break;
        }

        //checkAccount channel
        private IEnumerator checkChannelAccount(string account,string ChannelUserNickName = null)
        {
            // Starts the channel login and waits frame by frame while the channel state is Login,
            // LoginCheck or LoginSuccess. LoginCheckSuccess is the only success (result 1); any
            // other end state is a failure (result 2, state Idle). A channel that never leaves
            // those three states keeps this coroutine waiting.
            AccountCheckResult = 0;
            AccountCheckMessage = "";
            ChannelManager.CurrentChannel.Login(ServerID, account, ChannelUserNickName);
            Debug.Log("checkChannelAccount==001==");
            while (ChannelManager.CurrentChannel.LoginState == ChannelLoginState.Login ||
                ChannelManager.CurrentChannel.LoginState == ChannelLoginState.LoginCheck ||
                ChannelManager.CurrentChannel.LoginState == ChannelLoginState.LoginSuccess)
                yield return null;
            Debug.Log("checkChannelAccount==002==");
            if (ChannelManager.CurrentChannel.LoginState != ChannelLoginState.LoginCheckSuccess)
            {
                AccountCheckResult = 2;
                ChangeState(LoginState.Idle);
                Debug.Log("account check failed, state : " + ChannelManager.CurrentChannel.LoginState);
            }
            else
            {
                AccountCheckResult = 1;
                Debug.Log("account check success");
            }
        }
        private IEnumerator checkQuickChannelAccount(string account, string ChannelUserNickName = null)
        {
            // Follows the same wait and result rules as checkChannelAccount, but starts the
            // channel's AppQuickLogin and does not pass on the account and nickname arguments.
            AccountCheckResult = 0;
            AccountCheckMessage = "";
            ChannelManager.CurrentChannel.AppQuickLogin();
            while (ChannelManager.CurrentChannel.LoginState == ChannelLoginState.Login ||
                ChannelManager.CurrentChannel.LoginState == ChannelLoginState.LoginCheck ||
                ChannelManager.CurrentChannel.LoginState == ChannelLoginState.LoginSuccess)
                yield return null;
            if (ChannelManager.CurrentChannel.LoginState != ChannelLoginState.LoginCheckSuccess)
            {
                AccountCheckResult = 2;
                ChangeState(LoginState.Idle);
                Debug.Log("account check failed, state : " + ChannelManager.CurrentChannel.LoginState);
            }
            else
            {
                AccountCheckResult = 1;
                Debug.Log("account check success");
            }
        }

        public static string postPlatform(string url,string param)
        {
            // Sends param as a UTF-8 JSON body in a synchronous POST and blocks the calling thread
            // until the whole response is read. Lines are joined with CRLF, so a non-empty result
            // always ends with CRLF. An error status makes GetResponse throw WebException.
            string strURL = url;
            //创建一个HTTP请求  
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
            //Post请求方式  
            request.Method = "POST";
            //内容类型
            request.ContentType = "application/json;charset=UTF-8";

            string paraUrlCoded = param;

            byte[] payload;
            //将Json字符串转化为字节  
            payload = System.Text.Encoding.UTF8.GetBytes(paraUrlCoded);
            //设置请求的ContentLength   
            request.ContentLength = payload.Length;
            //发送请求，获得请求流 

            Stream writer = request.GetRequestStream();

            writer.Write(payload, 0, payload.Length);

            writer.Close();

            HttpWebResponse response;

            response = (HttpWebResponse)request.GetResponse();

            Stream s = response.GetResponseStream();

            string StrDate = "";
            string strValue = "";
            StreamReader Reader = new StreamReader(s, Encoding.UTF8);
            while ((StrDate = Reader.ReadLine()) != null)
            {
                strValue += StrDate + "\r\n";
            }
            return strValue;
        }

        private IEnumerator loginProcess()
        {
            yield return StartCoroutine(ProcessTwo());

        }

        //快捷登录流程
        private IEnumerator quickLoginProcess()
        {
            yield return StartCoroutine(quickProcessTwo());
        }

        private IEnumerator ServerProcessOne()
        {
            // checkUpdateCoroutine holds the running status check. This first run from Awake picks
            // the server and sets up the traveler button before any click.
            checkUpdateCoroutine = StartCoroutine(checkUpdateNew(false));
            yield return checkUpdateCoroutine;
            if (ServerAddress != null)
            {
                if (ServerStatus == "1")
                {

                }
                else
                {
                }
            }
        }

        private IEnumerator ProcessOne()
        {
            // Login starts only when the refreshed status gives an address and status "1". A
            // maintenance status has already been shown and the state reset by checkUpdateNew.
            checkUpdateCoroutine = StartCoroutine(checkUpdateNew(false));
            yield return checkUpdateCoroutine;
            if (ServerAddress != null)
            {
                if (ServerStatus == "1")
                {
                    channelLogin();
                }
            }
        }

        private IEnumerator ProcessTwo()
        {
            // Switches to Login, which shows the loading canvas, and takes the typed name or else
            // the placeholder as the account. It waits for the channel check and connects on
            // success. On failure it shows the channel's message, if there is one, and returns to
            // Idle.
            ChangeState(LoginState.Login);
            string account = !string.IsNullOrEmpty(nameText.text) ? nameText.text : defaultNameText.text;
		 	Debug.Log("account==000"+account);
            yield return StartCoroutine(checkChannelAccount(account));

            if (ChannelManager.CurrentChannel.LoginState == ChannelLoginState.LoginCheckSuccess)
            {
				Debug.Log("LoginCheckSuccess==");
                yield return StartCoroutine(connectLoginServer());
            }
            else
            {
                Debug.Log("LoginCheckFailed==");
                if (!string.IsNullOrEmpty(ChannelManager.CurrentChannel.LoginMessage))
                    ShowError(ChannelManager.CurrentChannel.LoginMessage);
                ChangeState(LoginState.Idle);
            }
        }

        private IEnumerator quickProcessTwo()
        {
            ChangeState(LoginState.Login);
            string account = !string.IsNullOrEmpty(nameText.text) ? nameText.text : defaultNameText.text;
            Debug.Log("account==000" + account);
            // Quick-login counterpart of ProcessTwo; the connect step and failure handling are the
            // same.
            yield return StartCoroutine(checkQuickChannelAccount(account));

            if (ChannelManager.CurrentChannel.LoginState == ChannelLoginState.LoginCheckSuccess)
            {
                Debug.Log("LoginCheckSuccess==");
                yield return StartCoroutine(connectLoginServer());
            }
            else
            {
                Debug.Log("LoginCheckFailed==");
                if (!string.IsNullOrEmpty(ChannelManager.CurrentChannel.LoginMessage))
                    ShowError(ChannelManager.CurrentChannel.LoginMessage);
                ChangeState(LoginState.Idle);
            }
        }

        private IEnumerator ProcessThree()
        {
            ChangeState(LoginState.Login);
            string account = !string.IsNullOrEmpty(nameText.text) ? nameText.text : defaultNameText.text;
            Debug.Log("account==000" + account);
            yield return StartCoroutine(checkChannelAccount(account,WDLoginManager.currentAccount.NickName));

            if (ChannelManager.CurrentChannel.LoginState == ChannelLoginState.LoginCheckSuccess)
            {
                Debug.Log("LoginCheckSuccess==");
                yield return StartCoroutine(connectLoginServer());
            }
            else
            {
                Debug.Log("LoginCheckFailed==");
                if (!string.IsNullOrEmpty(ChannelManager.CurrentChannel.LoginMessage))
                    ShowError(ChannelManager.CurrentChannel.LoginMessage);
                ChangeState(LoginState.Idle);
            }
        }

        private IEnumerator ProcessFour()
        {
            // Mirrors ProcessOne but ends in channelQuickLogin instead of channelLogin.
            checkUpdateCoroutine = StartCoroutine(checkUpdateNew(false));
           
            yield return checkUpdateCoroutine;
            
            if (ServerAddress != null)
            {
                if (ServerStatus == "1")
                {
                    channelQuickLogin();
                }
            }
        }

        private IEnumerator melreniaLoginProcess()
        {
            yield break;
        }

        void quit()
        {
            Application.Quit();
        }

        private IEnumerator connectLoginServer()
        {
            // connectResult is reset to -1 before connecting so a code left from an earlier
            // attempt is not raised again. serverConnectHandler stores the new code.
            connectResult = -1;
            LobbyManager.Instance.ConnectLoginServer(null, null, false);
            yield break;
        }

        private void checkConnectResult()
        {
            // Raises each stored code once. Connect code 0 raises onServerConnectSuccess and any
            // other value onServerConnectFailed. Disconnect code 0, set only for remote closes,
            // raises onServerDisconnected. Both codes are reset to -1 after use.
            if (connectResult != -1)
            {
                if (connectResult == 0) EventManager.Instance.RaiseEvent("onServerConnectSuccess", null);
                else EventManager.Instance.RaiseEvent("onServerConnectFailed", null);
                connectResult = -1;
            }
            if (disconnectResult != -1)
            {
                if (disconnectResult == 0) EventManager.Instance.RaiseEvent("onServerDisconnected", null);
                disconnectResult = -1;
            }
        }

        private void sendLogin()
        {
            UnityEngine.Debug.Log("sendLogin==return");

            // Chooses the username by channel: the typed name on PC, the channel's platform
            // account elsewhere. The SDK channel group also saves the game account as wd_userid.
            // An empty username falls back to defaultName; a non-empty one is saved and becomes
            // the new default.
            string username = "";
            if (ChannelManager.CurrentChannel is Channel_PC)
                username = nameText.text;
            else if (ChannelManager.CurrentChannel is Channel_Melrenia
                || ChannelManager.CurrentChannel is Channel_Apple
                || ChannelManager.CurrentChannel is Channel_Melrenia_UC
                || ChannelManager.CurrentChannel is Channel_Sumang)
            {
                username = ChannelManager.CurrentChannel.PlatformAccount;
                UserDataManager.SetUserData("wd_userid", WDLoginManager.currentAccount.GameAccount);
            }
            else
            {
                username = ChannelManager.CurrentChannel.PlatformAccount;

                // For these four channel types the platform account is also copied to the
                // channel's Account property.
                if (ChannelManager.CurrentChannel is Channel_Galvorio
                    || ChannelManager.CurrentChannel is Channel_Xiaomi
                    || ChannelManager.CurrentChannel is Channel_Lenovo
                    || ChannelManager.CurrentChannel is Channel_baidu)
                {
                    ChannelManager.CurrentChannel.Account = username;
                }
            }
            UnityEngine.Debug.Log("username==" + username);
            if (username == "")
            {
                username = defaultName;
            }
            else
            {
                UserDataManager.SetUserData("username", username);
                defaultName = username;
                UserDataManager.Save();
            }




            DateTime dt = LobbyTimeManager.Instance.getServerTime();
            string time = ChannelManager.CurrentChannel.Platformtime;
            Debug.Log(dt);
            string sign = ChannelManager.CurrentChannel.PlatformTicket;
            int adultFlag = 1;
            string cm = "";
            // This local hides the globalServerID field. The login sends the channel's
            // GameServerID, not the index picked in the server list.
            int globalServerID = ChannelManager.CurrentChannel.GameServerID;
            cm = "127.0.0.1";
            Debug.Log("username=="+username);
            LobbyManager.Instance.username = username;
            // The login arguments are positional: username, isadult, platform time, ticket, adult
            // flag 1, the cm value, the ticket again, channel id, server id and client version.
            // Their order is part of the login call.
            ArrayList obj = new ArrayList();
            obj.Add(username);
            obj.Add(isadult);
            obj.Add(time);
            obj.Add(sign);
            obj.Add(adultFlag);
            obj.Add(cm);
            obj.Add(ChannelManager.CurrentChannel.PlatformTicket);
            obj.Add(ChannelManager.CurrentChannel.ChannelID);
            obj.Add(globalServerID);
            obj.Add(ConfigManager.ConfigFile.Version.ToString());
            LobbyManager.Instance.callRemote("login", obj);

            LobbyManager.lobbySceneCount = 0;
        }

        /**
         * 修改状态管理方式
         * 
         * */
        public void ChangeState(LoginState s)
        {
            // Records the state and first hides LoginPanel, CreateName and LoadingCanvas, so each
            // case only turns on what it needs. WaitUI is not hidden here; only QuitWaitState
            // hides it.
            state = s;
            LoginPanel.SetActive(false);
            CreateName.SetActive(false);
            LoadingCanvas.SetActive(false);
            Grey(false);
            switch (state)
            {
                case LoginState.CheckServer:
                    LoadingCanvas.SetActive(true);
                    break;
                case LoginState.Idle:
                    LoginPanel.SetActive(true);
                    LoginPanel.SetActive(true);
                    break;
                case LoginState.CheckUpdate:
                case LoginState.Login:
                    LoginPanel.SetActive(false);
                    LoadingCanvas.SetActive(true);
                    break;
                case LoginState.Create:
                    //激活码
                    if (OnlineConfigManager.Contains("activation_code", "activation")
                        && OnlineConfigManager.GetBool("activation_code", "activation"))
                    {
                        isNeedActivationCode = true;
                    }
                    else
                    {
                        isNeedActivationCode = false;
                    }
                    // When activation codes are on, the activation UI opens instead of the name
                    // form. The flag is true only when the activation_code key exists in the
                    // online config and is set true.
                    if (isNeedActivationCode)
                    {
                        activationCodeUI.SetActive(true);
                    }
                    else
                    {
                        // Without activation codes the name form opens, with the random button
                        // hidden on Channel_Vietnam. The field is cleared for the first channel
                        // type checked, otherwise filled with the channel nickname, otherwise with
                        // the platform nickname if getStringLen gives 12 or less. Six CJK
                        // characters (12) fit; seven (14) do not.
                        if (ChannelManager.CurrentChannel is Channel_Vietnam)
                            randomBtn.gameObject.SetActive(false);
                        else
                            randomBtn.gameObject.SetActive(true);
                        CreateName.SetActive(true);
                        if (ChannelManager.CurrentChannel is Channel_Meizu)
                        {
                            CreateNameInputField.text = "";
                        }
                        else if (ChannelManager.CurrentChannel != null && !string.IsNullOrEmpty(ChannelManager.CurrentChannel.ChannelUserNickName))
                            CreateNameInputField.text = ChannelManager.CurrentChannel.ChannelUserNickName;
                        else if (ChannelManager.CurrentChannel != null && !string.IsNullOrEmpty(ChannelManager.CurrentChannel.PlatformNickName))
                        {
                            if (getStringLen(ChannelManager.CurrentChannel.PlatformNickName)<=12)
                                CreateNameInputField.text = ChannelManager.CurrentChannel.PlatformNickName;
                        }
                    }
                    Grey(true);
                    break;
                case LoginState.Wait:
                    WaitUI.SetActive(true);
                    LoadingCanvas.SetActive(false);
                    break;
            }
        }
        public void ShowCreateNameUI()
        {
            // Opens the name form directly, without the state change or the platform-nickname
            // fallback used in ChangeState's Create case.
            CreateName.SetActive(true);
            if (ChannelManager.CurrentChannel is Channel_Meizu)
            {
                CreateNameInputField.text = "";
            }
            else if (ChannelManager.CurrentChannel != null && !string.IsNullOrEmpty(ChannelManager.CurrentChannel.ChannelUserNickName))
                CreateNameInputField.text = ChannelManager.CurrentChannel.ChannelUserNickName;
        }

        /// <summary>
        /// 获取一个字符串的长度，
        /// 1个汉字字符占两个长度
        /// </summary>
        /// <param name="str">需要计算长度的字符串</param>
        /// <returns>字符串的长度</returns>
        public int getStringLen(string str)
        {
            // Counts one unit for each ASCII character and two for any other UTF-16 code unit:
            // "ab中" gives 1 + 1 + 2 = 4.
            int returnValue = 0;
            int strLen = str.Length;
            string tempStr = "";
            int asicValue;
            for (int i = 0; i < strLen; i++)
            {
                tempStr = str.Substring(i, 1);

                asicValue = System.Convert.ToChar(tempStr);
                if (asicValue < 0 || asicValue > 127)
                {
                    returnValue += 2;
                }
                else
                {
                    returnValue += 1;
                }
            }
            return returnValue;
        }

        public void openLoginPanel()
        {
            // ifShowBtn is cleared when LoginSuccess opens name creation, after which this call
            // does nothing.
            if (ifShowBtn)
            {
                LoadingCanvas.SetActive(false);
                LoginPanel.SetActive(true);
            }
        }

        public void ShowError(string error)
        {
            // Both overloads place the pop-up word at fixed offsets and show it in red. The int
            // overload first looks the text up by string id.
            CommonManager.Instance.setPopWordYW(-100, 600);
            CommonManager.Instance.popWord(error,"red");
        }
        public void ShowError(int error)
        {
            CommonManager.Instance.setPopWordYW(-100, 600);
            CommonManager.Instance.popWord(getStr(error),"red");
        }

        private void serverConnectHandler(int code, string msg)
        {
            connectResult = code;
        }

        private void serverDisconnectHandler(CloseType type, string msg)
        {
            // Only closes started by the remote side mark a disconnect. Other close types raise
            // nothing.
            if (type == CloseType.THEIR_PASSIVE || type == CloseType.THEIR_POSSITIVE)
                disconnectResult = 0;
        }

        private IEnumerator gotoStart()
        {
            // Loads the Start scene's assembly before switching to it. checkUpdateNew uses this
            // when the status asks for a restart on mobile.
            yield return StartCoroutine(AssemblyManager.LoadSceneAssembly("Start", this));
            yield return StartCoroutine(SceneManager.GotoScene("Start", this));
        }

        private void QuitWaitState()
        {
            // Leaves the queue by clearing LoginManager's flag, hiding the wait UI, dropping the
            // server connection and returning to Idle.
            LoginManager.isInWaitQueue = false;
            WaitUI.SetActive(false);
            LobbyManager.Instance.Server.Disconnect();
            ChangeState(LoginState.Idle);
        }

        private void DrawWaitUI()
        {
            // The queue position is the caller's number minus the number being served. A gap at or
            // below zero wraps by adding 10,000,000 when it is below -5,000,000, and otherwise
            // shows 1. Example: mine 20 and serving 9,999,990 gives -9,999,970, shown as 30.
            int unchecknumber = myWaitCallNumber - WaitCallNumber;
            if (unchecknumber <= 0)
            {
                if (unchecknumber < -5000000)
                    unchecknumber += 10000000;
                else
                    unchecknumber = 1;
            }
            WaitNumber.text = unchecknumber.ToString();

            // The estimate is WaitPreTime (at least 1) per position plus 10, capped at 120. With 3
            // per position, 30 positions give 100, while 50 positions give 160, shown as 120.
            if (WaitPreTime == 0)
                WaitPreTime = 1;
            int totalTime = WaitPreTime * unchecknumber+10;
            totalTime = totalTime > 120 ? 120 : totalTime;
            // Elapsed time counts from StartWaitTime, which EnterWaitQueue sets.
            int usedTime = (int)(Time.time - StartWaitTime);
            WaitTime.text = usedTime.ToString() + "/" + totalTime.ToString() + getStr(551);//秒
        }

        /// <summary>
        /// 进入等待连接
        /// </summary>
        /// <param name="waitsize"></param>
        private void EnterWaitQueue(int waitsize, int PerPosTime, bool serverIsFull, int waitCallNumber)
        {
            // Outside iOS, a client without the NewBieGuideOver key writes it and then either goes
            // to the newbie scene or reloads Login. Only the reload returns early, so in the
            // newbie case the wait state below is still set while that scene loads.
            bRetryLogin = false;
            LoginManager.isInWaitQueue = true;
            if (!PlatformManager.IsIOS && !PlayerPrefs.HasKey("NewBieGuideOver"))
            {
                PlayerPrefs.SetInt("NewBieGuideOver", 1);
                PlayerPrefs.Save();
                if (NewDeviceManager.MemoryLevel > 1 && !OnlineConfigManager.GetBool("isCloseNewBieGuide", "login"))
                {
                    //直接进入新手副本
                    StartCoroutine(gotoNewBieScene());
                }
                else
                {
                    StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, this, "Loading"));
                    return;
                }
            }


            ChangeState(LoginState.Wait);
            // The served number starts waitsize behind the caller's number, so the first display
            // shows the queue length: waitsize 12 and number 500 give 488 and 500, a gap of 12.
            // PerPosTime uses integer division by 1000, so 2500 becomes 2 and anything below 1000
            // becomes 0, which DrawWaitUI raises to 1.
            WaitCallNumber = waitCallNumber - waitsize;
            myWaitCallNumber = waitCallNumber;
            WaitPreTime = PerPosTime / 1000;
            StartWaitTime = Time.time;
            lastCallRemoteNumber = Time.time;
            DrawWaitUI();
        }



        /// <summary>
        /// Creates the board under AccLoginUI on first read. Its close button only hides it, so
        /// later reads reuse the same object.
        /// </summary>
        private GameObject bulletinBoard
        {
            get{
                if (_bulletinBoard == null)
                {
                    initBulletinBoard();
                }
                return _bulletinBoard;
            }
        }

        private void initBulletinBoard()
            {
                var loginUI = ObjectUtility.FindObject("AccLoginUI").transform;
                _bulletinBoard = UnityEngine.Object.Instantiate(AssetManager.GetGameObject("Scenes/scene_login_asset", "BulletinBoard"));
                _bulletinBoard.transform.SetParent(loginUI);
                _bulletinBoard.transform.localPosition = Vector3.zero;
                _bulletinBoard.transform.localScale = Vector3.one;
                // The message text is the first child three levels down and the close button is
                // child 1, so the prefab must keep that layout.
                boardmsg = _bulletinBoard.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>();
                _bulletinBoard.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(
                delegate
                {
                    _bulletinBoard.SetActive(false);
                }
                    );
            }
        
        private IEnumerator checkUpdateNew(bool parseServer = false)
        {
            // Loads the app status, then decides in order. A must-iOS result returns to Idle with
            // an error. A non-zero status code restarts through Start on Android and iOS, or
            // returns to Idle elsewhere. Otherwise the entry at globalServerID, or entry 0 when
            // none is chosen, is checked and, if usable, copied to LoginManager.
            yield return StartCoroutine(AppManager.LoadStatus());

            bool quickLogina = OnlineConfigManager.GetBool("quick_login", "lobby");
            int quickLogin = OnlineConfigManager.GetInt("quick_value", "quick_login");

            Debug.Log("quick_login===000==="+quickLogina);
            Debug.Log("quick_value===001===" + quickLogin);
            //获取是否有游客登录按钮，并且影响了界面的展示
            if (quickLogina&& quickLogin < 4)
            {
                Debug.Log("ifShowTravelerBtn===001");
                if (ChannelManager.CurrentChannel is Channel_Melrenia)
                {
                    Debug.Log("quick_login===002===" + quickLogina);
                }
                else { 
                    if (ChannelManager.CurrentChannel is Channel_Galvorio&&!isHigherThan141())
                    {
                        ifShowTravelerBtn(false, 10f, -281f);
                    }
                    else {
                        ifShowTravelerBtn(true, 156f, -281f);
                    }
                }
                    
            }
            if (AppManager.CheckResult == AppManager.AppCheckResult.MustIOS)
            {
                ChangeState(LoginState.Idle);
                ShowError(getStr(2249));
            }
            else if (AppManager.Status.code != 0)
            {
                Debug.Log("restart");
                if (PlatformManager.IsAndroid || PlatformManager.IsIOS)
                {
                    // Before the restart, the Start scene's bundles are unloaded with their
                    // objects, the announcement is reloaded and unused assets are freed. gotoStart
                    // then loads Start again.
                    AssetManager.UnloadBundle(SceneResource.StartSceneAssetKey, true);
                    AssetManager.UnloadBundle(SceneResource.StartSceneLevelKey, true);
                    AppManager.LoadAnnouncement(true);
                    Resources.UnloadUnusedAssets();
                    StartCoroutine(gotoStart());
                }
                else
                    ChangeState(LoginState.Idle);
            }
            else
            {
                Loader.Model.Server serverdata = null;
                if (AppManager.Status != null && AppManager.Status.servers != null && AppManager.Status.servers.Length > 0)
                {
                    Debug.Log("globalServerID==001==" + globalServerID);
                    if (globalServerID == -1)
                    {
                        Debug.Log("globalServerID == -1!! reset [0]");
                        serverdata = AppManager.Status.servers[0];
                    }
                    else
                        serverdata = AppManager.Status.servers[globalServerID];
                    
                }
                if (serverdata == null)
                {
                    ShowError(getStr(2248));
                    ChangeState(LoginState.Idle);
                }
                else
                {
                    ServerAddress = serverdata.address;//选中的区服IP地址
                    ServerPort = serverdata.port;//选中的区服Port端口号
                    ServerStatus = serverdata.status;//选中的区服状态
                    ServerID = serverdata.id;//用于进行选区服
                    //ServerStatus是用于维护系统的
                    if (ServerStatus == "1")
                    {

                    }
                    else
                    {
                        
                    }
                    // ServerID 0 counts as no valid server. A status other than "1" shows the
                    // entry's msg, or string 2246 when msg is empty, on the bulletin board, which
                    // DOTween scales up from zero over 0.2 seconds. A null address just returns to
                    // Idle.
                    if (ServerID == 0)
                    {
                        ShowError(getStr(2247));
                        ChangeState(LoginState.Idle);
                    }
                    else if (ServerStatus != "1")
                    {
                        string announce = !string.IsNullOrEmpty(serverdata.msg) ? serverdata.msg : getStr(2246);
                        Debug.Log("XCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCC");
                        if (bulletinBoard != null)
                        {
                            bulletinBoard.gameObject.SetActive(true);
                            bulletinBoard.transform.localScale = Vector3.zero;

                            bulletinBoard.transform.DOScale(Vector3.one, 0.2f);

                            boardmsg.text = announce;
                        }
                        else
                            ShowError(announce);
                        ChangeState(LoginState.Idle);
                    }
                    else if (ServerAddress == null)
                    {
                        ChangeState(LoginState.Idle);
                    }
                    else
                    {
                        Debug.Log("set server ip : " + ServerAddress);
                        Debug.Log("set ServerPort ip : " + ServerPort);
                        // Only a fully valid entry reaches LoginManager. In every other branch the
                        // previous serverIp, ServerID and serverPort stay unchanged.
                        LoginManager.serverIp = ServerAddress;
                        LoginManager.ServerID = ServerID;
                        LoginManager.serverPort = ServerPort;
                    }
                }
            }
        }
        /// <summary>
        /// 判断Version是否》1.4.2
        /// 
        /// </summary>
        /// <returns></returns>
        private bool isHigherThan141()
        {
            string VersionString = Application.version;
            string[] versionArr = VersionString.Split('.');
            if (int.Parse(versionArr[0]) > 1)
            {
                return true;
            }
            else
            {
                if (int.Parse(versionArr[1]) > 4)
                {
                    return true;
                }
                else
                {
                    if (versionArr.Length>=4)
                    {
                        if (int.Parse(versionArr[2]) > 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        void OnGUI()
        {
            // Draws the extra button only while the debug panel, which onVersionButton opens on
            // test versions, is visible.
            if (!DebugPanel.activeSelf)
                return;
            if (GUI.Button(new Rect(Screen.width / 2, 0, 200, 100), "从SSJJ_Asset_Master\n更新脚本"))
            {
                StartCoroutine(LoadAssemblyFrom48());
            }

        }

        IEnumerator LoadAssemblyFrom48()
        {
            // Downloads an assembly file into persistent storage under a loading overlay, then
            // shows a notice whose confirm action quits the application. A download error is
            // logged and the coroutine stops.
            CommonManager.Instance.openLoading(10);
            var www = new WWW("http://build.example:8080/job/SSJJ_Asset_Master/ws/SSJJ/Assets/StreamingAssets/assembly");
            yield return www;
            if (www.error != null)
            {
                Debug.LogError(www.error);
                yield break;
            }
            
            try
            {
                File.WriteAllBytes(WWWImageManger.PersistentFilePath("assembly"), www.bytes);
            }
            catch (IOException e)
            {
                Debug.LogError(e);
            }
            yield return null;
            
            CommonManager.Instance.closeLoading();
            CommonManager.Instance.openNotify("更新成功，请重启应用", 10,()=>{
                Application.Quit();
            });

        }

        /// <summary>
        /// Current LoginState; Update checks it for Wait.
        /// </summary>
        private LoginState state = LoginState.Idle;
        /// <summary>
        /// Index into AppManager.Status.servers chosen in the list. -1 means no choice yet, which
        /// lets executeSelectServer pick a default and makes checkUpdateNew use entry 0.
        /// </summary>
        public int globalServerID = -1;//区服全局选择
        /// <summary>
        /// Set once the server panel is closed. From then on, opening the panel does not rebuild
        /// the list.
        /// </summary>
        private bool ifCloseBtn = false;

        private string defaultName = "";

        /// <summary>
        /// -1 means no pending result. serverConnectHandler stores the connect code and
        /// checkConnectResult consumes it.
        /// </summary>
        private int connectResult = -1;

        private int disconnectResult = -1;

        private bool bRetryLogin = false;

        /// <summary>
        /// Cleared when a new account goes to name creation; openLoginPanel checks it.
        /// </summary>
        private bool ifShowBtn = true;

        private string account = "";

        private bool isNeedActivationCode = false;

        /// <summary>
        /// 0 when idle and 1 after the first back press; Update resets it after 2 seconds.
        /// </summary>
        private int BackKeyState = 0;

        private float ClickBackTime = 0f;

        private Coroutine checkUpdateCoroutine = null;

        private DateTime beginCheckTime = DateTime.MinValue;

        private static bool isLoadFromRestart = true;
        /// <summary>
        /// Sent as the second login argument; it stays 0 until FcmLogin sets it to 3.
        /// </summary>
        private int isadult = 0;



        /// <summary>
        /// Number currently being served in the wait queue. EnterWaitQueue and onCurrentCallNumber
        /// replies replace it before DrawWaitUI uses it.
        /// </summary>
        private int WaitCallNumber = 56;

        private int WaitPreTime = 0;

        private bool ServerIsFull = false;

        private float StartWaitTime = 0;

        /// <summary>
        /// The caller's own queue number from callBackEnterWaitQueue.
        /// </summary>
        private int myWaitCallNumber = 0;

        /// <summary>
        /// Time of the last WaitQueueEnterNumber request, used for the 5-second spacing in Update.
        /// </summary>
        private float lastCallRemoteNumber = 0f;
    }
}
