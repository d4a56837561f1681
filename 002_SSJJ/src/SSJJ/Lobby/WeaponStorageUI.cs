/*
 * Runs the lobby weapon-storage screen: the player picks one of three boxes (CurrBoxIndex 1 to 3),
 * pays crystals or currency for a single or ten-item draw, and watches the reward reveal. Button
 * handlers check box energy, crystal stock and a click debounce, then send a remote call; the
 * storage type in that call is odd for normal draws and even for the super draw. Results come back
 * through eventHandler, which starts coroutines that play the opening effect and fill the
 * single-reward or ten-slot reward panel. Shared fields tie these steps together, chiefly
 * CurrBoxIndex, lastStorageType, lastNum, superItemData and the lock flags. A repeated super
 * result goes through a repeat alert that either claims the existing weapon or draws again. Once a
 * box's energy reaches 200, its buy panel is hidden, its super button is shown, and Update
 * animates the energy bar while energyFlag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model;
using Loader;
using System;
using SSJJ.Manager;
using SSJJ.Util;
using UnityEngine.UI;
using SSJJ.UI.View;
using DG.Tweening;
using System.Linq;

namespace SSJJ.Lobby
{

    /// <summary>
    /// MonoBehaviour behind the storage screen. Awake resolves every UI reference and wires all
    /// listeners, so the other methods assume those fields are non-null; Awake also subscribes to
    /// EventManager, and OnDestroy unsubscribes.
    /// </summary>
    public class WeaponStorageUI : MonoBehaviour
    {
        /// <summary>
        /// Owning lobby scene. It supplies the popup stack, the crystal counter, the level-up
        /// dialog and lastWeaponStorageType, which survives a visit to the shop detail page and
        /// back.
        /// </summary>
        public LobbyScene Scene;


        Button exitButton;

		Button exitBtn;

		/// <summary>
		/// Selected box: 1, 2 or 3, matching storageBtn[0..2]. Awake sets it to 3, and arrays
		/// indexed by box use CurrBoxIndex - 1.
		/// </summary>
		int CurrBoxIndex;

		Text CurrBoxText;

        /// <summary>
        /// The first button sits on the main panel and the second inside the reward popup; both
        /// call OnSuperBtn.
        /// </summary>
        Button StartupSuperBtn, StartupSuperBtnInPreview;

        Button But1Btn_Pop, Buy10Btn_pop;

        Image Buy1Cost_pop, Buy1crystal_pop;

        GameObject Cost_pop, CostCrystal_pop;

        Text Cost_Plus_Text_pop;

        Image hadcristal;

        /// <summary>
        /// View wrapper whose Init must run first in Awake, because the storage buttons, the super
        /// buttons and goMainUI are all read from it.
        /// </summary>
        WeaponStorageUIView v = new WeaponStorageUIView();


        /// <summary>
        /// storageBtn, weaponPanel, midPanel, energyText and useText are parallel arrays indexed by
        /// box minus one.
        /// </summary>
        Button[] storageBtn = new Button[3];

        GameObject[] weaponPanel = new GameObject[3];

        GameObject[] midPanel = new GameObject[3];

        Text[] energyText = new Text[3];

        Text[] useText = new Text[3];


        /// <summary>
        /// Crystal counts one draw of each size needs. checkBuyEnough and setBuyAlertText compare
        /// them with the crystals held.
        /// </summary>
        int Buy1Const = 30;

        int Buy10Const = 270;

        /// <summary>
        /// Rarity icons filled in Awake from the lobby asset bundle; showWeaponIcon maps weapon
        /// colors 3, 4 and 5 to slots 0, 1 and 2.
        /// </summary>
        Sprite[] WeaponIcons = new Sprite[] { null, null, null };


        /// <summary>
        /// Shorthand for a localized string by numeric id.
        /// </summary>
        string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }


        GameObject ruleDesObj;
        Button ruleDesBtn, CloseRuleDesBtn;


        /// <summary>
        /// Confirmation dialog shown when crystals are short; its OK listener is replaced on every
        /// buy click.
        /// </summary>
        GameObject buyAlertObj;
        Text BuyAlertText;
        Toggle buyToggle;
        Button buyAlertOK, buyAlertCancel;
        Text sureText;


        GameObject repeatedAlertObj;
        Text repeateAlertText;
        Button repeateAlertOK, repeateAlertCancel;//重复抽取弹窗
        /// <summary>
        /// Set by CallBackLuckyDrawBulk when the server reports status 2. get10RewardTxt consumes
        /// and clears it at the first super item it reveals.
        /// </summary>
        bool bRepetIn10 = false;//10连抽是否出现重复抽取


        /// <summary>
        /// Super items found in the current ten-draw, in reveal order; ShowSupergrid always
        /// displays the last entry.
        /// </summary>
        ArrayList superList = new ArrayList();

        public GameObject popNotice;

        public GameObject weaponStorageAnyMore;

        public GameObject obj1Nomal, obj1Super;

        public GameObject rewardSuper;

        public GameObject superItem;

        float TIME_0_5 = 0.5f;

        /// <summary>
        /// Number of super items revealed so far in the current ten-draw; superCount - 1 indexes
        /// the newest entry of superList.
        /// </summary>
        int superCount;

        Button closeSuperBtn;

        Text previewTitleText;

        public GameObject preview, reviewGird;

        GameObject reviewItem;

        GameObject mapList, mapRoleItem;

        List<GameObject> mapItems = new List<GameObject>();

        public Button taskOkbtn;

        Button closeobj1Btn;

        public Button okBtn;


        /// <summary>
        /// Server table "weapon_storage", keyed by reward id, whose values are Hashtables with at
        /// least comment, kind, itemId, time, rate, type and id. It is loaded lazily on first use.
        /// </summary>
        public Hashtable tmpReward;

        public Dictionary<int, TplShopStuffItem> itemTmp;

        GameObject[] superWeaponPanel = new GameObject[3];

        public GameObject rewardObj1;

        public Button closeReward1;

        public GameObject rewardObj10;

        /// <summary>
        /// firstPreviewFlag marks an automatic first-visit preview. closePreviewLock and animLock
        /// keep the close animation from being retriggered; animLock also blocks box switching.
        /// closePreviewTask is the pending auto-close.
        /// </summary>
        bool firstPreviewFlag = false;
        bool closePreviewLock = false;
        bool animLock = false;
        bool enoughCrystal = false;
        CoroutineTaskManager.CoroutineTask closePreviewTask = null;

        /// <summary>
        /// Effect objects found under the sibling "Effects" node of popNotice. They are toggled on
        /// and off rather than instantiated.
        /// </summary>
        GameObject fireStar, fireCircle, buy10effect, buyOnce, openBoxEffect,QuanEffect;

        /// <summary>
        /// While true, Update eases the energy bar toward its target each frame; energyEffect
        /// clears it once the bar arrives.
        /// </summary>
        bool energyFlag = false;

        bool startFlag = false;

        /// <summary>
        /// Set by the "lvChanged" event; OpenLvUp shows the dialog for toLv after the reward
        /// presentation and clears the flag.
        /// </summary>
        bool needLvUP = false;

        int toLv = 5;

        /// <summary>
        /// Delay between revealing successive ten-draw slots. showPopNotice and closeSuperPop set
        /// it to 0.5 s, and setSpeed sets it to 0 so the remaining slots appear at once.
        /// </summary>
        float reward10speed;
        bool superObjOpen = false;

        int ShakeHash;

        /// <summary>
        /// When true, the next onClosePop only returns from the single-reward view to the ten-slot
        /// grid instead of closing the whole popup.
        /// </summary>
        bool repetbackClose = false;
        Animator PopShake;

        GameObject MainEnergyEffect;

        /// <summary>
        /// Time of the last accepted click, used by checkClickTime; ShowSupergrid also resets it so
        /// the super popup cannot be closed straight away.
        /// </summary>
        DateTime clickTime;

        Animator animUI;

        /// <summary>
        /// Storage type of the draw in progress: 1, 3 or 5 for normal draws, 2, 4 or 6 for super or
        /// repeat handling, and 0 when idle. showPopNotice and the remote calls read it.
        /// </summary>
        int lastStorageType;

        /// <summary>
        /// Draw size sent by BuyRemote: 1 for single, 2 for ten, 0 after a box switch. onClosePop
        /// uses it to choose which closing effect to replay.
        /// </summary>
        int lastNum;

        /// <summary>
        /// Reward row of the most recent super item. getRewardTxt overwrites it when a single draw
        /// yields a super item, and get10RewardTxt reads it after waiting.
        /// </summary>
        Hashtable superItemData;

        public void Awake()
        {
            // Must come before any access to v's members below.
            v.Init(this);

            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");

            // Clearing listeners first means a repeated Awake on the same button cannot stack
            // duplicate exit handlers.
            exitButton.onClick.RemoveAllListeners();

            exitButton.onClick.AddListener(onExitButtonClick);

            // Defaults to the third box; Start may replace it with the box remembered by the
            // scene.
            CurrBoxIndex = 3;

            var main = v.goMainUI.transform;

            storageBtn[0] = v.btnSilverBtn;

            storageBtn[1] = v.btnEliteBtn;

            storageBtn[2] = v.btnGoldBtn;

            StartupSuperBtn = v.btnStartupSuperBtn;

            StartupSuperBtn.onClick.AddListener(OnSuperBtn);

            // Adds a soft mask to the shine layer of each super button, using the parent image's
            // texture as the alpha mask and the parent rect for scaling. The same setup is
            // repeated for the preview button.
            var superBtn = StartupSuperBtn.transform.Find("superliuguang/superSoftMask");

            var softMask = superBtn.gameObject.AddComponent<UnityEngine.UI.Extensions.SoftMaskScript>();

            softMask.MaskArea = superBtn.GetComponent<RectTransform>();

            softMask.maskScalingRect = superBtn.transform.parent.GetComponent<RectTransform>();

            softMask.AlphaMask = superBtn.transform.parent.GetComponent<Image>().sprite.texture;

            StartupSuperBtnInPreview = v.btnStartupSuperBtnInPreview;

            StartupSuperBtnInPreview.onClick.AddListener(OnSuperBtn);

            superBtn = StartupSuperBtnInPreview.transform.Find("superliuguang/superSoftMask");

            softMask = superBtn.gameObject.AddComponent<UnityEngine.UI.Extensions.SoftMaskScript>();

            softMask.MaskArea = superBtn.GetComponent<RectTransform>();

            softMask.maskScalingRect = superBtn.transform.parent.GetComponent<RectTransform>();

            softMask.AlphaMask = superBtn.transform.parent.GetComponent<Image>().sprite.texture;

            MainEnergyEffect = ObjectUtility.FindObject("MainEnergyEffect");

            // Per-box wiring. Each panel's buy buttons call the shared handlers, which act on
            // CurrBoxIndex rather than on the loop index, so the listeners do not capture i.
            for (int i = 0; i < 3; i++)
            {
                weaponPanel[i] = main.Find("WeaponPanels/weaponsPanl" + (i + 1)).gameObject;

                midPanel[i] = weaponPanel[i].transform.FindChild("midPanl").gameObject;

                weaponPanel[i].transform.FindChild("midPanl/midMain/buy1Btn").gameObject.GetComponent<Button>().onClick.AddListener(OnBuy1Click);

                weaponPanel[i].transform.FindChild("midPanl/midMain/buy10Btn").gameObject.GetComponent<Button>().onClick.AddListener(OnBuy10Click);

                energyText[i] = weaponPanel[i].transform.FindChild("midPanl/midMain/energy").GetComponent<Text>();

                useText[i] = weaponPanel[i].transform.FindChild("midPanl/midMain/useText").GetComponent<Text>();

                // The super item, the show-super button and the whole midMain area all open the
                // reward preview; GetOrCreateComponent adds a Button to midMain if it has none.
                weaponPanel[i].transform.FindChild("superItem").GetComponent<Button>().onClick.AddListener(previreReward);
                weaponPanel[i].transform.FindChild("midPanl/midMain/showSuperBtn").GetComponent<Button>().onClick.AddListener(previreReward);
                superWeaponPanel[i] = weaponPanel[i].transform.FindChild("midPanl/midMain").gameObject;
                superWeaponPanel[i].GetOrCreateComponent<Button>().onClick.AddListener(previreReward);

                //anymore
                var perssEventPlayer = weaponPanel[i].transform.FindChild("limitItem").gameObject.GetOrCreateComponent<UI.PressDownEffect>();
                // Pressing the limit item shows the tips text and releasing hides it; listeners
                // are cleared before being added so none are duplicated.
                perssEventPlayer.delayTime = 0.2f;
                perssEventPlayer.onPress.RemoveAllListeners();
                perssEventPlayer.onUp.RemoveAllListeners();
                perssEventPlayer.onLongPress.RemoveAllListeners();
                perssEventPlayer.onPress.AddListener(() =>
                {
                    showAnyMoreTips();
                });
                perssEventPlayer.onUp.AddListener(() =>
                {
                    weaponStorageAnyMore.SetActive(false);
                });

                // Child names follow "reviewItem_<kind>_<weaponId>", so "reviewItem_1_205" gives
                // kindId 1 and weaponId 205. The ids are declared inside the loop, so each lambda
                // keeps its own pair.
                for (int k = 0; k < weaponPanel[i].transform.childCount; k++)
                {
                    var child = weaponPanel[i].transform.GetChild(k).gameObject;
                    if (child.name.Contains("reviewItem_"))
                    {
                        var names = child.name.Split('_');
                        var weaponId = Convert.ToInt32(names[2]);
                        var kindId = Convert.ToInt32(names[1]);
                        child.transform.GetComponent<Button>().onClick.AddListener(() => {
                            onShowDetailClick(kindId, weaponId, 0);
                        });
                    }
                }

            }

            // Tab buttons only set the box index and refresh through setCurrBoxText, which ignores
            // the switch while animLock is held.
            storageBtn[0].onClick.AddListener(() =>
            {
                CurrBoxIndex = 1;

                setCurrBoxText(CurrBoxIndex);
            });

            storageBtn[1].onClick.AddListener(() =>
            {
                CurrBoxIndex = 2;

                setCurrBoxText(CurrBoxIndex);
            });

            storageBtn[2].onClick.AddListener(() =>
            {
                CurrBoxIndex = 3;

                setCurrBoxText(CurrBoxIndex);

            });


            // popNotice and preview are switched on while the lookups below run and switched off
            // again later in Awake (preview at the ClosePreviwBtn step, popNotice at the end).
            popNotice = ObjectUtility.FindObjectInChild(this.transform, "popNotice");

            popNotice.SetActive(true);

            preview = ObjectUtility.FindObjectInChild(this.transform, "preview");

            preview.SetActive(true);
            // The preview starts at zero scale and tweens to full size over 0.5 s whenever it
            // becomes visible.
            preview.transform.localScale = Vector3.zero;
            preview.transform.DOScale(1f, 0.5f);

            // The main panel is hidden during these lookups and shown again once the preview is
            // closed.
            v.goMainUI.SetActive(false);

            Buy1Cost_pop = Loader.ObjectUtility.FindComponent<Image>("Buy1Cost_pop");
            Buy1crystal_pop = Loader.ObjectUtility.FindComponent<Image>("Buy1crystal_pop");
            Cost_pop = Loader.ObjectUtility.FindObject("Cost_pop");
            CostCrystal_pop = Loader.ObjectUtility.FindObject("CostCrystal_pop");
            Cost_Plus_Text_pop = Loader.ObjectUtility.FindComponent<Text>("Cost_Plus_Text_pop");

            for (int i = 0; i < 3; i++)
            {
                WeaponIcons[i] = AssetManager.GetSprite("Scenes/scene_lobby_asset", "WeaponIcon" + (i + 1));
            }


            But1Btn_Pop = Loader.ObjectUtility.FindComponent<Button>("But1Btn_Pop");
            Buy10Btn_pop = Loader.ObjectUtility.FindComponent<Button>("Buy10Btn_pop");
            But1Btn_Pop.onClick.AddListener(OnBuy1Click);
            Buy10Btn_pop.onClick.AddListener(OnBuy10Click);

            obj1Nomal = Loader.ObjectUtility.FindObject("obj1Nomal");
            obj1Super = Loader.ObjectUtility.FindObject("obj1Super");

            rewardSuper = Loader.ObjectUtility.FindObject("rewardSuper");
            superItem = Loader.ObjectUtility.FindObject("rewardsuperItem");
            closeSuperBtn = Loader.ObjectUtility.FindComponent<Button>("closeSuperBtn");
            closeSuperBtn.onClick.AddListener(closeSuperPop);


            previewTitleText = Loader.ObjectUtility.FindComponent<Text>("previewTitleText");

            taskOkbtn = Loader.ObjectUtility.FindComponent<Button>("taskOk");
            taskOkbtn.onClick.AddListener(onClosePop);

            closeReward1 = Loader.ObjectUtility.FindComponent<Button>("closeReward1");
            closeReward1.onClick.AddListener(onClosePop);

            okBtn = Loader.ObjectUtility.FindComponent<Button>("okBtn");
            okBtn.onClick.AddListener(onClosePop);

            closeobj1Btn = Loader.ObjectUtility.FindComponent<Button>("closeobj1Btn");
            closeobj1Btn.onClick.AddListener(onClosePop);
            closeobj1Btn.gameObject.SetActive(false);

            rewardObj1 = Loader.ObjectUtility.FindObject("rewardObj1");
            rewardObj10 = Loader.ObjectUtility.FindObject("rewardObj10");

            // Tapping the popup background calls setSpeed, which drops the ten-draw reveal delay
            // to zero.
            popNotice.transform.GetComponent<Button>().onClick.AddListener(setSpeed);

            rewardSuper.SetActive(false);

            reviewGird = Loader.ObjectUtility.FindObject("reviewGird");

            reviewItem = Loader.ObjectUtility.FindObject("previewItem");
            reviewItem.SetActive(false);

            // The Animator stays disabled until a preview is opened, because previreReward and
            // closePreviewAnim enable it before setting their triggers.
            animUI = GetComponent<Animator>();
            animUI.enabled = false;
            preview.transform.Find("ClosePreviwBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                closePreviewAnim();
            });

            preview.SetActive(false);

            v.goMainUI.SetActive(true);



            // Every server result reaches this screen through this subscription; OnDestroy removes
            // it.
            EventManager.Instance.Event += eventHandler;

            var effectPool = popNotice.transform.parent.Find("Effects");
            fireCircle = effectPool.Find("FX").gameObject;
            fireStar = effectPool.Find("hx").gameObject;
            openBoxEffect = effectPool.Find("effectui").gameObject;
            buy10effect = effectPool.Find("buy10effect").gameObject;
            buyOnce = effectPool.Find("buyOnce").gameObject;
            QuanEffect = effectPool.Find("Quan").gameObject;

            PopShake = popNotice.GetComponent<Animator>();
            PopShake.enabled = true;
            // Hash of the "shake" trigger, cached so super reveals can call SetTrigger without
            // rehashing.
            ShakeHash = Animator.StringToHash("shake");

            ruleDesObj = ObjectUtility.FindObjectInChild(this.transform, "RuleDesPanel");
            ruleDesBtn = ObjectUtility.FindComponent<Button>("ruleDesBtn");
            ruleDesBtn.onClick.AddListener(() =>
            {
                ruleDesObj.SetActive(true);
                Scene.showPopUpUI(ruleDesObj.transform);

            });
            CloseRuleDesBtn = ObjectUtility.FindObjectInChild(this.transform, "CloseRuleDesBtn").GetComponent<Button>();
            CloseRuleDesBtn.onClick.AddListener(() =>
            {
                ruleDesObj.SetActive(false);
                Scene.closePopUpUI(true);
            });



            buyAlertObj = ObjectUtility.FindObjectInChild(this.transform, "BuyAlert");
            BuyAlertText = buyAlertObj.transform.Find("AlertBg/BuyAlertText").GetComponent<Text>();
            buyToggle = buyAlertObj.transform.Find("AlertBg/Toggle").GetComponent<Toggle>();
            // Ticking the toggle stores today's date, which suppresses the buy alert until the
            // date changes.
            buyToggle.onValueChanged.AddListener(ToggleChange);
            buyAlertOK = buyAlertObj.transform.Find("AlertBg/OK").GetComponent<Button>();
            buyAlertCancel = buyAlertObj.transform.Find("AlertBg/Cancel").GetComponent<Button>();
            buyAlertCancel.onClick.AddListener(() =>
            {
                buyAlertObj.SetActive(false);
            });

            sureText = ObjectUtility.FindObjectInChild(this.transform, "sureText").GetComponent<Text>();


            weaponStorageAnyMore = ObjectUtility.FindObjectInChild(this.transform, "weaponStorageAnyMore");
            weaponStorageAnyMore.SetActive(false);




            repeatedAlertObj = ObjectUtility.FindObjectInChild(this.transform, "repeatedAlert");
            repeateAlertText = repeatedAlertObj.transform.Find("AlertBg/repeateAlertText").GetComponent<Text>();
            repeateAlertOK = repeatedAlertObj.transform.Find("AlertBg/OK").GetComponent<Button>();
            repeateAlertCancel = repeatedAlertObj.transform.Find("AlertBg/Cancel").GetComponent<Button>();
            // OK claims the weapon already owned for lastStorageType and Cancel asks for a fresh
            // draw; both then hide the alert.
            repeateAlertOK.onClick.AddListener(() =>
            {
                getExistForeverWeapon(); ;
                repeatedAlertObj.SetActive(false);
            });
            repeateAlertCancel.onClick.AddListener(() =>
            {
                repeateluckyDrawSingleMobile();
                repeatedAlertObj.SetActive(false);
            });

            // Sets the lobby top bar title for this screen.
            LobbyManager.Instance.Scene.setTopTitle(getStr(404));

            popNotice.SetActive(false);
        }

        /// <summary>
        /// Asks the server to draw again for lastStorageType. It depends on that field already
        /// holding the pending repeat type (2, 4 or 6) set by checkRepetWeaponExist or the draw
        /// callbacks.
        /// </summary>
        void repeateluckyDrawSingleMobile()
        {
            ArrayList args = new ArrayList();
            args.Add(lastStorageType);
            LobbyManager.Instance.callRemote("luckyDrawMobile", args);
        }
        /// <summary>
        /// Asks the server to grant the already-owned weapon for lastStorageType; the reply arrives
        /// as "callBackGetExistForeverWeapon".
        /// </summary>
        void getExistForeverWeapon()
        {
            ArrayList args = new ArrayList();
            args.Add(lastStorageType);
            LobbyManager.Instance.callRemote("getExistForeverWeapon", args);
        }

        /// <summary>
        /// Coroutine that reveals a ten-draw. It opens the popup, shuffles the order of the
        /// '|'-separated reward ids, then fills one slot per id, waiting reward10speed seconds
        /// between slots. It pauses on super items until the super popup, or the repeat alert,
        /// hands control back.
        /// </summary>
        IEnumerator get10RewardTxt(int storageType, string itemString)
        {
            // Builds the confirm line for a ten-draw of this storage type.
            setSureText(storageType, 10);

            // Hides the first twelve children of the grid; slots are re-enabled one by one as they
            // are filled.
            for (int i = 0; i < 12; i++)
            {
                rewardObj10.transform.GetChild(i).gameObject.SetActive(false);
            }

            showPopNotice(10);

            // Both tables are loaded on first use and then reused.
            if (tmpReward == null)
            {
                tmpReward = LobbyManager.Instance.tpDataList["weapon_storage"] as Hashtable;
            }
            if (itemTmp == null) itemTmp = TplManager.Instance.getShopStuffItem();

            string txt = getStr(2121) + "：\n";

            int num = 0;


            // Resets the super tracking state from any earlier ten-draw.
            superCount = 0;

            superList.Clear();

            string[] paths = itemString.Split(new char[] { '|' });
            string[] images = new string[paths.Length];

            // Rotates the list by a random start in 0..8: with randomStart 3, i = 0..6 maps to
            // 3..9 and i = 7..9 maps to 0..2. Num is never above 9, so the mapping covers paths
            // only when it holds exactly ten ids.
            int randomStart = UnityEngine.Random.Range(0, 9);
            for (int i = 0; i < paths.Length; i++)
            {
                int Num = 0;
                if (i + randomStart > 9) Num = i + randomStart - 10;
                else Num = i + randomStart;
                images[i] = paths[Num];
            }



            Dictionary<Image, string> ImageAndSprites = new Dictionary<Image, string>();
            // Short pause so the popup is visible before the first slot appears.
            yield return new WaitForSeconds(0.2f);
            foreach (string v in images)
            {
                string comment = "";
                int id = Convert.ToInt32(v);
                Debug.Log("get10RewardTxt :id : " + id);
                // Looks up the reward row; the Hashtable key is the int id, so the table's keys
                // must be boxed ints for this lookup to find a row.
                var shopWeapon = tmpReward[id] as Hashtable;
                TplShopWeaponItem weapon = TplManager.Instance.getShopWeapon()[Convert.ToInt32(shopWeapon["itemId"])];
                Transform tr = rewardObj10.transform.GetChild(num);
                var image = tr.transform.Find("maskbg/itemsmallImage").GetComponent<Image>();
                // Reward art chosen by kind and itemId, shown at 0.42 of native size; reward id 42
                // gets its own offset, and id 40 a larger scale just below.
                image.sprite = SpriteProvider.getSprite(Convert.ToInt32(shopWeapon["kind"]), Convert.ToInt32(shopWeapon["itemId"]));
                image.SetNativeSize();
                image.transform.localScale = new Vector3(0.42f, 0.42f, 1f);
                if (id == 42) image.transform.localPosition = new Vector3(-28.2f, -85.5f, 1f);
                else image.transform.localPosition = new Vector3(0, 0, 1f);

                if (id == 40) image.transform.localScale = new Vector3(0.82f, 0.82f, 1f);
                // Comments are read as "prefix-name"; the prefix decides between the super and
                // normal background, and segment 1 is the display name.
                string superStr = shopWeapon["comment"].ToString().Split(new char[] { '-' })[0];
                string superTxt = "";
                // Super item: records it, swaps the background, and calls ShowSupergrid, which
                // hides the grid and shows the super popup.
                if (superStr.Contains("超级"))
                {
                    superItemData = shopWeapon;
                    tr.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_weaponstorage", "NewSuperWeaponBg");
                    superTxt = "<color=#FF0000FF>" + shopWeapon["comment"].ToString().Split(new char[] { '-' })[1] + "</color>";
                    comment = shopWeapon["comment"].ToString().Split(new char[] { '-' })[1];
                    superCount++;
                    superList.Add(shopWeapon);
                    ShowSupergrid();
                    // For a reported repeat, waits one second by wall clock, then opens the repeat
                    // alert with the red name. repetbackClose makes the next close return to this
                    // grid.
                    if (bRepetIn10)
                    {
                        repetbackClose = true;
                        bRepetIn10 = false;
                        DateTime repetTime = DateTime.Now;
                        Debug.Log("repetTime :" + (DateTime.Now - repetTime).TotalMilliseconds);
                        while ((DateTime.Now - repetTime).TotalMilliseconds < 1000)
                        {
                            yield return null;
                        }
                        showRepetAlertUI(0, superTxt);
                    }
                    // Blocks until the grid is active again. closeSuperPop and the repetbackClose
                    // path of onClosePop both reactivate it.
                    while (!rewardObj10.activeSelf)
                    {
                        yield return null;
                    }
                    // Re-reads superItemData because, while this coroutine waited, a single-draw
                    // result for a super item can have replaced it through getRewardTxt; the slot
                    // then shows that item's name and art.
                    superList[superCount - 1] = superItemData;
                    superTxt = "<color=#FF0000FF>" + superItemData["comment"].ToString().Split(new char[] { '-' })[1] + "</color>";
                    comment = superItemData["comment"].ToString().Split(new char[] { '-' })[1];
                    image.sprite = SpriteProvider.getSprite(Convert.ToInt32(shopWeapon["kind"]), Convert.ToInt32(superItemData["itemId"]));
                    image.SetNativeSize();
                    image.transform.localScale = new Vector3(0.42f, 0.42f, 1f);
                }
                else
                {
                    // Normal item: shows segment 1 of the comment when there is a dash and the
                    // whole comment otherwise, in light grey.
                    if (shopWeapon["comment"].ToString().Split(new char[] { '-' }).Length > 1)
                    {
                        superTxt = "<color=#E7E7E7FF>" + shopWeapon["comment"].ToString().Split(new char[] { '-' })[1] + "</color>";
                        comment = shopWeapon["comment"].ToString().Split(new char[] { '-' })[1];
                    }
                    else
                    {
                        superTxt = superTxt = "<color=#E7E7E7FF>" + shopWeapon["comment"].ToString() + "</color>";
                        comment = shopWeapon["comment"].ToString();
                    }
                    tr.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_weaponstorage", "NewNomalWeaponBg");
                }
                // time is in hours and is shown in whole days: 168 becomes "7" plus string 437,
                // and 30 becomes "1" by integer division. Zero time gets a trailing space instead.
                if (Convert.ToInt32(shopWeapon["time"]) != 0)
                {
                    comment = comment + " " + Convert.ToInt32(shopWeapon["time"]) / 24 + LanguageManager.GetString(437);
                }
                else
                {
                    comment += " ";
                }

                // A permanent weapon (kind 1, time 0) gets larger gold text with string 453
                // appended; every other item uses 24-point white text. PermanentFlag is hidden on
                // both paths.
                if (Convert.ToInt32(shopWeapon["kind"]) == 1 && Convert.ToInt32(shopWeapon["time"]) == 0)
                {
                    tr.transform.Find("itemdes/PermanentFlag").gameObject.SetActive(false);
                    comment = "<size=34><color=#ffd023ff>" + comment + LanguageManager.GetString(453) + "</color></size>";
                }
                else
                {
                    tr.transform.Find("itemdes/PermanentFlag").gameObject.SetActive(false);
                    comment.Trim();
                    comment = "<size=24><color=#ffffffff>" + comment + "</color></size>";
                }


                Text text = (tr.transform.Find("itemdes/roleName")).GetComponent<Text>();
                text.horizontalOverflow = HorizontalWrapMode.Overflow;
                // Kind 1 rows take the weapon's rarity color and icon; colors without an icon hide
                // it. Permanent weapons get a 1.3× icon.
                if (Convert.ToInt32(shopWeapon["kind"]) == 1)
                {
                    UI.WeaponNameColor.SetColorName(text.gameObject, weapon.color);

                    var weaponicon = (tr.transform.Find("itemdes/WeaponIconItem")).GetComponent<Image>();
                    if (showWeaponIcon(weapon.color) == null)
                    {
                        weaponicon.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (Convert.ToInt32(shopWeapon["kind"]) == 1 && Convert.ToInt32(shopWeapon["time"]) == 0)
                        {
                            weaponicon.rectTransform.localScale = new Vector3(1.3f, 1.3f, 1f);
                        }
                        else
                        {
                            weaponicon.rectTransform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        weaponicon.sprite = showWeaponIcon(weapon.color);
                        weaponicon.gameObject.SetActive(true);
                    }

                }
                else
                {
                    var weaponicon = (tr.transform.Find("itemdes/WeaponIconItem")).GetComponent<Image>();
                    weaponicon.gameObject.SetActive(false);
                    UI.WeaponNameColor.SetColorName(text.gameObject, 0);
                }

                // Reuses an existing Outline or adds one, so repeated reveals do not pile up
                // outline components.
                var ouline = text.gameObject.GetComponent<Outline>() ?? text.gameObject.AddComponent<Outline>();
                ouline.effectColor = new Color(0, 0, 0, 1);

                text.text = comment;

                tr.gameObject.SetActive(true);

                // Child 2 of the slot is switched on with it; ShowSupergrid switches child 2 off
                // on active slots while the super popup is open.
                tr.GetChild(2).gameObject.SetActive(true);

                num++;
                Debug.Log("WaitForSeconds(reward10speed); : " + reward10speed);
                // Wait between slots; after setSpeed this becomes zero and the remaining slots
                // fill on consecutive frames.
                yield return new WaitForSeconds(reward10speed);
            }


            // Shows the close and buy-again buttons only after all slots are revealed, then
            // refreshes the energy display.
            rewardObj10.transform.FindChild("taskOk").gameObject.SetActive(true);
            rewardObj10.transform.FindChild("buy10morebtn").gameObject.SetActive(true);
            updateEnergyText(CurrBoxIndex);
        }

        /// <summary>
        /// Loads the bundle if it is not cached, then assigns each image its sprite at native size,
        /// one every ITEM_CREATE_TIME seconds.
        /// </summary>
        IEnumerator LoadSprites(string bundleName, Dictionary<Image, string> ImageAndSprites)
        {
            var assetBundle = AssetManager.GetBundle(bundleName);

            if (assetBundle == null)
            {
                yield return StartCoroutine(AssetManager.LoadBundle(bundleName));

                assetBundle = AssetManager.GetBundle(bundleName);
            }
            foreach (var item in ImageAndSprites)
            {
                item.Key.sprite = assetBundle.LoadAsset<Sprite>(item.Value);
                item.Key.SetNativeSize();
                yield return new WaitForSeconds(UIConst.ITEM_CREATE_TIME);
            }
        }

        /// <summary>
        /// Switches from the ten-slot grid to the super popup for the newest entry in superList,
        /// with the fire ring and a shake. Resetting clickTime makes closeSuperPop ignore clicks
        /// for the next 1250 ms.
        /// </summary>
        void ShowSupergrid()
        {
            clickTime = DateTime.Now;
            superObjOpen = true;
            // Hides child 2 of each active slot among the first ten, which get10RewardTxt turns
            // back on as it fills slots.
            for (int i = 0; i < 10; i++)
            {
                var child = rewardObj10.transform.GetChild(i).gameObject;
                if (child.activeSelf) child.transform.GetChild(2).gameObject.SetActive(false);
            }
            rewardObj10.SetActive(false);
            rewardSuper.SetActive(superObjOpen);
            fireCircle.SetActive(true);
            PopShake.SetTrigger(ShakeHash);

            Hashtable superWeapon = superList[superList.Count - 1] as Hashtable;
            var image = superItem.transform.GetChild(0).GetComponent<Image>();
            image.sprite = SpriteProvider.getSprite(Convert.ToInt32(superWeapon["kind"]), Convert.ToInt32(superWeapon["itemId"]));
            image.SetNativeSize();

            string superTxt = "";
            if (superWeapon["comment"].ToString().Split(new char[] { '-' }).Length > 1)
            {
                superTxt = "<color=#FF0000FF>" + superWeapon["comment"].ToString().Split(new char[] { '-' })[1] + "</color>";
            }
            else superTxt = "<color=#FF0000FF>" + superWeapon["comment"].ToString() + "</color>";

            // Timed items show their days using the same hours / 24 rule; permanent ones show
            // string 453.
            if (Convert.ToInt32(superWeapon["time"]) != 0)
            {
                superTxt = superTxt + "   " + Convert.ToInt32(superWeapon["time"]) / 24 + LanguageManager.GetString(437);
            }
            else superTxt = superTxt + "   " + getStr(453);

            superItem.transform.Find("textBg/nameText").GetComponent<Text>().text = superTxt;

            TplShopWeaponItem weapon = TplManager.Instance.getShopWeapon()[Convert.ToInt32(superWeapon["itemId"])];
            var weaponicon = superItem.transform.Find("textBg/WeaponIconSuper").GetComponent<Image>();
            // Rarity icon is disabled, not deactivated, when the color has none.
            if (showWeaponIcon(weapon.color) == null)
            {
                weaponicon.enabled = false;
            }
            else
            {
                weaponicon.sprite = showWeaponIcon(weapon.color);
                weaponicon.enabled = true;
            }
        }

        /// <summary>
        /// Leaves the super popup and resumes the grid, which lets the waiting loop in
        /// get10RewardTxt continue at the normal 0.5 s pace; any pending level-up opens now.
        /// </summary>
        void closeSuperPop()
        {
            if (!checkClickTime()) return;
            superObjOpen = false;
            rewardSuper.SetActive(superObjOpen);
            rewardObj10.SetActive(true);
            reward10speed = TIME_0_5;
            fireCircle.SetActive(false);
            if (needLvUP) OpenLvUp();
        }

        /// <summary>
        /// The lobby's automatic level-up popup is held off while this screen is open;
        /// onExitButtonClick turns it back on.
        /// </summary>
        public void Start()
        {
            Scene.AutoPopLvUp = false;
            CommonManager.Instance.closeLoading();

            // Returns to the box that was active before onShowDetailClick left for the shop, and
            // clears it so it applies only once.
            if (Scene.lastWeaponStorageType > 0)
            {
                CurrBoxIndex = Scene.lastWeaponStorageType;

                Scene.lastWeaponStorageType = 0;

            }

            setCurrBoxText(CurrBoxIndex);
        }


        /// <summary>
        /// Refreshes the selected box whenever the screen is re-enabled; in Unity this also runs
        /// after Awake and before Start.
        /// </summary>
        public void OnEnable()
        {
            setCurrBoxText(CurrBoxIndex);
        }

        /// <summary>
        /// Fills the preview grid with the rewards of the current box and shows it over the main
        /// panel. It does nothing while the box-opening effect is active.
        /// </summary>
        void previreReward()
        {
            if (openBoxEffect.gameObject.activeSelf) return;
            animUI.enabled = true;
            animUI.SetTrigger("previewIdle");
            switch (CurrBoxIndex)
            {
                case 1:
                    previewTitleText.text = getStr(1020);
                    break;
                case 2:
                    previewTitleText.text = getStr(1022);
                    break;
                case 3:
                    previewTitleText.text = getStr(1024);
                    break;
                default:
                    break;
            }

            if (tmpReward == null)
            {
                tmpReward = LobbyManager.Instance.tpDataList["weapon_storage"] as Hashtable;
            }

            if (itemTmp == null) itemTmp = TplManager.Instance.getShopStuffItem();

            ArrayList reviewList = new ArrayList();

            foreach (System.Collections.DictionaryEntry dc in tmpReward)
            {
                Hashtable shopWeapon = dc.Value as Hashtable;

                // Keeps rows with a positive rate whose type equals twice the box index, so box 2
                // lists type 4. Ids 1, 33 and 65 are skipped.
                if (Convert.ToInt32(shopWeapon["rate"]) > 0 && CurrBoxIndex * 2 == Convert.ToInt32(shopWeapon["type"]))
                {
                    if (Convert.ToInt32(shopWeapon["id"]) == 1 || Convert.ToInt32(shopWeapon["id"]) == 33 || Convert.ToInt32(shopWeapon["id"]) == 65) continue;
                    reviewList.Add(shopWeapon);
                }
            }

            // Destroys the items from any earlier preview before building new ones.
            clearMapItems();
            // Walks the list backward, so the grid shows rows in the reverse of table order.
            for (int i = reviewList.Count - 1; i >= 0; i--)
            {
                GameObject mapItem = UnityEngine.Object.Instantiate(reviewItem);
                mapItem.SetActive(true);
                mapItem.transform.SetParent(reviewGird.transform);
                mapItem.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                mapItem.transform.localPosition = Vector3.zero;
                mapItem.name = "mapItems" + i;
                mapItems.Add(mapItem);

                Hashtable shopWeapon = reviewList[i] as Hashtable;
                int kind = Convert.ToInt32(shopWeapon["kind"]);
                int tid = Convert.ToInt32(shopWeapon["itemId"]);
                mapItem.transform.Find("itemsmallImage").GetComponent<Image>().sprite = SpriteProvider.getSprite(kind, tid);

                mapItem.transform.Find("itemsmallImage").GetComponent<Image>().SetNativeSize();

                string superStr = shopWeapon["comment"].ToString().Split(new char[] { '-' })[0];
                string superTxt = "";

                var dager = mapItem.transform.GetComponent<RawImage>();

                // For super rows every segment after the first is rejoined with dashes, so "P-A-B"
                // shows "A-B"; normal rows show the whole comment.
                string[] spiltString = shopWeapon["comment"].ToString().Split(new char[] { '-' });
                if (superStr.Contains("超级"))
                {
                    mapItem.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_weaponstorage", "NewSuperWeaponBg");
                    for (int ss = 1; ss < spiltString.Length; ss++)
                    {
                        superTxt += (ss > 1 ? "-" : "") + shopWeapon["comment"].ToString().Split(new char[] { '-' })[ss];
                    }
                }
                else
                {
                    mapItem.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_weaponstorage", "NewNomalWeaponBg");
                    superTxt = shopWeapon["comment"].ToString();
                }
                // Timed rows append days (hours / 24) with string 437; permanent rows append
                // string 453.
                if (Convert.ToInt32(shopWeapon["time"]) != 0)
                {
                    superTxt = superTxt + "  " + Convert.ToInt32(shopWeapon["time"]) / 24 + getStr(437);
                }
                else
                {
                    superTxt = superTxt + "   " + Loader.LanguageManager.GetString(453);
                }
                Text text = (mapItem.transform.Find("itemDes/roleName")).GetComponent<Text>();

                TplShopWeaponItem weapon = TplManager.Instance.getShopWeapon()[tid];

                if (Convert.ToInt32(shopWeapon["kind"]) == 1)
                {
                    UI.WeaponNameColor.SetColorName(text.gameObject, weapon.color);

                    var weaponicon = (mapItem.transform.Find("itemDes/WeaponIconItem")).GetComponent<Image>();
                    if (showWeaponIcon(weapon.color) == null)
                    {
                        weaponicon.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (Convert.ToInt32(shopWeapon["time"]) == 0)
                        {
                            weaponicon.rectTransform.localScale = new Vector3(1.3f, 1.3f, 1f);
                        }
                        else
                        {
                            weaponicon.rectTransform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        weaponicon.sprite = showWeaponIcon(weapon.color);
                        weaponicon.gameObject.SetActive(true);
                    }

                }
                else
                {
                    var weaponicon = (mapItem.transform.Find("itemDes/WeaponIconItem")).GetComponent<Image>();
                    weaponicon.gameObject.SetActive(false);
                    UI.WeaponNameColor.SetColorName(text.gameObject, 0);
                }

                var ouline = text.gameObject.GetComponent<Outline>() ?? text.gameObject.AddComponent<Outline>();
                ouline.effectColor = new Color(0, 0, 0, 1);

                text.text = superTxt;


            }
            // Preview and main panel are shown one at a time; closePreviewAnim reverses this.
            preview.SetActive(true);
            v.goMainUI.SetActive(false);

        }

        /// <summary>
        /// isDrag is set only by dragStart; speed is the easing rate that energyEffect uses for the
        /// bar.
        /// </summary>
        bool isDrag = false;
        public float posOfAni = 0f;
        public float dragSpeed = 0;

        public int state = 0;

        public int target = 0;

        public float speed = 1.4f;

        public float basespeed = 0.001f;

        int oldState = -1;

        int showState = 0;

        /// <summary>
        /// Plays the preview closing animation and restores the main panel. Both locks stay held
        /// for 0.7 s, which blocks repeat calls; an automatic first-visit close that is still
        /// pending is cancelled first.
        /// </summary>
        void closePreviewAnim()
        {
            if (animLock || closePreviewLock) return;
            if (closePreviewTask != null)
            {
                closePreviewTask.Stop();
            }
            closePreviewLock = true;
            // Both branches fire the same trigger and release the locks after 0.7 s; only the
            // first-visit branch takes animLock, which also keeps setCurrBoxText from switching
            // boxes meanwhile.
            if (firstPreviewFlag && preview.gameObject.activeSelf)
            {

                animUI.enabled = true;
                animUI.SetTrigger("previewAnim");
                animLock = true;
                CoroutineTaskManager.Instance.WaitSecondTodo(() =>
                {
                    animLock = false;
                    closePreviewLock = false;
                }, 0.7f);
            }
            else
            {
                animUI.enabled = true;
                animUI.SetTrigger("previewAnim");
                CoroutineTaskManager.Instance.WaitSecondTodo(() =>
                {
                    animLock = false;
                    closePreviewLock = false;
                }, 0.7f);
            }
            v.goMainUI.SetActive(true);

            // Snaps the energy bar to the current value without animating.
            setEnergyEffect(CurrBoxIndex, true);

        }

        /// <summary>
        /// Plays the box opening effect for one second, then shows the single reward and refreshes
        /// the crystal counter. Any pending level-up opens one second later, and the energy text
        /// refreshes after a further 0.5 s.
        /// </summary>
        IEnumerator openEffectAndReward(int st, int tempID)
        {
            openBoxEffect.SetActive(true);
            yield return new WaitForSeconds(1f);
            openBoxEffect.SetActive(false);
            getRewardTxt(st, tempID);
            updateBuyCost(CurrBoxIndex);
            if (needLvUP)
            {
                yield return new WaitForSeconds(1f);
                OpenLvUp();
            }
            yield return new WaitForSeconds(0.5f);
            updateEnergyText(CurrBoxIndex);
        }

        /// <summary>
        /// Same opening effect for a ten-draw; the reveal coroutine is started without waiting on
        /// it, and the loading overlay is closed.
        /// </summary>
        IEnumerator openEffectAndReward10(int st, string itemString)
        {
            openBoxEffect.SetActive(true);
            yield return new WaitForSeconds(1f);
            openBoxEffect.SetActive(false);
            StartCoroutine(get10RewardTxt(st, itemString));
            updateBuyCost(CurrBoxIndex);
            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// Builds the confirm line from string 3055 plus the box name and count. Type 1 yields "
        /// X1" or " X10"; types 3 and 5 yield " (2…)" or " (20…)" with string 547. Even types blank
        /// the line.
        /// </summary>
        void setSureText(int storageType, int num)
        {
            string txt = getStr(3055);
            switch (storageType)
            {
                case 1:
                    txt += getStr(794) + " X1" + (num == 10 ? "0" : "");
                    break;
                case 3:
                    txt += getStr(973) + " (2" + (num == 10 ? "0" : "") + getStr(547) + ")";
                    break;
                case 5:
                    txt += getStr(977) + " (2" + (num == 10 ? "0" : "") + getStr(547) + ")";
                    break;
                case 2:
                    txt = "";
                    break;
                case 4:
                    txt = "";
                    break;
                case 6:
                    txt = "";
                    break;

                default:
                    break;
            }
            sureText.text = txt;
        }

        /// <summary>
        /// Fills the single-reward panel for reward id tmpId and opens the popup. A normal item
        /// shows in obj1Nomal with a halo; a super item shows in obj1Super with the fire ring and a
        /// shake, and is recorded in superItemData.
        /// </summary>
        void getRewardTxt(int storageType, int tmpId)
        {
            setSureText(storageType, 1);

            string name = "";

            showPopNotice(1);

            if (tmpReward == null)
            {
                tmpReward = LobbyManager.Instance.tpDataList["weapon_storage"] as Hashtable;
            }

            Debug.Log("getRewardTxt :id : " + tmpId);

            Hashtable shopWeapon = tmpReward[tmpId] as Hashtable;

            string comment = "";

            TplShopWeaponItem weapon = TplManager.Instance.getShopWeapon()[Convert.ToInt32(shopWeapon["itemId"])];

            string superStr = shopWeapon["comment"].ToString().Split(new char[] { '-' })[0];

            string superTxt = "";

            // The super panel is hidden first so a normal result never leaves it showing from an
            // earlier draw.
            obj1Super.SetActive(false);

            if (!superStr.Contains("超级"))
            {
                obj1Nomal.SetActive(true);
                QuanEffect.SetActive(true);
                // Comments containing "DSR" or "DE-A" keep their whole text, since splitting on
                // '-' would cut a name such as "DE-A"; other dashed comments show segment 1.
                if (shopWeapon["comment"].ToString().Split(new char[] { '-' }).Length > 1 && (!shopWeapon["comment"].ToString().Contains("DSR") && !shopWeapon["comment"].ToString().Contains("DE-A")))
                {
                    superTxt = superTxt = "<color=#E7E7E7FF>" + shopWeapon["comment"].ToString().Split(new char[] { '-' })[1] + "</color>";
                    comment = shopWeapon["comment"].ToString().Split(new char[] { '-' })[1];
                }
                else
                {
                    superTxt = superTxt = "<color=#E7E7E7FF>" + shopWeapon["comment"].ToString() + "</color>";
                    comment = shopWeapon["comment"].ToString();
                }
                var image = rewardObj1.transform.Find("obj1Nomal/maskbg/itemsmallImage").GetComponent<Image>();

                image.sprite = SpriteProvider.getSprite(Convert.ToInt32(shopWeapon["kind"]), Convert.ToInt32(shopWeapon["itemId"]));
                // Reward id 42 gets a smaller scale and its own offset; everything is then fitted
                // into a 250×120 box.
                if (tmpId == 42)
                {
                    image.rectTransform.localScale = new Vector3(0.4f, 0.4f, 1f);
                    image.transform.localPosition = new Vector3(-19.2f, -66.4f, 1f);
                }
                else image.transform.localPosition = new Vector3(0, 0, 1f);
                SpriteProvider.setImageSize(image, new Vector2(250, 120));
                if (Convert.ToInt32(shopWeapon["time"]) != 0)
                {
                    comment = comment + " " + Convert.ToInt32(shopWeapon["time"]) / 24 + LanguageManager.GetString(437);
                }
                else
                {
                    comment = comment + " ";
                }
                // Permanent weapons get 34-point gold text plus string 453; everything else gets
                // 24-point white text, with days added earlier for timed items.
                if (Convert.ToInt32(shopWeapon["kind"]) == 1 && Convert.ToInt32(shopWeapon["time"]) == 0)
                {
                    rewardObj1.transform.Find("obj1Nomal/textBg/PermanentFlag").gameObject.SetActive(false);
                    comment = "<size=34><color=#ffd023ff>" + comment + LanguageManager.GetString(453) + "</color></size>";
                }
                else
                {
                    rewardObj1.transform.Find("obj1Nomal/textBg/PermanentFlag").gameObject.SetActive(false);
                    comment = "<size=24><color=#ffffffff>" + comment + "</color></size>";
                }
                Text text = (rewardObj1.transform.Find("obj1Nomal/textBg/roleName")).GetComponent<Text>();
                text.horizontalOverflow = HorizontalWrapMode.Overflow;

                if (Convert.ToInt32(shopWeapon["kind"]) == 1)
                {
                    UI.WeaponNameColor.SetColorName(text.gameObject, weapon.color);

                    var weaponicon = (rewardObj1.transform.Find("obj1Nomal/textBg/WeaponIconObj1Nomal")).GetComponent<Image>();
                    if (showWeaponIcon(weapon.color) == null)
                    {
                        weaponicon.gameObject.SetActive(false);
                    }
                    else
                    {
                        weaponicon.sprite = showWeaponIcon(weapon.color);
                        weaponicon.gameObject.SetActive(true);
                    }

                }
                else
                {
                    var weaponicon = (rewardObj1.transform.Find("obj1Nomal/textBg/WeaponIconObj1Nomal")).GetComponent<Image>();
                    weaponicon.gameObject.SetActive(false);

                    UI.WeaponNameColor.SetColorName(text.gameObject, 0);
                }

                var ouline = text.gameObject.GetComponent<Outline>() ?? text.gameObject.AddComponent<Outline>();
                ouline.effectColor = new Color(0, 0, 0, 1);

                text.text = comment;

                // Lets the name text size itself to its content; the component is added only once.
                var fitter = text.gameObject.GetComponent<ContentSizeFitter>() ?? text.gameObject.AddComponent<ContentSizeFitter>();
                fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            }
            else
            {
                obj1Nomal.SetActive(false);
                obj1Super.SetActive(true);
                fireCircle.SetActive(true);
                PopShake.SetTrigger(ShakeHash);
                QuanEffect.SetActive(false);
                if (shopWeapon["comment"].ToString().Split(new char[] { '-' }).Length > 1)
                {
                    superTxt = "<color=#FF0000FF>" + shopWeapon["comment"].ToString().Split(new char[] { '-' })[1] + "</color>";
                }
                else
                {
                    superTxt = "<color=#FF0000FF>" + shopWeapon["comment"].ToString() + "</color>";
                }
                // Kept so a ten-draw reveal waiting on a repeated super item can pick up this
                // result.
                superItemData = shopWeapon;
                var image = rewardObj1.transform.Find("obj1Super").GetComponent<Image>();
                image.sprite = SpriteProvider.getSprite(Convert.ToInt32(shopWeapon["kind"]), Convert.ToInt32(shopWeapon["itemId"]));
                image.SetNativeSize();

                if (Convert.ToInt32(shopWeapon["time"]) != 0)
                {
                    superTxt = superTxt + "   " + Convert.ToInt32(shopWeapon["time"]) / 24 + Loader.LanguageManager.GetString(437);
                }
                else
                {
                    superTxt = superTxt + "   " + getStr(453);
                }
                // The same red text is written to the normal panel's name field and to the super
                // panel's name field.
                Text text = (rewardObj1.transform.Find("obj1Nomal/textBg/roleName")).GetComponent<Text>();

                text.text = superTxt;

                rewardObj1.transform.Find("obj1Super/textBg/nameText").GetComponent<Text>().text = superTxt;
                var weaponicon = rewardObj1.transform.Find("obj1Super/textBg/WeaponIconObj1Super").GetComponent<Image>();
                if (showWeaponIcon(weapon.color) == null)
                {
                    weaponicon.enabled = false;
                }
                else
                {
                    weaponicon.sprite = showWeaponIcon(weapon.color);
                    weaponicon.enabled = true;
                }
            }

        }

        /// <summary>
        /// Opens the reward popup in single (num 1) or ten (num 10) mode and resets the super popup
        /// and the reveal speed. Buy-again buttons are hidden when lastStorageType is even (2, 4 or
        /// 6), which covers super and repeat results.
        /// </summary>
        void showPopNotice(int num)
        {

            popNotice.SetActive(true);
            v.goMainUI.SetActive(false);
            fireStar.SetActive(true);

            superObjOpen = false;
            rewardSuper.SetActive(superObjOpen);

            rewardObj1.SetActive(num == 1);
            rewardObj10.SetActive(num == 10);
            reward10speed = TIME_0_5;


            int crystalId = getCrystalId(CurrBoxIndex);
            int crystalgold = getCrystalGold(CurrBoxIndex);

            int itemNum = getItemNum(crystalId);
			
            if (lastStorageType == 2 || lastStorageType == 4 || lastStorageType == 6)
            {
                okBtn.gameObject.SetActive(false);
                But1Btn_Pop.gameObject.SetActive(false);
            }
            else
            {
                But1Btn_Pop.gameObject.SetActive(true);
                okBtn.gameObject.SetActive(true);
            }
            
            // The popup's cost and crystal widgets are always hidden here.
            Buy1Cost_pop.gameObject.SetActive(false);
            Buy1crystal_pop.gameObject.SetActive(false);
            CostCrystal_pop.gameObject.SetActive(false);
            Cost_pop.gameObject.SetActive(false);
            Cost_Plus_Text_pop.gameObject.SetActive(false);
        }

        /// <summary>
        /// Closes the reward popup. Inside a ten-draw repeat, the first close only returns to the
        /// grid; otherwise it restores the main panel and clears lastStorageType.
        /// </summary>
        void onClosePop()
        {
            if (repetbackClose)
            {
                rewardObj1.SetActive(false);
                rewardObj10.SetActive(true);
                repetbackClose = false;
                return;
            }
            Scene.playBtnSound(Sound.BtnSounds.Close);
            popNotice.SetActive(false);
            v.goMainUI.SetActive(true);
            lastStorageType = 0;
            QuanEffect.SetActive(false);
            fireCircle.SetActive(false);
            fireStar.SetActive(false);
            // Turning the effect off and on restarts it; a single draw replays buyOnce, and any
            // other lastNum value replays buy10effect.
            if (lastNum == 1)
            {
                buyOnce.SetActive(false);
                buyOnce.SetActive(true);
            }
            else
            {
                buy10effect.SetActive(false);
                buy10effect.SetActive(true);
            }
            // Starts the bar animation and refreshes the energy text and super button visibility.
            openMainEnergyEffect();
            updateEnergyText(CurrBoxIndex);
        }

        /// <summary>
        /// Sets energyFlag so Update eases the bar toward the current energy instead of snapping
        /// it.
        /// </summary>
        void openMainEnergyEffect()
        {
            Debug.Log("Invoke openMainEnergyEffect");
            energyFlag = true;
            setEnergyEffect(CurrBoxIndex, false);
        }

        /// <summary>
        /// Restores the lobby's automatic level-up popup, shows loading for up to 10 s and returns
        /// to the idle lobby.
        /// </summary>
        void onExitButtonClick()
        {

            Scene.AutoPopLvUp = true;
            CommonManager.Instance.openLoading(10f);
            Scene.GotoUISync(LobbyState.Idle);

        }

        /// <summary>
        /// Debounce for buy, super and close actions. It fails while the opening effect plays, and
        /// otherwise needs 1250 ms since the last accepted click. Clicks at 0, 800 and 1300 ms give
        /// true, false, true, because a rejected click does not reset the timer.
        /// </summary>
        bool checkClickTime()
        {
            if (openBoxEffect.activeSelf) return false;
            Debug.Log("(DateTime.Now - clickTime).TotalMilliseconds  : " + (DateTime.Now - clickTime).TotalMilliseconds);
            if ((DateTime.Now - clickTime).TotalMilliseconds >= 1250)
            {
                clickTime = DateTime.Now;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true, meaning the alert should show, unless the stored "weaponAlertToday" value
        /// equals today's date as yyyy-MM-dd.
        /// </summary>
        bool getSkipAlertToday()
        {
            if (Loader.UserDataManager.UserDataExist("weaponAlertToday") && Loader.UserDataManager.GetUserData("weaponAlertToday") == DateTime.Now.ToString("yyyy-MM-dd")) return false;
            else return true;
        }

        /// <summary>
        /// Only a checked toggle is saved; unchecking does not clear a date already stored.
        /// </summary>
        void ToggleChange(bool bol)
        {
            if (bol == true)
            {
                Loader.UserDataManager.SetUserData("weaponAlertToday", DateTime.Now.ToString("yyyy-MM-dd"));
                Loader.UserDataManager.Save();
            }
        }

        /// <summary>
        /// A full box refreshes its energy display instead of buying. Otherwise an unaffordable box
        /// 1 is sent to the diamond shortage dialog, while boxes 2 and 3 continue to the server.
        /// </summary>
        void OnBuy1Click()
        {

            if (isEnergyFull(CurrBoxIndex))
            {
                updateEnergyText(CurrBoxIndex);
                return;
            }
            else
            {
                fireCircle.SetActive(false);
                // checkBuyEnough also sets enoughCrystal, which the alert decision below reads.
                if (!checkBuyEnough(Buy1Const, getCrystalId(CurrBoxIndex)))
                {
                    if (CurrBoxIndex == 1)
                    {
                        Scene.dontHavaEnoughDiamond();
                        return;
                    }
                }

                // The debounce comes after the affordability check, so shortage dialogs are not
                // rate-limited.
                if (!checkClickTime()) return;
                // When crystals are short, the confirmation alert opens unless it was dismissed
                // for today. OK then hides it, buys, and saves the toggle state.
                if (!enoughCrystal && getSkipAlertToday())
                {
                    // The OK listener is replaced on every click, so only the latest purchase size
                    // is sent.
                    buyAlertOK.onClick.RemoveAllListeners();

                    buyAlertOK.onClick.AddListener(() =>
                    {
                        buyAlertObj.SetActive(false);

                        BuyRemote(1);

                        ToggleChange(buyToggle.isOn);
                    });

                    setBuyAlertText(Buy1Const);
                    buyAlertObj.SetActive(true);
                }
                else BuyRemote(1);
                return;
            }
        }

        /// <summary>
        /// Fills the alert with box name, draw size, currency cost, crystal name and shortfall as
        /// format arguments {0} to {4}. For box 3 with num 30 and 12 crystals held, the shortfall
        /// is 18 and the cost 18 × 3 = 54.
        /// </summary>
        void setBuyAlertText(int num)
        {
            string message = getStr(2694);
            string storageType = "";
            string gold = "";
            string crystalName = "";
            string tileName = "";
            int crystalId = getCrystalId(CurrBoxIndex);
            int haveCrystal = getItemNum(crystalId);
            switch (CurrBoxIndex)
            {
                case 1:
                    storageType = getStr(1030);
                    gold = ((num - haveCrystal) * getCrystalGold(CurrBoxIndex)).ToString();
                    crystalName = getStr(646);
                    tileName = (num - haveCrystal).ToString();
                    break;
                case 2:
                    storageType = getStr(794);
                    gold = ((num - haveCrystal) * getCrystalGold(CurrBoxIndex)).ToString();
                    crystalName = getStr(2686);
                    tileName = (num - haveCrystal).ToString();
                    break;
                case 3:
                    storageType = getStr(1033);
                    gold = ((num - haveCrystal) * getCrystalGold(CurrBoxIndex)).ToString();
                    crystalName = getStr(2686);
                    tileName = (num - haveCrystal).ToString();
                    break;
                default:
                    break;
            }
            BuyAlertText.text = string.Format(message, storageType, num, gold, crystalName, tileName);
        }

        /// <summary>
        /// Sends a normal draw request. The storage type 1 + (box - 1) × 2 gives 1, 3 and 5 for
        /// boxes 1 to 3; type 1 is a single draw and 2 a ten-draw. Both values are remembered for
        /// the popup and the closing effect.
        /// </summary>
        void BuyRemote(int type)
        {
            ArrayList args = new ArrayList();
            args.Add(1 + (CurrBoxIndex - 1) * 2);
            args.Add(type);

            lastStorageType = (int)args[0];

            lastNum = type;

            LobbyManager.Instance.callRemote("luckyDrawStartup", args);

            // Loading overlay for up to 3 s; callBackLuckyDrawStartup closes it when the purchase
            // fails.
            CommonManager.Instance.openLoading(3f);
        }

        /// <summary>
        /// Sends the super draw for the current box with storage type box × 2, so 2, 4 or 6.
        /// lastNum is left as it was.
        /// </summary>
        void OnSuperBtn()
        {
            fireCircle.SetActive(false);
                if (!checkClickTime()) return;

            ArrayList args = new ArrayList();

            args.Add(CurrBoxIndex * 2);

            lastStorageType = (int)args[0];

            LobbyManager.Instance.callRemote("luckyDrawStartupSuper", args);

            CommonManager.Instance.openLoading(2f);
        }

        /// <summary>
        /// Ten-draw counterpart of OnBuy1Click, using Buy10Const and draw type 2.
        /// </summary>
        void OnBuy10Click()
        {
            if (isEnergyFull(CurrBoxIndex))
            {
                updateEnergyText(CurrBoxIndex);
                return;
            }
            else
            {

                if (!checkBuyEnough(Buy10Const, getCrystalId(CurrBoxIndex)))
                {
                    if (CurrBoxIndex == 1)
                    {
                        Scene.dontHavaEnoughDiamond();
                        return;
                    }
                }

                if (!checkClickTime()) return;
                if (!enoughCrystal && getSkipAlertToday())
                {
                    buyAlertOK.onClick.RemoveAllListeners();

                    buyAlertOK.onClick.AddListener(() =>
                    {
                        buyAlertObj.SetActive(false);

                        BuyRemote(2);

                        ToggleChange(buyToggle.isOn);
                    });

                    setBuyAlertText(Buy10Const);
                    buyAlertObj.SetActive(true);
                }
                else BuyRemote(2);

                return;
            }
        }

        /// <summary>
        /// Returns true when the crystals held cover cost, or when the currency covers the
        /// shortfall. The shortfall is priced per crystal: box 1 in gold, other boxes in money.
        /// With cost 30, 10 crystals and box 2, it needs 20 money. enoughCrystal is true only when
        /// crystals alone suffice.
        /// </summary>
        bool checkBuyEnough(int cost, int crystal)
        {
            enoughCrystal = false;
            int itemNum = getItemNum(crystal);
            if (itemNum >= cost)
            {
                enoughCrystal = true;
                return true;
            }
            cost = (cost - itemNum) * getCrystalGold(CurrBoxIndex);

            if (CurrBoxIndex == 1)
            {
                if (LobbyManager.Instance.userInfo.gold < cost)
                {
                    return false;
                }
            }
            else //check money
            {
                if (LobbyManager.Instance.userInfo.money < cost)
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Switches to box index (1 to 3) and refreshes energy, the crystal counter, the bar, the
        /// panels and the tab states. On a box's first visit it shows the preview and closes it
        /// automatically after 2 s. It then checks for a pending repeated super draw.
        /// </summary>
        void setCurrBoxText(int index)
        {
            // Ignored while a first-visit preview close is animating, so the box cannot change
            // under it.
            if (animLock) return;
            CurrBoxIndex = index;
            updateEnergyText(index);
            updateBuyCost(index);
            setEnergyEffect(CurrBoxIndex);
            for (int i = 0; i < 3; i++)
            {
                weaponPanel[i].SetActive(index - 1 == i);
                storageBtn[i].transform.FindChild("Selected").gameObject.SetActive(index - 1 == i);
                storageBtn[i].transform.FindChild("UnSelected").gameObject.SetActive(!(index - 1 == i));
                storageBtn[i].transform.FindChild("Mask").gameObject.SetActive(!(index - 1 == i));
            }


            // First visits are tracked per box under "firstWeaponStorage" + index and saved at
            // once.
            if (!UserDataManager.UserDataExist("firstWeaponStorage" + index))
            {
                firstPreviewFlag = true;
                previreReward();
                UserDataManager.SetUserData("firstWeaponStorage" + index, "1");
                UserDataManager.Save();
                closePreviewTask = CoroutineTaskManager.Instance.WaitSecondTodo(() =>
                {
                    closePreviewAnim();
                    closePreviewTask = null;
                }, 2);

            }
            else firstPreviewFlag = false;

            // Stops any bar animation left running from the previous box.
            energyFlag = false;

            // Clears draw state, so only checkRepetWeaponExist can set lastStorageType here.
            lastStorageType = 0;

            lastNum = 0;
            int superId = checkRepetWeaponExist(index);
            // A pending repeat with a known item opens the repeat alert; without one, a notify
            // opens with repeateluckyDrawSingleMobile as its callback.
            if (lastStorageType > 0)
            {
                if (superId > 0)
                    showRepetAlertUI(superId);
                else
                    CommonManager.Instance.openNotify(getStr(2813), 0, repeateluckyDrawSingleMobile);
            }

            // The buy area is hidden once the box has 200 energy or more.
            midPanel[CurrBoxIndex - 1].SetActive(!isEnergyFull(CurrBoxIndex));

        }

        /// <summary>
        /// Returns the pending super draw tid for the given box when its siphon counter is
        /// positive, and sets lastStorageType to 2, 4 or 6 as a side effect. Returns 0 when none is
        /// pending.
        /// </summary>
        int checkRepetWeaponExist(int index)
        {
            WeaponStorageBean bean = LobbyManager.Instance._WeaponStorageBean;
            if (index == 1 && bean.superSilverStorageSiphon > 0)
            {
                lastStorageType = 2;
                return bean.superSilverStorageDrawTid;
            }
            else if (index == 2 && bean.superEliteStorageSiphon > 0)
            {
                lastStorageType = 4;
                return bean.superEliteStorageDrawTid;
            }
            else if (index == 3 && bean.superGoldStorageSiphon > 0)
            {
                lastStorageType = 6;
                return bean.superGoldStorageDrawTid;
            }
            return 0;
        }
        /// <summary>
        /// Waits 1.5 s of wall-clock time, one frame at a time, so the repeat alert opens after the
        /// single-reward opening effect; it then refreshes energy.
        /// </summary>
        IEnumerator callShowRepetUIDelay(int tmpId)
        {
            DateTime repetTime = DateTime.Now;
            while ((DateTime.Now - repetTime).TotalMilliseconds < 1500)
            {
                yield return null;
            }
            showRepetAlertUI(tmpId);
            updateEnergyText(CurrBoxIndex);
        }

        /// <summary>
        /// Crystal item id used by each box; 0 for any other index, which getItemNum then reports
        /// as none held.
        /// </summary>
        int getCrystalId(int index)
        {
            switch (index)
            {
                case 1:
                    return 42;
                case 2:
                    return 43;
                case 3:
                    return 44;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Currency price per missing crystal; the large default makes any shortfall unaffordable
        /// for an index outside 1 to 3.
        /// </summary>
        int getCrystalGold(int index)
        {
            switch (index)
            {
                case 1:
                    return 1;
                case 2:
                    return 1;
                case 3:
                    return 3;
                default:
                    return 9999999;
            }
        }

        /// <summary>
        /// Shows the current box's crystal icon and count in the scene's top bar, and sizes its
        /// background to the digits. It returns early when the scene or its crystal node is
        /// missing.
        /// </summary>
        void updateBuyCost(int index)
        {
            if (this.Scene == null) return;
            if (this.Scene.crystal == null) return;

            int id = getCrystalId(index);

            this.Scene.crystal.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_item", "item_0" + id);

            // Only the last four digits are shown: 12345 becomes 2345. The background width is 80
            // + 18 per digit, so 4 digits give 152.
            int itemNum = getItemNum(id) % 10000;

            if (!this.Scene.crystal.activeSelf)
                this.Scene.changeCrytal(true);

            int length = (int)itemNum.ToString().Length;

            this.Scene.crystalText.text = itemNum.ToString();

            this.Scene.crystalBG.rectTransform.sizeDelta = new Vector2(80 + length * 18, 59);
        }

        void updateBuyCostById(int index)
        {
            int id = getCrystalId(index);

            int itemNum = getItemNum(id);

            int gold = getCrystalGold(CurrBoxIndex);
        }

        /// <summary>
        /// Amount of the first held stuff whose tid matches, or 0 when the player holds none.
        /// </summary>
        int getItemNum(int itemId)
        {

            foreach (var v in LobbyManager.Instance.userInfo.stuffs)
            {
                StorageBean sb = v.Value;
                if (sb.tid == itemId)
                {
                    return sb.amount;
                }
            }
            return 0;
        }

        /// <summary>
        /// Wraps an offset into 0..2 for inputs of -3 and up: -1 gives 2 and 4 gives 1. Only one 3
        /// is added, and C# % keeps the sign, so -4 gives -1.
        /// </summary>
        int getIndexInt(int index)
        {
            if (index < 0) index += 3;
            return index % 3;
        }


        /// <summary>
        /// Writes the energy text for the box, switches the super button's background to that box's
        /// art, and shows the super button once energy is 200 or more. Inside the reward popup, the
        /// popup's own super button is also shown with a zoom from 3× to 1× over 0.5 s.
        /// </summary>
        void updateEnergyText(int index)
        {
            bool enabled = false;
            switch (index)
            {
                case 1:
                    energyText[index - 1].text = string.Format(getStr(2792), LobbyManager.Instance._WeaponStorageBean.silverStorageEnergy);
                    enabled = LobbyManager.Instance._WeaponStorageBean.silverStorageEnergy >= 200;
                    StartupSuperBtn.transform.FindChild("BG").gameObject.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_weaponstorage", "SilverWeaponStorageImg");
                    break;
                case 2:
                    energyText[index - 1].text = string.Format(getStr(2792), LobbyManager.Instance._WeaponStorageBean.eliteStorageEnergy);
                    enabled = LobbyManager.Instance._WeaponStorageBean.eliteStorageEnergy >= 200;
                    StartupSuperBtn.transform.FindChild("BG").gameObject.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_weaponstorage", "EliteWeaponStroageBG");
                    break;
                case 3:
                    energyText[index - 1].text = string.Format(getStr(2792), LobbyManager.Instance._WeaponStorageBean.goldStorageEnergy);
                    enabled = LobbyManager.Instance._WeaponStorageBean.goldStorageEnergy >= 200;
                    StartupSuperBtn.transform.FindChild("BG").gameObject.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_weaponstorage", "GoldWeaponStroageBG");
                    break;
                default:
                    break;
            }
            if (enabled)
            {
                StartupSuperBtn.gameObject.SetActive(enabled);

                if (popNotice.activeSelf)
                {
                    StartupSuperBtnInPreview.gameObject.SetActive(enabled && popNotice.activeSelf);
                    var box = StartupSuperBtnInPreview.transform.FindChild("Box");
                    box.localScale = Vector3.one * 3f;
                    box.DOScale(1f, 0.5f);
                }
            }
            else
            {
                StartupSuperBtn.gameObject.SetActive(false);
                StartupSuperBtnInPreview.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// True when the box's energy is 200 or more; an index outside 1 to 3 counts as not full.
        /// </summary>
        bool isEnergyFull(int index)
        {
            bool enabled = false;
            switch (index)
            {
                case 1:
                    enabled = LobbyManager.Instance._WeaponStorageBean.silverStorageEnergy >= 200;
                    break;
                case 2:
                    enabled = LobbyManager.Instance._WeaponStorageBean.eliteStorageEnergy >= 200;
                    break;
                case 3:
                    enabled = LobbyManager.Instance._WeaponStorageBean.goldStorageEnergy >= 200;
                    break;
                default:
                    break;
            }
            return enabled;
        }

        /// <summary>
        /// Defaults to snapping the bar; pass false to ease it.
        /// </summary>
        void setEnergyEffect(int index, bool fastFlag = true)
        {
            energyEffect(fastFlag, index);
        }

        /// <summary>
        /// Moves the bar's y position toward the box's energy capped at 200. A bar at or past the
        /// target snaps and stops the animation; fast mode snaps. Otherwise it moves speed ×
        /// deltaTime of the gap per frame, about 2.2% at 1.4 and 60 fps.
        /// </summary>
        void energyEffect(bool fastFlag, int index)
        {
            var allBar = MainEnergyEffect.transform.Find("nl_jdt");
            float barY = allBar.transform.localPosition.y;
            int num = 0;
            float target = 0f;
            switch (index)
            {
                case 1:
                    num = LobbyManager.Instance._WeaponStorageBean.silverStorageEnergy;
                    break;
                case 2:
                    num = LobbyManager.Instance._WeaponStorageBean.eliteStorageEnergy;
                    break;
                case 3:
                    num = LobbyManager.Instance._WeaponStorageBean.goldStorageEnergy;
                    break;
                default:
                    break;
            }

            // The scale cancels out, so the target equals energy capped at 200: 150 gives 150, and
            // 250 gives 200.
            if (num >= 200) target = 200f;
            else target = (float)num / 200f * 200f;

            if (barY >= target - 0.01f)
            {
                allBar.localPosition = new Vector3(1f, target, 0);
                energyFlag = false;
            }
            else if (fastFlag)
            {
                allBar.localPosition = new Vector3(1f, target, 0);
            }
            else
            {
                barY = Mathf.Lerp(barY, target, speed * Time.deltaTime);
                allBar.localPosition = new Vector3(1f, barY, 0);
            }

        }

        /// <summary>
        /// Runs its body once: disables the Animator and restores the tab buttons' children, then
        /// sets startFlag so later calls do nothing.
        /// </summary>
        private void coloseAni()
        {
            if (!startFlag)
            {
                GetComponent<Animator>().enabled = false;
                storageBtn[1].gameObject.SetActive(true);
                storageBtn[2].gameObject.SetActive(true);
                storageBtn[0].transform.GetChild(0).gameObject.SetActive(true);
                storageBtn[0].transform.GetChild(1).gameObject.SetActive(false);
                storageBtn[0].transform.GetChild(2).gameObject.SetActive(true);
                storageBtn[0].transform.GetChild(3).gameObject.SetActive(true);

                startFlag = true;
            }
        }

        /// <summary>
        /// Drives the eased bar animation started by openMainEnergyEffect.
        /// </summary>
        public void Update()
        {
            if (energyFlag) energyEffect(false, CurrBoxIndex);
        }


        /// <summary>
        /// True when gold covers num crystals at the current box price; box 3 with num 10 needs 30
        /// gold.
        /// </summary>
        bool checkGold(int num)
        {
            if (LobbyManager.Instance.userInfo.gold >= num * getCrystalGold(CurrBoxIndex))
                return true;
            return false;
        }


        /// <summary>
        /// Opens the repeat alert with either a ready-made name or the red name looked up from the
        /// reward row tmpId, inserted into string 2812.
        /// </summary>
        void showRepetAlertUI(int tmpId = 0, string nameText = "")
        {
            string txt;

            if (nameText.Length > 0)
            {
                txt = nameText;
            }
            else
            {
                if (tmpReward == null)
                {
                    tmpReward = LobbyManager.Instance.tpDataList["weapon_storage"] as Hashtable;
                }
                Debug.Log("getRewardTxt :id : " + tmpId);

                Hashtable shopWeapon = tmpReward[tmpId] as Hashtable;

                if (shopWeapon["comment"].ToString().Split(new char[] { '-' }).Length > 1)
                    txt = "<color=#FF0000FF>" + shopWeapon["comment"].ToString().Split(new char[] { '-' })[1] + "</color>";
                else
                    txt = "<color=#FF0000FF>" + shopWeapon["comment"].ToString() + "</color>";
            }
            repeateAlertText.text = string.Format(getStr(2812), txt);
            repeatedAlertObj.SetActive(true);
        }


        /// <summary>
        /// Routes server results by event name. The single, bulk and super callbacks carry an APC
        /// whose parameters[0] is a status. For a single draw, -1 means a repeat, -2 a failure, and
        /// any other value success; parameters[1] and [2] hold the storage type and reward id or id
        /// list.
        /// </summary>
        void eventHandler(string name, object args)
        {
            if (name == "callBackGetExistForeverWeapon")
            {
                var ret = args as common.net.APC;
                CommonManager.Instance.closeLoading();
                int ishave = (int)ret.parameters[0];
                if (ishave == -1)
                {
                    Debug.Log("重复失败 !");
                }
                else
                {
                    Debug.Log("重抽成功？ :" + ret.parameters[0]);
                    Debug.Log("重抽到物品id :" + ret.parameters[2]);
                    updateEnergyText(CurrBoxIndex);
                }
            }
            else if (name == "CallBackLuckyDrawSingle")
            {
                var ret = args as common.net.APC;
                CommonManager.Instance.closeLoading();
                int ishave = (int)ret.parameters[0];
                if (ishave == -1)
                {
                    Debug.Log("抽取重复 !");
                    lastStorageType = (int)ret.parameters[1];
                    int tmpId = (int)ret.parameters[2];
                    // A repeated single draw still plays the full reveal; the repeat alert is
                    // scheduled 1.5 s later to open over it.
                    StartCoroutine(openEffectAndReward((int)ret.parameters[1], (int)ret.parameters[2]));
                    StartCoroutine(callShowRepetUIDelay(tmpId));
                    //动画结束后显示弹框

                }
                else if (ishave == -2)
                {
                    Debug.Log("抽取失败！");
                }
                else
                {
                    Debug.Log("抽取成功？ :" + ret.parameters[0]);
                    Debug.Log("抽取到物品id :" + ret.parameters[2]);
                    StartCoroutine(openEffectAndReward((int)ret.parameters[1], (int)ret.parameters[2]));

                }
            }
            else if (name == "callBackLuckyDrawStartupSuper")
            {
                var ret = args as common.net.APC;
                CommonManager.Instance.closeLoading();
                int ishave = (int)ret.parameters[0];
                if (ishave == -1)
                {
                    Debug.Log(getStr(2816));
                }
            }
            else if (name == "callBackLuckyDrawStartup")
            {
                // This event carries a plain int; -1 means the purchase failed, and types 1 and 2
                // report missing diamonds, higher types missing money.
                int ishave = Convert.ToInt32(args);
                if (ishave == -1)
                {
                    if (lastStorageType < 3)
                        Scene.dontHavaEnoughDiamond();
                    else
                        Scene.dontHavaEnoughMoney();
                    CommonManager.Instance.closeLoading();
                }
            }
            else if (name == "CallBackLuckyDrawBulk")
            {
                var ret = args as common.net.APC;
                int ishave = (int)ret.parameters[0];

                if (ishave == -1)
                    Debug.Log(getStr(2815));
                else
                {
                    // Status 2 means the ten-draw contains a repeated super item; the repeat type
                    // is the draw's type + 1, so 3 becomes 4.
                    if (ishave == 2)
                    {
                        bRepetIn10 = true;
                        lastStorageType = (int)ret.parameters[1] + 1;
                    }
                    StartCoroutine(openEffectAndReward10((int)ret.parameters[1], (string)ret.parameters[2]));
                    updateBuyCost(CurrBoxIndex);
                }
            }
            else if (name == "lvChanged")
            {
                // Level-ups are only recorded here and shown after the reward animation.
                needLvUP = true;
                toLv = (int)args;
            }
        }

        /// <summary>
        /// Shows the level-up dialog when one is pending and clears the flag either way.
        /// </summary>
        void OpenLvUp()
        {
            if (needLvUP)
                Scene.OpenLvUp(toLv);
            needLvUP = false;
        }

        /// <summary>
        /// Undoes Awake's subscription, unloads the storage bundle, closes loading and hides the
        /// scene's crystal counter.
        /// </summary>
        void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;

            AssetManager.UnloadBundle("Scenes/scene_lobby_weaponstorage", true);

            CommonManager.Instance.closeLoading();

            Scene.changeCrytal(false);
        }

        /// <summary>
        /// Skips the remaining ten-draw reveal delay until showPopNotice or closeSuperPop resets
        /// it.
        /// </summary>
        public void setSpeed()
        {
            reward10speed = 0;
            Debug.Log("setSpeed 0");

        }

        #region 3dscene

        /// <summary>
        /// Point on an arc for pos 0 to 1: pos 1 gives x -740 and z about 420, the value get2to3
        /// starts from.
        /// </summary>
        Vector3 get1to2(float pos)
        {
            float x = pos * -740;
            float y = 33;
            float z = x * x * 0.0007669832f;
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Arc across the front: pos 0 gives (-740, 420), pos 0.5 gives (0, 620) and pos 1 gives
        /// (740, 420).
        /// </summary>
        Vector3 get2to3(float pos)
        {
            float x = (pos - 0.5f) * 740 * 2;
            float y = 33;
            float z = 420 + (0.5f - Mathf.Abs(pos - 0.5f)) * 400;
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Mirror of get1to2: pos 0 gives x 740 and z about 420, and pos 1 returns to the origin.
        /// </summary>
        Vector3 get3to1(float pos)
        {
            float x = (1f - pos) * 740f;
            float y = 33;
            float z = x * x * 0.0007669832f;
            return new Vector3(x, y, z);
        }

        void dragStart()
        {
            isDrag = true;
        }

        /// <summary>
        /// Destroys every preview item created by previreReward and empties the list.
        /// </summary>
        void clearMapItems()
        {
            foreach (GameObject go in mapItems)
            {
                UnityEngine.Object.Destroy(go);
            }
            mapItems.Clear();
        }

        /// <summary>
        /// Maps weapon color 3, 4 or 5 to a loaded rarity icon; any other color returns null, and
        /// callers then hide the icon.
        /// </summary>
        Sprite showWeaponIcon(int color)
        {
            switch (color)
            {
                //蓝色
                case 3:
                    return WeaponIcons[0];

                //紫色
                case 4:
                    return WeaponIcons[1];

                //红色
                case 5:
                    return WeaponIcons[2];

                default:
                    return null;
            }
        }

        /// <summary>
        /// Opens the shop detail page for a previewed weapon. It remembers the current box so Start
        /// can restore it, records a detail entry with [shopid, kind, tid], and pushes this screen
        /// as the return state.
        /// </summary>
        void onShowDetailClick(int kind, int tid, int shopid)
        {

            Scene.lastWeaponStorageType = CurrBoxIndex;
            LobbyManager.Instance.shopProxy.clearRecord();

            LobbyManager.Instance.shopProxy.shopType = FirstButton.common;
            LobbyManager.Instance.shopProxy.LastFirstButton = FirstButton.other;

            ArrayList arguments = new ArrayList();
            arguments.Add(shopid);
            arguments.Add(kind);
            arguments.Add(tid);

            LobbyManager.Instance.shopProxy.PushRecord(FirstButton.none, SecondButton.none, ThirdButton.detial, arguments);

            LobbyManager.Instance.Scene.pushState(LobbyState.WeaponStorage);
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.WeaponShop2);

        }


        /// <summary>
        /// Fills the press-and-hold tip with the current box's item string inside template 2862;
        /// the tip stays visible until the press ends.
        /// </summary>
        void showAnyMoreTips()
        {
            string kObj = "";
            switch (CurrBoxIndex)
            {
                case 1:
                    kObj = getStr(2859);
                    break;
                case 2:
                    kObj = getStr(2923);
                    break;
                case 3:
                    kObj = getStr(2916);
                    break;
            }
            weaponStorageAnyMore.SetActive(true);
            weaponStorageAnyMore.transform.GetChild(0).GetComponent<Text>().text = string.Format(getStr(2862), kObj);

        }
		
		#endregion
    }
}
