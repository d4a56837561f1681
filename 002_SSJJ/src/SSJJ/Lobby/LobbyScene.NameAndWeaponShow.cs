/*
 * Part of the lobby scene component that covers low-balance and expired-item purchase prompts, the
 * player rename dialog, and a standalone rotating weapon preview. Renaming runs in two halves:
 * callCreateNameRPC validates and sends the name, and ChangeNameEvent applies the server result
 * using the stored newName. The preview starts in ShowWeaponOnly, which loads the weapon bundle
 * and then calls WeaponOnlyObjOpen to build the model under ShopShowWeaponRoot. spinShowWeapon
 * applies drag input and weaponShowSpinAuto idles the model; the two hand over through the shared
 * rotateTime. Two enumerator classes step through start-up work that waits for the AwakeOK flag,
 * and a UI setup that waits one frame.
 */
namespace SSJJ.Lobby
{
    using Loader;
    using Loader.Model;
    using SSJJ.Manager;
    using SSJJ.Model;
    using SSJJ.Model.Weapon;
    using SSJJ.Sound;
    using SSJJ.Util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public partial class LobbyScene : MonoBehaviour
    {
        private ProgressValue progress = new ProgressValue();
        private ProgressValue progress2 = new ProgressValue();
        private ProgressValue progress3 = new ProgressValue();
        private ProgressValue progressTexture = new ProgressValue();
        /// <summary>
        /// Static flag set to true by OnLobbyReady.
        /// </summary>
        private static bool lobbyIsReady = false;
        public static bool isCreateByMatch = false;
        public static int TimeOut = 10000;
        private static byte[] post = null;
        private static long mLastFps = 0L;
        public string weaponName = "";
        public string AnimName = "";
        /// <summary>
        /// Hierarchy path below the character object to the back accessory mount point.
        /// </summary>
        private readonly string accessoryPath = "PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/backAccessory";
        private GameObject currentAccessoryObject = null;
        private Hashtable LobbySeneWeaponBundleList = new Hashtable();
        private Vector3 tpV3 = new Vector3(1000f, 1000f, -1000f);
        private bool bLoadWeapon = false;
        public bool bCloseMainChar = false;
        public bool bCloseChar = false;
        public bool bCloseLight = false;
        public bool bTestAvOn = false;
        public bool bChangeBagAvatar = false;
        public int currentGroupIndex = 1;
        public bool ifOpenRechargeBool = false;
        public GameObject body = null;
        public bool bBackWeapon1 = false;
        public bool bBackWeapon2 = false;
        private Type specialGunType = typeof(LobbySceneSpecialGun);
        public float RotationY = 275f;
        public string CareeCTPrefebName = "";
        public string CareeTPrefebName = "";
        public ArrayList BodyList = new ArrayList();
        private bool AlertActive = false;
        private int InviteType = 1;
        private bool serverConnected = false;
        private bool gotoScene = false;
        public Image[] crystalImg = new Image[5];
        public bool bWaiteCreateRoom = false;
        public bool bprivateCreateRoom = false;
        public bool bWaiteJoinRoom = false;
        public string bWaiteJoinRoomPassword = "";
        public int PveSelectHardLv = 1;
        public int lastWeaponStorageType = 0;
        public bool countryTimeSwitch = false;
        public List<GameObject> invitImtes = new List<GameObject>();
        /// <summary>
        /// StartOK is set at the end of the hv start-up sequence. AwakeOK is polled by that
        /// sequence, which waits frame by frame until it becomes true.
        /// </summary>
        private bool StartOK = false;
        private bool AwakeOK = false;
        private int matchFaildTimes = 0;
        private int matchTimeCount = 0;
        private int matchStartTime = 0;
        private int chanelID = -1;
        private long roomID = 0L;
        private bool JoinRoomState = false;
        public bool bMatchRoom = false;
        public bool bPveMatchRoom = false;
        private CoroutineTaskManager.CoroutineTask waitPasswordResponsTask = null;
        private string InviteCharName = "";
        private string modelNameText = "";
        private int reconectCount = 0;
        private int reconectUpdateCount = 0;
        private int reconnectLimit1 = 0;
        private bool isLoadingWeapon = false;
        private string latestLoadingWeapon = null;
        private bool isLoadingAccessory = false;
        private string CharBundleName = "";
        public bool isGirlAvatar = true;
        private bool dragrotation = false;
        private float ySpeed = 0f;
        public ArrayList mapTouchItemList = new ArrayList();
        public int defultMapId = 0;
        private bool waitingStartGame = false;
        private ArrayList matchKey = new ArrayList();
        public bool bIsResume = false;
        private long mFrameCount = 0L;
        private long mLastFrameTime = 0L;
        private float Delaytime = 0.3f;
        public Stack<LobbyState> stateStack = new Stack<LobbyState>();
        private bool isLoading = false;
        public bool isSwitchUI = false;
        private bool waitTimeDone = true;
        private Button[] bagBtns = new Button[5];
        private int bagId = 0;
        private GameObject[] PacksPanelList = new GameObject[12];
        private TplShopAvatar now = null;
        private TplShopAvatar tsa = null;
        public float coolTime = 5f;
        public bool if_first = true;
        public bool AutoPopLvUp = true;
        internal bool switchCountryChannel = false;
        private int unlockid = 0;
        /// <summary>
        /// This field initializer reads the user level when the component instance is created, so
        /// LobbyManager.Instance and its userInfo must already exist at that moment.
        /// </summary>
        private int LvUpOldID = LobbyManager.Instance.userInfo.lv;
        /// <summary>
        /// Renewal totals: buyExpiredItems compares ExpiredAllPrice with money for channel 1 and
        /// ExpiredAllGoldPrice with gold for channel 5.
        /// </summary>
        private int ExpiredAllPrice = 0;
        private int ExpiredAllGoldPrice = 0;
        private Color grey = new Color(0.7f, 0.7f, 0.7f, 1f);
        private Vector2 avataysize = new Vector2(41f, 35f);
        private Vector2 imgSize = new Vector2(270f, 90f);
        /// <summary>
        /// Time of the last manual spin. weaponShowSpinAuto stays idle until 0.3 s after this.
        /// </summary>
        private float rotateTime = 0f;
        /// <summary>
        /// Weapon codenames whose lobby model is tipped to -90 degrees about X in the preview.
        /// </summary>
        private string[] upweapon = new string[] { "keris" };

        private void buyExpiredItems(int buyChannel = 1)
        {
            ArrayList list = new ArrayList();
            ArrayList list2 = new ArrayList();
            ArrayList list3 = new ArrayList();
            // Channel 1 is checked against money and channel 5 against gold. Any other channel
            // skips both checks and goes straight to the renewal request.
            if ((this.ExpiredAllPrice > LobbyManager.Instance.userInfo.money) && (buyChannel == 1))
            {
                // Every branch clears the expired warnings and hides the quick-buy panel, whether
                // the purchase is sent or refused.
                LobbyManager.Instance.warehouseProxy.StorageExpiredWarn.Clear();
                this.QuickBuyExpiredUI.gameObject.SetActive(false);
                CommonManager.Instance.closePopWindow();
                this.dontHavaEnoughMoney();
            }
            else if ((this.ExpiredAllGoldPrice > LobbyManager.Instance.userInfo.gold) && (buyChannel == 5))
            {
                LobbyManager.Instance.warehouseProxy.StorageExpiredWarn.Clear();
                this.QuickBuyExpiredUI.gameObject.SetActive(false);
                CommonManager.Instance.closePopWindow();
                this.dontHavaEnoughDiamond();
            }
            else
            {
                // Builds parallel lists: each selected id as a string, a matching "1" per id, then
                // the channel. For example, ids 5 and 9 with channel 1 give
                // [["5","9"],["1","1"],1].
                foreach (long num in this.SelectExpiredList)
                {
                    list2.Add(num.ToString());
                    list3.Add(1.ToString());
                }
                list.Add(list2);
                list.Add(list3);
                list.Add(buyChannel);
                // Warnings are cleared right after the request is sent, without waiting for a
                // reply.
                LobbyManager.Instance.callRemote("renewals", list);
                LobbyManager.Instance.warehouseProxy.StorageExpiredWarn.Clear();
                this.QuickBuyExpiredUI.gameObject.SetActive(false);
                CommonManager.Instance.closePopWindow();
            }
        }

        public void dontHavaEnoughDiamond()
        {
            // Confirming leads to the welfare state; cancelling only closes the dialog.
            CommonManager.Instance.open2ButtonPanel(this.getStr(0xb9d), this.getStr(0x618), this.getStr(0x13c), new UnityAction(this.gotoWalfareUI), new UnityAction(this.close2ButtonPanel));
        }

        private void gotoWalfareUI()
        {
            CommonManager.Instance.close2ButtonPanel();
            // Shop navigation records are cleared before switching to the welfare state.
            LobbyManager.Instance.shopProxy.clearRecord();
            this.GotoUISync(LobbyState.Welfare, 0f, false);
        }

        public void dontHavaEnoughGP()
        {
            // Confirming opens the shop on a detail page; cancelling only closes the dialog.
            CommonManager.Instance.open2ButtonPanel(this.getStr(0xb9c), this.getStr(0x618), this.getStr(0x13c), new UnityAction(this.gotoShopBuyGP), new UnityAction(this.close2ButtonPanel));
        }

        private void gotoShopBuyGP()
        {
            CommonManager.Instance.close2ButtonPanel();
            LobbyManager.Instance.shopProxy.shopType = FirstButton.common;
            LobbyManager.Instance.shopProxy.LastFirstButton = FirstButton.other;
            ArrayList list = new ArrayList();
            // Arguments for the detail page, passed unchanged to the shop proxy.
            list.Add(0x3e8);
            list.Add(0);
            list.Add(0);
            // When already in WeaponShop2, the shop view switches in place. Otherwise the records
            // are reset to this single detail page and the current state is handed to pushState
            // before navigating.
            if (LobbyManager.Instance.State == LobbyState.WeaponShop2)
            {
                LobbyManager.Instance.shopProxy.SwitchShopUI(FirstButton.none, SecondButton.none, ThirdButton.detial, list);
            }
            else
            {
                LobbyManager.Instance.shopProxy.clearRecord();
                LobbyManager.Instance.shopProxy.PushRecord(FirstButton.none, SecondButton.none, ThirdButton.detial, list);
                this.pushState(LobbyManager.Instance.State);
                this.GotoUISync(LobbyState.WeaponShop2, 0f, false);
            }
        }

        public void dontHavaEnoughMoney()
        {
            // The online config flag pay/lobby chooses between a recharge dialog and a plain
            // notice with no action.
            if (OnlineConfigManager.GetBool("pay", "lobby"))
            {
                CommonManager.Instance.open2ButtonPanel(this.getStr(0xb96), this.getStr(0x1b6), this.getStr(0x13c), new UnityAction(this.openRecharge), new UnityAction(this.close2ButtonPanel));
            }
            else
            {
                CommonManager.Instance.openNotify(this.getStr(0xb99));
            }
        }

        private void openRecharge()
        {
            CommonManager.Instance.close2ButtonPanel();
            this.showRechargeUIPanel();
        }

        private void close2ButtonPanel()
        {
            CommonManager.Instance.close2ButtonPanel();
        }

        public void OpenCreateNamePanel()
        {
            // The panel is built on first use only, so its button listeners are attached once.
            if (CreateNamePanel == null)
            {
                this.initCreateNamePanel();
            }
            CommonManager.Instance.popWindow(CreateNamePanel);
        }

        private void initCreateNamePanel()
        {
            // Instantiates the ChangePlayName prefab from the common scene bundle under PopUpUI.
            // It is hidden and reset to zero offset and unit scale, ready for popWindow to show
            // it.
            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_common_asset");
            CreateNamePanel = ((GameObject)Instantiate(bundle.LoadAsset("ChangePlayName"))).transform;
            CreateNamePanel.SetParent(PopUpUI);
            CreateNamePanel.gameObject.SetActive(false);
            CreateNamePanel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            CreateNamePanel.localScale = Vector3.one;
            CreateNameInput = CreateNamePanel.Find("CreateNameInputField").GetComponent<InputField>();
            Button component = CreateNamePanel.Find("CreateCancel").GetComponent<Button>();
            // Cancel closes the pop-up; OK runs validation and sends the rename request.
            component.onClick.AddListener(new UnityAction(CloseCreateNamePanel));
            Button button2 = CreateNamePanel.Find("CreateOK").GetComponent<Button>();
            button2.onClick.AddListener(new UnityAction(callCreateNameRPC));
        }

        private void CloseCreateNamePanel()
        {
            CommonManager.Instance.closePopWindow();
        }

        private void callCreateNameRPC()
        {
            // newName is kept in a field because ChangeNameEvent writes it to userInfo when the
            // server confirms.
            newName = CreateNameInput.text.Trim();
            // Checks run in order: empty, allowed characters, then the bad-word filter. Each
            // failure shows its own message and sends nothing.
            if (string.IsNullOrEmpty(newName))
            {
                ShowError(this.getStr(0xcd9));
            }
            else if (!this.checkNameSymbol(newName))
            {
                ShowError(this.getStr(0xcd7));
            }
            else
            {
                string after = BadWordManager.Instance.processSentenceLogic(newName);
                // Any '*' in the filtered text marks a blocked word. The name itself cannot hold
                // '*' because checkNameSymbol already rejected it, so a star can only come from
                // the filter.
                foreach (char ch in after)
                {
                    if (ch == '*')
                    {
                        ShowError(this.getStr(0xcd8));
                        return;
                    }
                }
                LobbyManager.Instance.callRemoteParams("changePlayerName", new object[] { newName });
                // The loading overlay stays open until ChangeNameEvent closes it.
                CommonManager.Instance.openLoading(1f);
            }
        }

        /// <summary>
        /// Accepts only ASCII letters, ASCII digits and characters from U+4E00 to U+9FBB; an empty
        /// string passes. Encoding.ASCII turns any non-ASCII character into '?' (63), which is
        /// outside both ranges, so the regex decides. For example, 'A' (65) passes, '_' (95) fails,
        /// and a CJK character passes via the regex.
        /// </summary>
        private bool checkNameSymbol(string str)
        {
            foreach (char ch in str.ToCharArray())
            {
                int num = Encoding.ASCII.GetBytes(ch.ToString())[0];
                if (((num >= 0x41) && (num <= 90)) || ((num >= 0x61) && (num <= 0x7a)))
                {
                    continue;
                }
                bool flag = (num >= 0x30) && (num <= 0x39);
                if (!flag && !Regex.IsMatch(ch.ToString(), @"[\u4e00-\u9fbb]"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles the server reply to changePlayerName; para[0] is the result code.
        /// </summary>
        public void ChangeNameEvent(ArrayList para)
        {
            CommonManager.Instance.closeLoading();
            int num = Convert.ToInt32(para[0]);
            // Only success closes the panel and updates the local name. Failures leave the panel
            // open and show a message at a -100 offset.
            if (num == Constant.CHANGE_PLAYER_NAME_OK)
            {
                this.CloseCreateNamePanel();
                CommonManager.Instance.openNotify(this.getStr(0xdd7), 5, null);
                LobbyManager.Instance.userInfo.playerName = newName;
            }
            else if (num == Constant.CHANGE_PLAYER_NAME_FAIL_CHARNAME_IS_EXIST)
            {
                CommonManager.Instance.popWordY(this.getStr(0xdd8), -100f);
            }
            else
            {
                CommonManager.Instance.popWordY(this.getStr(0xdd9), -100f);
            }
        }

        /// <summary>
        /// Hides the preview root but keeps the model and ShopSoleWeaponCodename, so showing the
        /// same weapon again reuses it without reloading.
        /// </summary>
        public void closeShopWeapon()
        {
            if (this.ShopShowWeaponRoot != null)
            {
                this.ShopShowWeaponRoot.SetActive(false);
            }
        }

        /// <summary>
        /// Creates the preview root once, at the scene root with no rotation; ShowWeaponOnly
        /// positions it.
        /// </summary>
        private void initShopSoloWeapon()
        {
            this.ShopShowWeaponRoot = new GameObject("ShopShowWeaponRoot");
            Quaternion localRotation = Quaternion.Euler(0f, 0f, 0f);
            this.ShopShowWeaponRoot.transform.localRotation = localRotation;
        }

        /// <summary>
        /// Turns the model about its own position at 200 degrees per second, for example 3.2
        /// degrees in a 0.016 s frame. The axis (y, -x, 0) makes horizontal drag turn it about Y
        /// and vertical drag about X. Stamping rotateTime pauses the idle spin.
        /// </summary>
        public void spinShowWeapon(Vector2 vc2)
        {
            float num = (Time.deltaTime * 100f) * 2f;
            if (this.ShopSoleWeapon != null)
            {
                this.ShopSoleWeapon.transform.RotateAround(this.ShopSoleWeapon.transform.position, new Vector3(vc2.y, -vc2.x, 0f), num);
                this.rotateTime = Time.time;
            }
        }

        public void ShowWeaponOnly(string weaponCodeName, float posX = 129.592f)
        {
            if (this.ShopShowWeaponRoot == null)
            {
                this.initShopSoloWeapon();
            }
            Vector3 v = new Vector3(posX, -1.7f, -1166.6f);
            Quaternion q = Quaternion.Euler(0f, 0f, 0f);
            // 4:3 screens use a slightly different height and depth.
            if (this.bScreen4_3())
            {
                v = new Vector3(posX, -1.6f, -1166.22f);
            }
            this.ShopShowWeaponRoot.transform.localPosition = v;
            this.ShopShowWeaponRoot.SetActive(true);
            // The codename is stored before the asynchronous load starts, so repeated calls for
            // the same weapon while it loads start no second load. The model is built only in the
            // load callback.
            if (this.ShopSoleWeaponCodename != weaponCodeName)
            {
                this.ShopSoleWeaponCodename = weaponCodeName;
                base.StartCoroutine(this.loadWeaponBundleAuto(weaponCodeName, delegate {
                    this.WeaponOnlyObjOpen(weaponCodeName);
                }));
            }
        }

        private void WeaponOnlyObjOpen(string weaponCodeName)
        {
            // Destroys the previous model so only one sits under the root.
            if (this.ShopSoleWeapon != null)
            {
                Destroy(this.ShopSoleWeapon);
            }
            string shopWeaponBundleName = WeaponConstant.getWeaponAssetBundleName(weaponCodeName);
            AssetBundle weaponBundle = AssetManager.GetWeaponBundle(shopWeaponBundleName);
            if (weaponBundle != null)
            {
                // A shop_ prefab is preferred and shown at scale 0.014. Otherwise the lobby_
                // prefab is used at scale 1.4 with an anchor offset.
                UnityEngine.Object obj2 = weaponBundle.LoadAsset("shop_" + weaponCodeName);
                if (obj2 != null)
                {
                    this.ShopSoleWeapon = Instantiate(obj2) as GameObject;
                    this.ShopSoleWeapon.SetActive(true);
                    Transform transform = this.ShopSoleWeapon.transform;
                    transform.SetParent(this.ShopShowWeaponRoot.transform);
                    transform.transform.localPosition = Vector3.zero;
                    transform.transform.localScale = (Vector3)(Vector3.one * 0.014f);
                }
                else
                {
                    obj2 = weaponBundle.LoadAsset("lobby_" + weaponCodeName);
                    if (obj2 != null)
                    {
                        this.ShopSoleWeapon = Instantiate(obj2) as GameObject;
                        Transform weaponRoot = this.ShopSoleWeapon.transform;
                        weaponRoot.SetParent(this.ShopShowWeaponRoot.transform);
                        weaponRoot.transform.localPosition = Vector3.zero;
                        weaponRoot.transform.localScale = (Vector3)(Vector3.one * 1.4f);
                        weaponRoot.rotation = Quaternion.Euler(Vector3.zero);
                        Vector3 localBounds = Vector3.zero;
                        // The WeaponAnchor child is offset by minus the first skinned mesh's local
                        // bounds centre times 0.01. For example, a centre of (20, 5, 0) gives
                        // (-0.2, -0.05, 0). This needs at least one SkinnedMeshRenderer and a
                        // WeaponAnchor child.
                        SkinnedMeshRenderer[] componentsInChildren = weaponRoot.GetComponentsInChildren<SkinnedMeshRenderer>();
                        localBounds = componentsInChildren[0].localBounds.center;
                        Transform transform3 = weaponRoot.Find("WeaponAnchor");
                        // Looked up here, but read only in the subType 6 branch.
                        TplShopWeaponItem weaponItem = TplManager.Instance.getWeaponItem(weaponCodeName);
                        transform3.localPosition = localBounds * -0.01f;
                        // Named models get a fixed anchor rotation and scale. ak47_hero and
                        // rpk_hero also replace the bounds offset; sandan_hero keeps it.
                        if (weaponCodeName == "ak47_hero")
                        {
                            transform3.rotation = Quaternion.Euler(Vector3.zero);
                            transform3.localPosition = new Vector3(0f, 0f, 0f);
                            weaponRoot.transform.localScale = (Vector3)(Vector3.one * 1.2f);
                        }
                        else if (weaponCodeName == "rpk_hero")
                        {
                            transform3.rotation = Quaternion.Euler(Vector3.zero);
                            transform3.localPosition = new Vector3(0.2f, 0f, 0f);
                            weaponRoot.transform.localScale = (Vector3)(Vector3.one * 1f);
                        }
                        else if (weaponCodeName == "sandan_hero")
                        {
                            transform3.rotation = Quaternion.Euler(Vector3.zero);
                            weaponRoot.transform.localScale = (Vector3)(Vector3.one * 1.05f);
                        }
                        else if (ArrayEx.Contains<string>(this.upweapon, weaponCodeName))
                        {
                            transform3.rotation = Quaternion.Euler((Vector3)(Vector3.left * 90f));
                        }
                        else if (weaponItem.subType == 6)
                        {
                            transform3.rotation = Quaternion.Euler((Vector3)(Vector3.left * 90f));
                            transform3.localPosition = localBounds * -0.01f;
                            transform3.localPosition += Vector3.up * 0.01f;
                            weaponRoot.transform.localScale = (Vector3)((Vector3.one * 1.4f) * 1.8f);
                        }
                        else
                        {
                            transform3.rotation = Quaternion.Euler(Vector3.zero);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs loadWeaponBundle as a nested coroutine, passing the codename for both of its name
        /// arguments and forwarding afterAct.
        /// </summary>
        public IEnumerator loadWeaponBundleAuto(string codename, Action afterAct = null)
        {
            yield return this.loadWeaponBundle(codename, codename, afterAct);
        }

        /// <summary>
        /// Idle motion for the preview, resumed 0.3 s after the last drag. If the model is upright
        /// (x within 1 degree of 0 or 360, z at most 1), it turns about Y at 10 degrees per second.
        /// Otherwise x and z ease toward 0 while y is kept; for example, x = 30 in a 0.02 s frame
        /// moves 5% of the way, to 28.5.
        /// </summary>
        private void weaponShowSpinAuto()
        {
            if ((this.rotateTime + 0.3f) < Time.time)
            {
                if ((this.ShopSoleWeapon != null) && this.ShopShowWeaponRoot.activeSelf)
                {
                    Quaternion rotation = this.ShopSoleWeapon.transform.rotation;
                    float x = rotation.eulerAngles.x;
                    float y = rotation.eulerAngles.y;
                    float z = rotation.eulerAngles.z;
                    if (((Mathf.Abs(x) < 1f) || (Mathf.Abs(x) > 359f)) && (Mathf.Abs(z) <= 1f))
                    {
                        this.ShopSoleWeapon.transform.Rotate((Vector3)(Vector3.up * Time.deltaTime * 10f));
                    }
                    else
                    {
                        x = Mathf.LerpAngle(x, 0f, Time.deltaTime * 2.5f);
                        z = Mathf.LerpAngle(z, 0f, Time.deltaTime * 2.5f);
                        Quaternion quaternion2 = Quaternion.Euler(x, y, z);
                        this.ShopSoleWeapon.transform.rotation = quaternion2;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores its argument and only marks the lobby ready.
        /// </summary>
        private static void OnLobbyReady(bool bo)
        {
            lobbyIsReady = true;
        }

        private void OnCancelMatchClick()
        {
            this.unMatchGlobalRoom();
        }

        private void OnWeaponCheckEquipClick()
        {
            this.weaponCheckUI.SetActive(false);
            this.OnEquipUI();
        }

        private void OnWeaponCheckCloseClick()
        {
            this.weaponCheckUI.SetActive(false);
        }

        private void OnResumeCancelClick()
        {
            // Both resume buttons hide the prompt and close the pop-up layer; only confirm then
            // calls resumeRaceGame.
            playBtnSound(BtnSounds.Back);
            this.resumeObj.SetActive(false);
            this.closePopUpUI(true);
        }

        private void OnResumeConfirmClick()
        {
            playBtnSound(BtnSounds.MainClick);
            this.resumeObj.SetActive(false);
            this.closePopUpUI(true);
            this.resumeRaceGame();
        }

        /// <summary>
        /// Enumerator for the lobby start-up sequence; scene must be assigned before the first
        /// MoveNext. state is 0 before the first step, 1 while waiting, and -1 while running or
        /// done.
        /// </summary>
        private sealed class hv : IEnumerator, IDisposable, IEnumerator<object>
        {
            private object current;
            private int state;
            public LobbyScene scene;
            public Vector3 lightPosition;

            [System.Diagnostics.DebuggerHidden]
            public hv(int state)
            {
                this.state = state;
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                // State 0 logs once and state 1 resumes from a wait; both fall through to the
                // AwakeOK check. Any other state ends the sequence.
                switch (this.state)
                {
                    case 0:
                        this.state = -1;
                        Debug.Log("<color=red>Start 1 time " + Time.realtimeSinceStartup + "</color>");
                        break;

                    case 1:
                        this.state = -1;
                        break;

                    default:
                        return false;
                }
                // Yields null to wait one frame and retries, so the setup below runs only once
                // AwakeOK is true.
                if (!this.scene.AwakeOK)
                {
                    this.current = null;
                    this.state = 1;
                    return true;
                }
                if (LobbyManager.Instance.needgotologin)
                {
                    LobbyManager.Instance.needgotologin = false;
                    this.scene.gotoLoginDelay();
                }
                // Sends the event_12 stat if that key is absent, otherwise event_17 if that key is
                // absent. Event 0x55 is sent on every run that gets this far.
                if (!UserDataManager.UserDataExist("stat", "event_12"))
                {
                    AnalyzeManager.SendStatEvent(12, null, false, null, null);
                }
                else if (!UserDataManager.UserDataExist("stat", "event_17"))
                {
                    AnalyzeManager.SendStatEvent(0x11, null, false, null, null);
                }
                AnalyzeManager.SendStatEvent(0x55, null, false, null, null);
                // heartBeat is invoked by name after 1 s and then every 30 s.
                this.scene.InvokeRepeating("heartBeat", 1f, 30f);
                this.scene.screenWidth = Screen.width;
                this.scene.screenHeight = Screen.height;
                // Creates and places the players root. The rotation field first holds the body yaw
                // of 345.1794 and is copied to bodyrotation before being reused for the light.
                this.scene.body = new GameObject("players");
                this.scene.bodyPostion = new Vector3(129.36f, -3.047f, -1166.6f);
                this.scene.rotation = Quaternion.Euler(0f, 345.1794f, 0f);
                if (this.scene.bScreen4_3())
                {
                    this.scene.bodyPostion = new Vector3(129.58f, -2.98f, -1166.22f);
                }
                this.scene.bodyrotation = this.scene.rotation;
                this.scene.body.transform.localPosition = this.scene.bodyPostion;
                this.scene.body.transform.localRotation = this.scene.bodyrotation;
                // The light is parented to the body root, so its local offset and 180 degree yaw
                // follow the body. After this, rotation holds the 180 degree value.
                this.scene.bodyLight.transform.SetParent(this.scene.body.transform);
                this.lightPosition = new Vector3(0.377f, 1.313f, 0.423f);
                this.scene.rotation = Quaternion.Euler(0f, 180f, 0f);
                this.scene.bodyLight.transform.localPosition = this.lightPosition;
                this.scene.bodyLight.transform.localRotation = this.scene.rotation;
                // Flags a pending move into the room when a room user and room info exist, the
                // room name lacks the literal marker text, and the state is not already InRoom or
                // pveRoom.
                if ((((LobbyManager.Instance.roomUser != null) && (LobbyManager.Instance.RoomInfo != null)) && !LobbyManager.Instance.RoomInfo.roomName.Contains("匹配")) && ((LobbyManager.Instance.State != LobbyState.InRoom) && (LobbyManager.Instance.State != LobbyState.pveRoom)))
                {
                    this.scene.bWaiteGotoInRoom = true;
                }
                Debug.Log("<color=red>Start 1 time " + Time.realtimeSinceStartup + "</color>");
                // StartOK is set last, after all setup, and then the sequence ends.
                this.scene.StartOK = true;
                return false;
            }

            [System.Diagnostics.DebuggerHidden]
            public void Reset()
            {
                // Rewinding is not supported; running again needs a fresh instance.
                throw new NotSupportedException();
            }

            object IEnumerator<object>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get { return this.current; }
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get { return this.current; }
            }
        }

        /// <summary>
        /// Two-step enumerator for UI setup: the first step builds the top and background UI, and
        /// the second runs one frame later and calls check3DweaponView(false).
        /// </summary>
        private sealed class hw : IEnumerator, IDisposable, IEnumerator<object>
        {
            private object current;
            private int state;
            public LobbyScene scene;
            /// <summary>
            /// Set by the creator; it decides whether closeBG also runs.
            /// </summary>
            public int enterCount;

            [System.Diagnostics.DebuggerHidden]
            public hw(int state)
            {
                this.state = state;
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                switch (this.state)
                {
                    case 0:
                        this.state = -1;
                        // initTopAndBgUI runs for any enterCount of 0 or more. Only 0 also calls
                        // closeBG, and a negative count skips both.
                        if (this.enterCount > 0)
                        {
                            this.scene.initTopAndBgUI();
                        }
                        if (this.enterCount == 0)
                        {
                            this.scene.initTopAndBgUI();
                            this.scene.closeBG();
                        }
                        // Yields null so check3DweaponView runs on the next frame, after the UI
                        // built above.
                        this.current = null;
                        this.state = 1;
                        return true;

                    case 1:
                        this.state = -1;
                        this.scene.check3DweaponView(false);
                        break;
                }
                return false;
            }

            [System.Diagnostics.DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator<object>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get { return this.current; }
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get { return this.current; }
            }
        }

        private sealed partial class hx
        {
            private object cdg;
            private int cdh;
            public LobbyScene cdi;
            public GameObject cdj;
            public int cdk;
        }
    }
}
