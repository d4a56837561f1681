/*
 * Drives a lobby panel with four tabs: a daily welfare task list, a daily surprise weapon gift,
 * four timed treasure chests and a sign-in popup. Awake wires every button, hides the panels and
 * selects a starting tab through Click. Click resets all tab visuals, then asks the server for
 * that tab's data through LobbyManager.callRemote. Replies come back through eventHandler, which
 * is subscribed to EventManager in Awake and removed in OnDestroy; it dispatches on the event name
 * to the matching Draw method and refreshes red-point badges from flags held on LobbyManager. The
 * surprise gift's receive button depends on two shared fields: canReceive, set from the server,
 * and isOnlineTimeSatisfy, set from the online-minute counter that Update advances.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Loader;
using SSJJ.UI;
using SSJJ.Utility;
using SSJJ.Sound;
using SSJJ.Manager;
using SSJJ.Model;

namespace SSJJ.Lobby
{
	public class WelfareUI : MonoBehaviour
    {
        /// <summary>
        /// Never assigned in this class, yet the exit button, the tips press sounds and several
        /// item-row handlers dereference it, so it must be set before those handlers run.
        /// </summary>
        public LobbyScene Scene;
        /// <summary>
        /// Asset bundle that holds the tab sprites, weapon frames and most item icons; OnDestroy
        /// unloads it.
        /// </summary>
        private string bundleName = "Scenes/scene_lobby_welfare";

        private Button exitButton;
        private Button dayWelfare;
        private Text dayWelfaretText;
        private Button daySurprise;
        private Text daySurpriseText;
        private Button treasureChest;
        private Text treasureChestText;
        private Button signIn;
        private Text signInText;

        /// <summary>
        /// Styling for the four tab buttons: the common_ values mark an unselected tab and the
        /// selected_ values mark the active one. Awake parses the colors and loads the sprites from
        /// bundleName.
        /// </summary>
        private Color common_buttonColor;
        private Color common_outlineColor;
        private Color selected_buttonColor;
        private Color selected_outlineColor;
        private Sprite common_buttonSprite;
        private Sprite selected_buttonSprite;


        private GameObject dayWelfarePanel;


        /// <summary>
        /// Two shortcut buttons on the welfare panel: index 0 opens the weapon shop and index 1
        /// opens the weapon storage.
        /// </summary>
        private GameObject[] consumeButtonList = new GameObject[2];
        private Text totalText;
        private Text todayText;

        private GameObject dayWelfareItem;
        private List<GameObject> dayWelfareItemList = new List<GameObject>();

        private GameObject daySurprisePanel;
        private GameObject weaponItems;
        /// <summary>
        /// Online minutes counted toward the surprise gift. It is overwritten by each
        /// onGetDaySurpriseWeaopnListInfo reply and raised by one in Update for every 60 seconds
        /// the panel stays open.
        /// </summary>
        private int time = 0;
        /// <summary>
        /// Becomes true once time reaches 15. The receive button needs both this and canReceive.
        /// </summary>
        private bool isOnlineTimeSatisfy = false;
        private bool canReceive = false;

        private Button receiveButton;
        /// <summary>
        /// Maps each weapon id in the current surprise list to its "Mark" object, so a receive
        /// reply can stamp the right slot. It is cleared and rebuilt on every list draw.
        /// </summary>
        private Dictionary<int, GameObject> receiveMarkDic = new Dictionary<int, GameObject>();
        private GameObject rulePanel;
        private Text ruleButton;

        private Text timeText;


        private GameObject treasureChestPanel;
        GameObject TreasureContent;
        /// <summary>
        /// The four chest buttons, in the same order as the states in the server's comma list that
        /// DrawTreasureChestPlane reads by index.
        /// </summary>
        private Button[] ChestBtns = new Button[4];
        private Button FirstChestBtn;
        private Button SecondChestBtn;
        private Button ThirdChestBtn;
        private Button FourthChestBtn;

        private Image tipsImage1;
        private Image tipsImage2;
        private GameObject tipsPanel1;
        private GameObject tipsPanel2;

        private GameObject SignInUIGameObject;
        private Transform SignInUIRoot;

        /// <summary>
        /// Name of the last clicked tab. onAddStorage uses it to decide whether and how to show the
        /// reward popup.
        /// </summary>
        private string UIName = "";
        /// <summary>
        /// Progress targets computed by DrawDayWelfareItem and added to the daily total in
        /// DrawDayWelfarePanel. They start at zero and keep their last value when a reply has no
        /// row for them.
        /// </summary>
        private int unlockLevelCanGetGold = 0;
        private int unlockRankCanGetGold = 0;
        private int pveCanGetGold = 0;

        string chestName;
        Color colorTemp;
        /// <summary>
        /// Seconds gathered toward the next online minute in Update.
        /// </summary>
        private float countTime = 0f;

        private string getString(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }

        /// <summary>
        /// Wraps the text in a Unity rich-text color tag; the color is hex without '#'. Example:
        /// ("5", "33fa1e") returns "&lt;color=#33fa1e&gt;5&lt;/color&gt;".
        /// </summary>
        private string richText_color(string text, string color)
        {
            text = "<color=#" + color + ">" + text + "</color>";
            return text;
        }

        /// <summary>
        /// Setup order matters. Styling must be loaded and eventHandler subscribed before the first
        /// Click, because Click applies the styling and sends a remote call whose reply only
        /// eventHandler handles.
        /// </summary>
        void Awake()
        {
            // AutoPopLvUp is set back to true in onExitButtonClick and OnDestroy.
            LobbyManager.Instance.Scene.AutoPopLvUp = false; //屏蔽升级界面弹出
            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
            // Clears any listeners already on the button so a click runs only onExitButtonClick.
            exitButton.onClick.RemoveAllListeners();
            exitButton.onClick.AddListener(onExitButtonClick);

            dayWelfare = ObjectUtility.FindComponent<Button>("DayWelfare");
            daySurprise = ObjectUtility.FindComponent<Button>("DaySurprise");
            treasureChest = ObjectUtility.FindComponent<Button>("TreasureChest");
            signIn = ObjectUtility.FindComponent<Button>("SignIn");

            dayWelfare.transform.FindChild("Text").GetComponent<Text>().text = getString(2904);
            daySurprise.transform.FindChild("Text").GetComponent<Text>().text = getString(2905);
            treasureChest.transform.FindChild("Text").GetComponent<Text>().text = getString(2636);
            signIn.transform.FindChild("Text").GetComponent<Text>().text = getString(321);
            // All four tabs go to Click, which switches on the GameObject name, so these object
            // names must match its case labels.
            UGUIEventListener.Get(dayWelfare.gameObject).onClick = Click;
            UGUIEventListener.Get(daySurprise.gameObject).onClick = Click;
            UGUIEventListener.Get(treasureChest.gameObject).onClick = Click;
            UGUIEventListener.Get(signIn.gameObject).onClick = Click;

            // PlaneGroup, under the first child, holds the three data panels looked up below.
            var PlaneGroup = transform.GetChild(0).Find("PlaneGroup");


            //------------日常福利------------
            //基础
            dayWelfarePanel = PlaneGroup.Find("DayWelfarePlane").gameObject;
            var consumePanel = dayWelfarePanel.transform.FindChild("ConsumePanel");
            consumeButtonList[0] = consumePanel.FindChild("WelfareShop").gameObject;
            consumeButtonList[1] = consumePanel.FindChild("WeaponStorage").gameObject;

            totalText = dayWelfarePanel.transform.FindChild("StatisticsInfo/CumulativeText").GetComponent<Text>();
            todayText = dayWelfarePanel.transform.FindChild("StatisticsInfo/TodayText").GetComponent<Text>();

            //每日福利阶段
            dayWelfareItem = dayWelfarePanel.transform.FindChild("DayWelfareItemList/DayWelfareScrollView/Viewport/Content/DayWelfareItem").gameObject;
            // The template row stays inactive. DrawDayWelfareItem clones it, and
            // DrawDayWelfarePanel stripes the rows through the template's parent.
            dayWelfareItem.SetActive(false);
            consumePanel.FindChild("ConsumeTitle").GetComponent<Text>().text = getString(2947);
            UGUIEventListener.Get(consumeButtonList[0]).onClick = (param0) =>
            {
                // Pushes a shop navigation record before opening the weapon shop.
                LobbyManager.Instance.shopProxy.PushRecord(FirstButton.common, SecondButton.none, ThirdButton.none);
                LobbyManager.Instance.Scene.UI.onClickWeaponShop2();
            };
            UGUIEventListener.Get(consumeButtonList[1]).onClick = (param0) =>
            {
                LobbyManager.Instance.Scene.UI.GotoWeaponStorage();
            };


            //------------每日赠礼------------
            daySurprisePanel = PlaneGroup.Find("DaySurprisePlane").gameObject;
            weaponItems = daySurprisePanel.transform.FindChild("WeaponItemList").gameObject;
            rulePanel = daySurprisePanel.transform.FindChild("RulePanel").gameObject;
            receiveButton = daySurprisePanel.transform.FindChild("OptionPanel/ReceiveButton").GetComponent<Button>();
            // A click asks the server to grant today's surprise weapon. The answer comes back as
            // onReceiveDaySurpriseWeaopn.
            receiveButton.image.color = Color.white;
            receiveButton.onClick.AddListener(ClickReceiveButton);
            ruleButton = daySurprisePanel.transform.FindChild("OptionPanel/RuleButton").GetComponent<Text>();
            ruleButton.GetComponentInChildren<Text>().text = getString(318);
            // Tapping the rule label opens the rule panel and its close button hides it again. The
            // panel starts hidden.
            UGUIEventListener.Get(ruleButton.gameObject).onClick = param0 => rulePanel.SetActive(true);
            rulePanel.SetActive(false);
            rulePanel.transform.FindChild("CloseRuleDesBtn").GetComponent<Button>().onClick.AddListener(() => rulePanel.SetActive(false));
            rulePanel.transform.FindChild("Text (1)").GetComponent<Text>().text = getString(318);
            rulePanel.transform.FindChild("Text1").GetComponent<Text>().text = getString(3076);

            timeText = daySurprisePanel.transform.FindChild("OptionPanel/TimeText").GetComponent<Text>();


            //------------宝箱------------
            FirstChestBtn = ObjectUtility.FindComponent<Button>("FirstChestButton");
            SecondChestBtn = ObjectUtility.FindComponent<Button>("SecondChestButton");
            ThirdChestBtn = ObjectUtility.FindComponent<Button>("ThridChestButton");
            FourthChestBtn = ObjectUtility.FindComponent<Button>("FourthChestButton");
            TreasureContent = ObjectUtility.FindObject("TreasureContent") as GameObject;
            tipsPanel1 = ObjectUtility.FindObject("tipsPanel1") as GameObject;
            tipsPanel2 = ObjectUtility.FindObject("tipsPanel2") as GameObject;
            tipsPanel1.SetActive(false);
            tipsPanel2.SetActive(false);
            tipsImage1 = ObjectUtility.FindComponent<Image>("tipsImage1");
            tipsImage2 = ObjectUtility.FindComponent<Image>("tipsImage2");
            // Each tips image clears its press listeners and then adds new ones. A press plays the
            // click sound and shows its tips panel, and release hides it, so a tip is visible only
            // while held. The press is recognised after 0.2 seconds.
            PressDownEffect pressDownEffect1 = tipsImage1.gameObject.GetComponent<PressDownEffect>();
            PressDownEffect pressDownEffect2 = tipsImage2.gameObject.GetComponent<PressDownEffect>();
            pressDownEffect1.delayTime = 0.2f;
            pressDownEffect1.onPress.RemoveAllListeners();
            pressDownEffect1.onUp.RemoveAllListeners();
            pressDownEffect1.onLongPress.RemoveAllListeners();
            pressDownEffect1.onPress.AddListener(() =>
            {
                Scene.playBtnSound(BtnSounds.MainClick);
            });
            pressDownEffect1.onPress.AddListener(() =>
            {
                tipsPanel1.SetActive(true);
            });
            pressDownEffect1.onUp.AddListener(() =>
            {
                tipsPanel1.SetActive(false);
            });
            pressDownEffect2.delayTime = 0.2f;
            pressDownEffect2.onPress.RemoveAllListeners();
            pressDownEffect2.onUp.RemoveAllListeners();
            pressDownEffect2.onLongPress.RemoveAllListeners();
            pressDownEffect2.onPress.AddListener(() =>
            {
                Scene.playBtnSound(BtnSounds.MainClick);
            });
            pressDownEffect2.onPress.AddListener(() =>
            {
                tipsPanel2.SetActive(true);
            });
            pressDownEffect2.onUp.AddListener(() =>
            {
                tipsPanel2.SetActive(false);
            });
            // All four buttons send the same request with no chest index, and the reply arrives as
            // onGetOclockChest.
            FirstChestBtn.onClick.AddListener(ReceiveOclockChest);
            SecondChestBtn.onClick.AddListener(ReceiveOclockChest);
            ThirdChestBtn.onClick.AddListener(ReceiveOclockChest);
            FourthChestBtn.onClick.AddListener(ReceiveOclockChest);
            ChestBtns[0] = FirstChestBtn;
            ChestBtns[1] = SecondChestBtn;
            ChestBtns[2] = ThirdChestBtn;
            ChestBtns[3] = FourthChestBtn;

            treasureChestPanel = ObjectUtility.FindComponent<Image>("TreasureChestPlane").gameObject;

            // All three data panels start hidden; Click shows one of them. The sign-in popup is
            // not created yet.
            dayWelfarePanel.SetActive(false);
            daySurprisePanel.SetActive(false);
            treasureChestPanel.SetActive(false);

            ColorUtility.TryParseHtmlString("#CCB681FF", out common_buttonColor);
            ColorUtility.TryParseHtmlString("#5444321e", out common_outlineColor);

            ColorUtility.TryParseHtmlString("#ffffffff", out selected_buttonColor);
            ColorUtility.TryParseHtmlString("#d97c0e32", out selected_outlineColor);

            common_buttonSprite = AssetManager.GetSprite(bundleName, "pagebutton_common");
            selected_buttonSprite = AssetManager.GetSprite(bundleName, "pagebutton_seleted");

            EventManager.Instance.Event += eventHandler;

            LobbyManager.Instance.Scene.setTopTitle(getString(758));
           
           
            // A signFlag of 1 opens the sign-in tab straight away and moves the flag to 2, so a
            // later open starts on daily welfare. checkSigninPoint treats any positive signFlag as
            // a red point, so the badge stays on after this change.
            if (LobbyManager.Instance.signFlag==1)
            {
                LobbyManager.Instance.signFlag = 2;
                Click(signIn.gameObject);
            }
            else Click(dayWelfare.gameObject);
           

            //登录签到红点刷新
            checkSigninPoint();
            //宝箱和特惠红点刷新
            ShowRedPoint();

        }

        /// <summary>
        /// Runs ResetButtonState to un-highlight every tab and hide every panel, records the tab
        /// name, shows the chosen panel and starts loading it, then highlights the clicked button.
        /// "WeekWelfare" and unknown names show nothing but still get the highlight. The highlight
        /// step expects the button's first child to carry both Text and Outline.
        /// </summary>
        void Click(GameObject go)
        {
            ResetButtonState();
            UIName = go.name;
            switch (go.name)
            {
                case "DayWelfare":
                    dayWelfarePanel.SetActive(true);
                    DayWelfareClick();
                    break;
                case "DaySurprise":
                    daySurprisePanel.SetActive(true);
                    DaySurpriseClick();
                    break;
                case "WeekWelfare":
                    break;
                case "TreasureChest":
                    treasureChestPanel.SetActive(true);
                    TreasureChestClick();
                    break;
                case "SignIn":
                    SignInClick();
                    break;
            }

            // The highlight comes after the switch, and ResetButtonState at the top has already
            // returned the previous tab to common styling.
            go.GetComponent<Button>().transform.GetChild(0).GetComponent<Text>().color = selected_buttonColor;
            go.GetComponent<Button>().image.sprite = selected_buttonSprite;
            go.transform.GetChild(0).GetComponent<Outline>().effectColor = selected_outlineColor;
        }
       

        #region 每日福利

        void DayWelfareClick()
        {

            // The reply is handled as onGetDayWelfareInfo, which calls DrawDayWelfarePanel.
            LobbyManager.Instance.callRemote("getDayWelfareInfo", null);
        }

        /// <summary>
        /// info is a comma list of "key|value" pairs. Example: "total|300,today|45,signin|10" sets
        /// the cumulative text, sets today to 45 and builds one signin row. Unknown keys are
        /// skipped, and int.Parse throws on a value that is not a number. Earlier clones are
        /// destroyed first so repeated opens do not add rows twice.
        /// </summary>
        void DrawDayWelfarePanel(string info)
        {
            for (int i = 0; i < dayWelfareItemList.Count; i++)
            {
                Destroy(dayWelfareItemList[i]);
            }
            dayWelfareItemList.Clear();
            int today = 0;
            foreach (string str in info.Split(','))
            {
                string[] datas = str.Split('|');
                switch (datas[0])
                {
                    case "total":
                        {
                            totalText.text = richText_color(getString(2627) + ":", "b4c1d8") + richText_color(datas[1], "33fa1e");
                            break;
                        }
                    case "today":
                        {

                            today = int.Parse(datas[1]);
                            break;
                        }
                    case "signin":
                    case "headkilldiamond":
                    case "daytask":
                    case "treasurechest":
                    case "unlock4level":
                    case "unlock4rank":
                    case "pvegetgold":
                        {

                            DrawDayWelfareItem(datas[0], int.Parse(datas[1]));
                            break;
                        }
                }
            }
            // The daily maximum is a fixed 135 plus the three targets computed by
            // DrawDayWelfareItem in this pass. Example: with all three targets at 0 and today 45,
            // the text reads "45/135".
            int todayTotal = 135 + unlockLevelCanGetGold + unlockRankCanGetGold +pveCanGetGold;
            todayText.text = richText_color(getString(2628) + ":", "b4c1d8") + richText_color(today + "/" + todayTotal, "33fa1e");
            // The template is moved to the front, and then the unlock and PVE rows are moved to
            // the end. They end up after the task rows whether or not they are complete.
            dayWelfareItem.transform.SetAsFirstSibling();
            foreach (GameObject tempitem in dayWelfareItemList)
            {
                if (tempitem.name == "unlock4level" || tempitem.name == "unlock4rank" || tempitem.name == "pvegetgold")
                {
                    tempitem.transform.SetAsLastSibling();
                }
            }
            // Stripes the active rows by sibling index: even indexes get a transparent background
            // and odd ones an opaque one. The inactive template sits at index 0, so the first
            // visible row has index 1 and is opaque.
            for (int i = 0; i < dayWelfareItem.transform.parent.childCount; i++)
            {
                if (dayWelfareItem.transform.parent.GetChild(i).gameObject.activeSelf)
                {
                    if (i % 2 == 0)
                    {
                        dayWelfareItem.transform.parent.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    }
                    else
                    {
                        dayWelfareItem.transform.parent.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Type 1 sums over unlock ids 101–119 and type 2 over ids 201–213. Each id whose
        /// weaponUnlocks value is 1 adds the gold from its template's shop pack. Type 3 adds 100
        /// for each true reward whose key is 2, 12, 18 or 26 across all training-field entries; for
        /// example, two such true rewards give 200. Any other type returns 0.
        /// </summary>
        private int GetTotalGold(int type)
        {
            int total = 0;
            if (type == 1)
            {
                for (int i = 101; i <= 119; i++)
                {
                    if (LobbyManager.Instance.weaponUnlocks.ContainsKey(i))
                    {
                        int temp = LobbyManager.Instance.weaponUnlocks[i];
                        if (temp == 1)//---1已经解锁
                        {
                            // The dictionary indexer throws if the unlock table has no row for an
                            // unlocked id.
                            var weaponUnlockInfo = TplManager.Instance.getWeaponUnlockDic()[i];//兵器解锁表
                            total += getGoldFromPack(weaponUnlockInfo);
                        }
                    }
                }
            }
            else if (type == 2)
            {
                for (int i = 201; i <= 213; i++)
                {
                    if (LobbyManager.Instance.weaponUnlocks.ContainsKey(i))
                    {
                        int temp = LobbyManager.Instance.weaponUnlocks[i];
                        if (temp == 1)//---1已经解锁
                        {
                            var weaponUnlockInfo = TplManager.Instance.getWeaponUnlockDic()[i];//兵器解锁表
                            total += getGoldFromPack(weaponUnlockInfo);
                        }
                    }
                }
            }
            else if (type == 3)
            {
                total += TrainFieldUI.gotRewardStar.Sum(pair => pair.Value.Where(valuePair => (valuePair.Key == 2 || valuePair.Key == 12 || valuePair.Key == 18 || valuePair.Key == 26) && valuePair.Value).Sum(valuePair => 100));

            }

            return total;
        }

        /// <summary>
        /// Scans the pack's parallel arrays type, tid and num. It returns num for the first index
        /// where type is 3 and tid is 120, or 0 if no index matches.
        /// </summary>
        private int getGoldFromPack(TplWeaponUnlock weaponUnlockInfo)
        {
            var shoppack = TplManager.Instance.getShopPackByID(weaponUnlockInfo.tId);
            int total = 0;
            for (int i = 0; i < (int)shoppack.type.Length; i++)
            {
                if (shoppack.type[i] == 3 && shoppack.tid[i] == 120)
                {
                    return shoppack.num[i];
                }
            }
            return 0;
        }

        private void DrawDayWelfarePanel2()
        {
            for (int i = 101; i <= 119; i++)
            {
                if (LobbyManager.Instance.weaponUnlocks.ContainsKey(i))
                {
                    int temp = LobbyManager.Instance.weaponUnlocks[i];
                    var weaponUnlockInfo = TplManager.Instance.getWeaponUnlock()[0];//兵器解锁表

                }
            }
        }

        /// <summary>
        /// Clones the template under the same parent and names the clone after itemType;
        /// DrawDayWelfarePanel uses that name to reorder rows. It then fills the icon, title and
        /// progress text for the type. A row that has met its target gets the grey button and moves
        /// to the end. Any other row gets the yellow button, moves to the front and gets a click
        /// handler that leads to where progress is made.
        /// </summary>
        void DrawDayWelfareItem(string itemType, int num)
        {
            GameObject item = GameObject.Instantiate(dayWelfareItem);
            item.name = itemType;
            // Setting parent this way keeps the world transform, so scale and local position are
            // reset right after.
            item.transform.parent = dayWelfareItem.transform.parent;
            item.SetActive(true);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            var itemIconImg = item.transform.FindChild("ItemIcon").GetComponent<Image>();
            var itemIconImgText = item.transform.FindChild("ItemIcon/Text").GetComponent<Text>();
            var itemDesText = item.transform.FindChild("ItemDes/Text").GetComponent<Text>();
            var itemButtonImg = item.transform.FindChild("ItemButton").GetComponent<Image>();
            var itemButtonImgtext = item.transform.FindChild("ItemButton/Text").GetComponent<Text>();

            // Icons come from the welfare bundle by default; only the chest row switches to the
            // recharge bundle.
            string bundle = bundleName;

            string icon = "";
            string des = "";
            string desc = "";
            bool isCanReceive = false;

            switch (itemType)
            {
                case "signin":                             //签到
                    {

                        icon = "signin";
                        des = getString(321);
                        // The text has two lines: the task description, then "label: num/10" with
                        // the count in green.
                        desc = richText_color(getString(2946), "d2e9ff") + "\n" + richText_color(getString(2630) + "：", "dce4ec") + richText_color(num.ToString(), "33fa1e") + richText_color("/10", "dce4ec");

                        if (num >= 10)
                        {
                            isCanReceive = true;
                        }
                        else
                        {
                            //签到按钮点击
                            UGUIEventListener.Get(itemButtonImg.gameObject).onClick = (go) =>
                            {
                                Click(signIn.gameObject);
                            };
                        }
                        break;
                    }

                case "headkilldiamond":                               //击落甲兵
                    {
                        icon = "headkill_diamond";
                        des = getString(2726);
                        desc = richText_color(getString(2708), "d2e9ff") + "\n" + richText_color(getString(2630) + "：", "dce4ec") + richText_color(num.ToString(), "33fa1e") + richText_color("/50", "dce4ec");
                        if (num >= 50)
                        {
                            isCanReceive = true;
                        }
                        else
                        {
                            //击落甲兵按钮
                            UGUIEventListener.Get(itemButtonImg.gameObject).onClick = (go) =>
                            {
                               
                                Debug.Log("===welfare==headkilldiamond");
                                LobbyManager.Instance.clearRoomInfo();
                                CommonManager.Instance.openLoading(0.5f);
                                LobbyManager.Instance.Scene.GotoUISync(LobbyState.RoomSelecting);
                            };
                        }
                        break;
                    }
                case "daytask":                               //每日任务
                    {
                        // This row ignores num. Its progress comes from the daily-task bean: the
                        // first chest flag adds 10 and the third adds 35. Example: both true gives
                        // 45, which meets the target; only the first gives "10/45".
                        ClientDailyTaskBean bean = LobbyManager.Instance.CDTaskBean;
                        int oneFiveToal = 0;
                        if (bean.firstTreasureGetFlag)
                            oneFiveToal += 10;
                        if (bean.thirdTreasureGetFlag)
                            oneFiveToal += 35;

                        icon = "daytask";
                        des = getString(2638);
                        desc = richText_color(getString(2707), "d2e9ff") + "\n" + richText_color(getString(2630) + "：", "dce4ec") + richText_color(oneFiveToal.ToString(), "33fa1e") + richText_color("/45", "dce4ec");
                        if (oneFiveToal >= 45)
                        {
                            isCanReceive = true;
                        }
                        else
                        {
                            //前往任务界面1 5
                            UGUIEventListener.Get(itemButtonImg.gameObject).onClick = (go) =>
                            {
                               
                                Debug.Log("===welfare==daytask");
                                // Stores navigation parameters on the scene, then closes this UI
                                // through the exit path, which also sets AutoPopLvUp back to true.
                                LobbyManager.Instance.Scene.gotoScenePara = new int[] { 10, 2 };
                                onExitButtonClick();
                            };
                        }
                        break;
                    }
                case "treasurechest":                               //宝箱
                    {
                        bundle = "Scenes/scene_lobby_recharge";

                        icon = "7";
                        des = getString(2636);
                        desc = richText_color(getString(2637), "d2e9ff") + "\n" + richText_color(getString(2630) + "：", "dce4ec") + richText_color(num.ToString(), "33fa1e") + richText_color("/30", "dce4ec");
                        if (num >= 30)
                        {
                            isCanReceive = true;
                        }
                        else
                        {
                            //前往宝箱界面
                            UGUIEventListener.Get(itemButtonImg.gameObject).onClick = (go) =>
                            {
                                Click(treasureChest.gameObject);
                            };
                        }
                        break;
                    }
                case "unlock4level":
                    {
                        // Target = 6200 minus the gold already earned from level unlocks plus num.
                        // Example: GetTotalGold(1) = 1200 and num = 300 give 5300, shown as
                        // "300/5300". When GetTotalGold(1) reaches 6200 the target equals num, so
                        // the row counts as met. If num is also 0, the row is hidden.
                        unlockLevelCanGetGold = 6200 - GetTotalGold(1 )+ num;
                        icon = "unlock4level_diamond";
                        des = getString(3895);
                        desc = richText_color(getString(3897), "d2e9ff") + "\n" + richText_color(getString(2630) + "：", "dce4ec") + richText_color(num.ToString(), "33fa1e") + richText_color("/" + unlockLevelCanGetGold, "dce4ec");
                        if (num >= unlockLevelCanGetGold)
                        {
                            isCanReceive = true;
                            // This branch hides the row only when nothing was earned and the
                            // target is 0 or below.
                            if (num==0)
                            {
                                item.SetActive(false);
                            }
                        }
                        else
                        {
                            //前往兵器解锁界面-等级
                            UGUIEventListener.Get(itemButtonImg.gameObject).onClick = (go) =>
                            {
                                Scene.gotoScenePara = new int[] { 1, 1 };
                                Scene.GotoUISync(LobbyState.WeaponUnlock, 0.4f);
                            };
                        }
                        break;
                    }
                case "unlock4rank":
                    {
                        // Same rule with 5000 and the rank unlock range. Example: GetTotalGold(2)
                        // = 5000 and num = 0 give a target of 0, so the row is met and hidden.
                        unlockRankCanGetGold = 5000 - GetTotalGold(2) + num;
                        icon = "unlock4rank_diamond";
                        des = getString(3896);
                        desc = richText_color(getString(3898), "d2e9ff") + "\n" + richText_color(getString(2630) + "：", "dce4ec") + richText_color(num.ToString(), "33fa1e") + richText_color("/" + unlockRankCanGetGold, "dce4ec");
                        if (num >= unlockRankCanGetGold)
                        {
                            isCanReceive = true;
                            if (num == 0)
                            {
                                item.SetActive(false);
                            }
                        }
                        else
                        {
                            //前往兵器解锁界面-评分
                            UGUIEventListener.Get(itemButtonImg.gameObject).onClick = (go) =>
                            {
                                Scene.gotoScenePara = new int[] { 2, 1 };
                                Scene.GotoUISync(LobbyState.WeaponUnlock, 0.4f);
                            };
                        }
                        break;
                    }
                case "pvegetgold":
                    {
                        // Same rule with 800 and the training-field count. Example: eight matching
                        // rewards give 800 − 800 + num, so the row is met.
                        pveCanGetGold = 800 - GetTotalGold(3) + num;
                            icon = "pvegetgold_diamond";
                        des = getString(3787);
                        desc = richText_color(getString(3900), "d2e9ff") + "\n" + richText_color(getString(2630) + "：", "dce4ec") + richText_color(num.ToString(), "33fa1e") + richText_color("/" + pveCanGetGold, "dce4ec");
                        if (num >= pveCanGetGold)
                        {
                            isCanReceive = true;
                            if (num == 0)
                            {
                                item.SetActive(false);
                            }
                        }
                        else
                        {
                            //前往训练场
                            UGUIEventListener.Get(itemButtonImg.gameObject).onClick = (go) =>
                            {
                                // Opens the loading screen, switches the lobby state to TrainField
                                // and calls setGotoScene(false); no UI transition is started here.
                                CommonManager.Instance.openLoading(2);
                                LobbyManager.Instance.State = LobbyState.TrainField;
                                LobbyManager.Instance.Scene.setGotoScene(false);
                            };
                        }
                        break;
                    }
            }

            // For the chest row the icon comes from the recharge bundle chosen above.
            itemIconImg.sprite = AssetManager.GetSprite(bundle, icon);
            itemIconImgText.text = des;
            itemDesText.text = desc;
            // Met rows move to the end and open rows to the front, so unfinished tasks come first.
            // DrawDayWelfarePanel later moves the unlock and PVE rows to the end in any case.
            if (isCanReceive)
            {
                itemButtonImg.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
                itemButtonImgtext.text = getString(1561);
                item.transform.SetAsLastSibling();
            }
            else
            {
                itemButtonImg.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Yellow");
                itemButtonImgtext.text = getString(1560);
                item.transform.SetAsFirstSibling();
            }
            dayWelfareItemList.Add(item);
        }
        #endregion

        #region 每日赠礼

        /// <summary>
        /// Hides the marks on the first 14 weapon slots before asking for the list, so old marks do
        /// not show while the reply is pending. The loading screen opened here is closed in
        /// eventHandler when the reply arrives. weaponItems needs at least 14 children.
        /// </summary>
        void DaySurpriseClick()
        {
            CommonManager.Instance.openLoading(10);
            for (int i = 0; i < 14; i++)
            {
                weaponItems.transform.GetChild(i).FindChild("Mark").gameObject.SetActive(false);
            }
            LobbyManager.Instance.callRemote("getDaySurpriseWeaopnListInfo", null);
        }

        /// <summary>
        /// weaponString is a comma list of at least 14 "wid|flag" entries. Flag "0" clears the mark
        /// and mask, and "1" shows the received mark over a half-dark mask; any other flag leaves
        /// both as they were. Each wid must exist in the shop weapon table, and a wid repeated in
        /// one list throws on Add.
        /// </summary>
        void DrawDaySurpriseWeaponList(string weaponString)
        {
            receiveMarkDic.Clear();
            string[] weaponList = weaponString.Split(',');
            for (int i = 0; i < 14; i++)
            {
                var weaponItem = weaponItems.transform.GetChild(i);
                string s = weaponList[i];
                string[] datas = s.Split('|');
                int wid = int.Parse(datas[0]);
                string isReceive = datas[1];



                TplShopWeaponItem shopWeaponInfo = TplManager.Instance.getShopWeapon()[wid];

                var weaponFrame = weaponItem.FindChild("WeaponFrame").GetComponent<Image>();
                var weaponFrame2 = weaponFrame.transform.FindChild("WeaponFrame2").GetComponent<Image>();
                // A template color value of 5 selects the gold frame, and any other value the
                // common frame.
                if (shopWeaponInfo.color == 5)
                {
                    weaponFrame.sprite = AssetManager.GetSprite(bundleName, "gold_frame");
                    weaponFrame2.sprite = AssetManager.GetSprite(bundleName, "gold_frame");
                }
                else
                {
                    weaponFrame.sprite = AssetManager.GetSprite(bundleName, "common_frame");
                    weaponFrame2.sprite = AssetManager.GetSprite(bundleName, "common_frame");
                }

                var weaponIcon = weaponItem.FindChild("WeaponIcon").GetComponent<Image>();
                weaponIcon.sprite = SpriteProvider.getSprite(SpriteProvider.SpriteType.tplshop_weapon, wid);
                weaponIcon.SetNativeSize();
                // The icon is sized to its sprite's native size and then drawn at half scale.
                weaponIcon.transform.localScale = Vector3.one * 0.5f;





                var mask = weaponItem.FindChild("Mask").GetComponent<Image>();

                var name = weaponItem.FindChild("Name").GetComponent<Text>();
                name.text = shopWeaponInfo.name + "(6" + getString(547) + ")";
                WeaponNameColor.SetColorName(name.gameObject, shopWeaponInfo.color);
                var mark = weaponItem.FindChild("Mark").gameObject;

                if (isReceive == "0")
                {
                    mark.SetActive(false);
                    mask.color = new Color(1, 1, 1, 0);
                }
                else if (isReceive == "1")
                {
                    mark.SetActive(true);
                    mark.GetComponent<Image>().enabled = true;
                    mark.transform.GetChild(0).GetComponent<Text>().enabled = true;
                    mark.transform.GetChild(0).GetComponent<Text>().text = getString(1582);
                    mask.color = new Color(0, 0, 0, 0.5f);
                }

                weaponIcon.enabled = true;
                name.enabled = true;
                receiveMarkDic.Add(wid, mark.gameObject);
            }
            // Refreshes the button from canReceive and isOnlineTimeSatisfy, which eventHandler
            // sets before it calls this draw.
            SetReceiveButton();
        }

        //設置領取按鈕
        void SetReceiveButton()
        {
            // Both conditions must hold for the yellow, enabled button. The label text is the same
            // in both branches; only the sprite and the enabled state change.
            if (canReceive && isOnlineTimeSatisfy)
            {
                receiveButton.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Yellow");
                receiveButton.GetComponentInChildren<Text>().text = getString(2907);
                receiveButton.enabled = true;
            }
            else
            {
                receiveButton.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
                receiveButton.GetComponentInChildren<Text>().text = getString(2907);
                receiveButton.enabled = false;
            }
        }

        void ClickReceiveButton()
        {

            LobbyManager.Instance.callRemote("receiveDaySurpriseWeaopn", null);
        }

        /// <summary>
        /// Marks one slot as received, the same way flag "1" does in the list draw. The mask is
        /// found as a sibling of the mark under the same weapon item. A wid not in the current list
        /// is ignored.
        /// </summary>
        void SetReceiveWeaponItem(int wid)
        {

            if (receiveMarkDic.ContainsKey(wid))
            {
                receiveMarkDic[wid].SetActive(true);
                var mask = receiveMarkDic[wid].transform.parent.FindChild("Mask").gameObject;
                mask.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
                mask.GetComponent<Image>().enabled = true;
                mask.gameObject.SetActive(true);
                receiveMarkDic[wid].GetComponentInChildren<Text>().enabled = true;
                receiveMarkDic[wid].GetComponentInChildren<Text>().text = getString(1582);
            }

        }

        #endregion

        #region 宝箱

        /// <summary>
        /// info is a comma list with at least four states, matched to ChestBtns by index. "-1", "1"
        /// and "2" each set their own label, the grey sprite and a disabled button. "0" sets the
        /// claim label and the yellow sprite. Any other value leaves that button as it was.
        /// </summary>
        void DrawTreasureChestPlane(string info)
        {
            string[] data = info.Split(',');

            colorTemp = ChestBtns[0].GetComponent<Image>().color;

            for (int i = 0; i < ChestBtns.Length; i++)
            {
                //1.已领取  0.没有 -1:时间未到
                if (data[i].Equals("-1"))
                {
                    ChestBtns[i].GetComponentInChildren<Text>().text = getString(2608);
                    ChestBtns[i].image.sprite =
                                AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
                    ChestBtns[i].enabled = false;
                }
                else if (data[i].Equals("0"))
                {
                    ChestBtns[i].GetComponentInChildren<Text>().text = getString(366);
                    ChestBtns[i].image.sprite =
                                AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Yellow");
                }
                else if (data[i].Equals("1"))
                {
                    ChestBtns[i].GetComponentInChildren<Text>().text = getString(1582);
                    ChestBtns[i].image.sprite =
                                AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
                    ChestBtns[i].enabled = false;
                }
                else if (data[i].Equals("2"))
                {
                    ChestBtns[i].GetComponentInChildren<Text>().text = getString(2609);
                    ChestBtns[i].image.sprite =
                                AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
                    ChestBtns[i].enabled = false;
                }
            }
            //判断装不下时让内容向下偏移
            if (data[3].Equals("0") || data[2].Equals("0"))
            {
                Vector3 tempVector3 = TreasureContent.transform.localPosition;
                TreasureContent.transform.localPosition = new Vector3(tempVector3.x, 280, tempVector3.z);
            }
        }

        void ReceiveOclockChest()
        {
            // The reply arrives as onGetOclockChest.
            LobbyManager.Instance.callRemote("receiveOclockChest", null);
        }

        #endregion

        #region 每周耀动

        void WeekWelfareClick()
        {
        }

        #endregion

        #region 宝箱和特惠

        void TreasureChestClick()
        {

            LobbyManager.Instance.callRemote("getOclockChestsInfo", null);
        }


        #endregion

        #region 累计签到

        /// <summary>
        /// Shows the sign-in badge when signFlag is positive or CheckCouldReSignin returns 2, and
        /// hides it otherwise. The sign-in popup gets this method as its checkredpoint callback, so
        /// it can refresh the badge.
        /// </summary>
        void checkSigninPoint()
        {
            Debug.Log("XXXX");
            if ((LobbyManager.Instance.signFlag > 0) || (LobbyManager.Instance.signInProxy.CheckCouldReSignin() == 2))
                signIn.transform.Find("redpoint").gameObject.SetActive(true);
            else
                signIn.transform.Find("redpoint").gameObject.SetActive(false);
        }

        //每日打开弹板
        void SignInClick()
        {
            // Later clicks reuse the popup instance; the first click loads it through
            // showSignInUI.
            if (SignInUIGameObject != null)
                SignInUIGameObject.SetActive(true);
            else
                StartCoroutine(showSignInUI());
        }
        #endregion


        /// <summary>
        /// Returns all four tabs to the common text color, sprite and outline, and hides the three
        /// data panels and the sign-in popup if it exists. Click calls this first.
        /// </summary>
        void ResetButtonState()
        {
            dayWelfare.transform.GetChild(0).GetComponent<Text>().color = common_buttonColor;
            daySurprise.transform.GetChild(0).GetComponent<Text>().color = common_buttonColor;
            treasureChest.transform.GetChild(0).GetComponent<Text>().color = common_buttonColor;
            signIn.transform.GetChild(0).GetComponent<Text>().color = common_buttonColor;

            dayWelfare.image.sprite = common_buttonSprite;
            daySurprise.image.sprite = common_buttonSprite;
            treasureChest.image.sprite = common_buttonSprite;
            signIn.image.sprite = common_buttonSprite;

            dayWelfare.transform.GetChild(0).GetComponent<Outline>().effectColor = common_outlineColor;
            daySurprise.transform.GetChild(0).GetComponent<Outline>().effectColor = common_outlineColor;
            treasureChest.transform.GetChild(0).GetComponent<Outline>().effectColor = common_outlineColor;
            signIn.transform.GetChild(0).GetComponent<Outline>().effectColor = common_outlineColor;

            dayWelfarePanel.SetActive(false);
            daySurprisePanel.SetActive(false);
            treasureChestPanel.SetActive(false);

            if (SignInUIGameObject != null)
                SignInUIGameObject.SetActive(false);
        }

        //返回钮

        void onExitButtonClick()
        {

            // Sets the level-up popup back on, opens and then closes the loading screen, and
            // returns the lobby to its Idle state.
            Scene.AutoPopLvUp = true;
            CommonManager.Instance.openLoading(10);
            CommonManager.Instance.closeLoading();

            Scene.GotoUISync(LobbyState.Idle);
        }

        /// <summary>
        /// A single handler for every EventManager event; unknown names are ignored. Payloads are
        /// cast with 'as', so a payload of another type becomes null and its first member access
        /// throws.
        /// </summary>
        void eventHandler(string name, object args)
        {
            if (name == "onGetDaySurpriseWeaopnListInfo")
            {
                CommonManager.Instance.closeLoading();
                var resp = args as common.net.APC;
                string data = resp.parameters[0].ToString();
                // Reply parameters: [0] the weapon list string, [1] whether a gift can be
                // received, [2] the online minutes. ShowOnlineTime runs before the flag test so
                // that isOnlineTimeSatisfy reflects the new minutes.
                bool receive = bool.Parse(resp.parameters[1].ToString());
                time = int.Parse(resp.parameters[2].ToString());
                ShowOnlineTime();
                if (receive && isOnlineTimeSatisfy)
                {
                    LobbyManager.Instance.daySurpriseFlag = true;
                }
                else
                {
                    LobbyManager.Instance.daySurpriseFlag = false;
                }
                canReceive = receive;
                ShowRedPoint();
                // The draw ends with SetReceiveButton, so the button follows the canReceive value
                // stored just above.
                DrawDaySurpriseWeaponList(data);

            }
            else if (name == "onReceiveDaySurpriseWeaopn")
            {

                var resp = args as common.net.APC;

                int wid = int.Parse(resp.parameters[0].ToString());
                SetReceiveWeaponItem(wid);
                // After a grant the button is disabled and the badge cleared whatever the online
                // time.
                canReceive = false;
                SetReceiveButton();
                LobbyManager.Instance.daySurpriseFlag = false;
                ShowRedPoint();
            }
            else if (name == "onAddStorage")
            {
                var storage = args as StorageBean;
                // On the chest tab, the listed tids pass 24 as the third popup argument and other
                // tids pass 6. Any tab other than SignIn passes 6, and the SignIn tab shows no
                // popup. In every case the item's template name is then stored in chestName.
                if (UIName.Equals("TreasureChest"))
                {
                    if (storage.tid == 5 || storage.tid == 8 || storage.tid == 9 || storage.tid == 10 || storage.tid == 11 || storage.tid == 12 || storage.tid == 55)
                    {
                        LobbyManager.Instance.Scene.showGetNewThingPanel(storage.type, storage.tid, 24, 0, storage.id);
                    }
                    else
                    {
                        LobbyManager.Instance.Scene.showGetNewThingPanel(storage.type, storage.tid, 6, 0, storage.id);

                    }
                }
                else if (UIName != "SignIn")
                {
                    LobbyManager.Instance.Scene.showGetNewThingPanel(storage.type, storage.tid, 6, 0, storage.id);
                }

                TplShopBase shop = TplManager.Instance.getBaseInfoByTypeAndTid(storage.type, storage.tid);
                chestName = shop.name;
            }
            else if (name == "onGetDayWelfareInfo")
            {
                var resp = args as common.net.APC;
                string info = resp.parameters[0].ToString();

                DrawDayWelfarePanel(info);

            }
            else if (name == "onGetOclockChestsInfo")
            {

                var resp = args as common.net.APC;
                string info = resp.parameters[0].ToString();

                DrawTreasureChestPlane(info);

            }
            else if (name == "onGetOclockChest")
            {

                var resp = args as common.net.APC;
                string info = resp.parameters[0].ToString();
                // The pack panel appears only if the reply text contains "true". The chest flag is
                // cleared and the badges are refreshed either way.
                if (info.Contains("true"))
                {
                    LobbyManager.Instance.Scene.showGetNewPackPanel(new int[] { 11, 12 }, new int[] { 0, 0 }, new int[] { 15, 100 }, new int[] { 1, 1 }, true);
                    LobbyManager.Instance.OclockChestsFlag = false;
                }
                LobbyManager.Instance.OclockChestsFlag = false;
                ShowRedPoint();

            }


        }

        /// <summary>
        /// Rebuilds the online-time text with the display capped at 15. Example: time 7 gives
        /// "7/15"; time 20 gives "15/15", sets the flag and refreshes the receive button.
        /// </summary>
        void ShowOnlineTime()
        {
            isOnlineTimeSatisfy = false;
            string text = "";
            if (time >= 15)
            {
                text = "15/15";
                isOnlineTimeSatisfy = true;
                SetReceiveButton();
            }
            else
            {
                text = time + "/15";

            }
            timeText.text = getString(3077) + text + getString(125);
        }


        /// <summary>
        /// While the online goal is unmet, frame time gathers in countTime. On the first frame at
        /// or past 60 seconds the counter goes back to zero, a minute is added and the text is
        /// rebuilt. The part of countTime beyond 60 seconds is dropped. Counting stops once
        /// ShowOnlineTime sets the flag.
        /// </summary>
        void Update()
        {
            if (!isOnlineTimeSatisfy)
            {
                if (countTime < 60)
                {
                    countTime += Time.deltaTime;
                }
                else
                {
                    countTime = 0;
                    time++;
                    ShowOnlineTime();
                }
            }
        }


        /// <summary>
        /// Copies the chest and surprise flags from LobbyManager onto each tab's "redpoint" child.
        /// </summary>
        void ShowRedPoint()
        {
            if (LobbyManager.Instance.OclockChestsFlag)
                treasureChest.transform.Find("redpoint").gameObject.SetActive(true);
            else
            {
                treasureChest.transform.Find("redpoint").gameObject.SetActive(false);
            }
            if (LobbyManager.Instance.daySurpriseFlag)
                daySurprise.transform.Find("redpoint").gameObject.SetActive(true);
            else
            {
                daySurprise.transform.Find("redpoint").gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// An id of 0 returns a fixed string. Any other id is looked up in the user's storage map
        /// by its string form; the entry's tid then gives the shop weapon name. A missing id makes
        /// the dictionary lookup throw.
        /// </summary>
        private string getTempName(long id)
        {
            if (id == 0)
                return getString(2113);
            StorageBean tempStorageBean = LobbyManager.Instance.userInfo.storageMap[id.ToString()] as StorageBean;//背包兵器bean实例
            int tid = tempStorageBean.tid;//背包兵器id
            return TplManager.Instance.getShopWeapon()[tid].name;
        }

        private string siginbundleName = "Scenes/scene_lobby_signin";
        /// <summary>
        /// Finds the popup root once, opens the loading screen, loads the sign-in bundle and then
        /// the "SignInUI" prefab asynchronously, and instantiates it. It then attaches the SignInUI
        /// component, places it under the root at local origin and unit scale, gives it the badge
        /// callback and closes the loading screen.
        /// </summary>
        public IEnumerator showSignInUI()
        {
            if (SignInUIRoot == null)
                SignInUIRoot = transform.GetChild(0).Find("signinRoot");

            CommonManager.Instance.openLoading(10);

            yield return StartCoroutine(AssetManager.LoadBundle(siginbundleName));

            var bundle = AssetManager.GetBundle(siginbundleName);
            var request = bundle.LoadAssetAsync("SignInUI");

            yield return request;

            SignInUIGameObject = Instantiate(request.asset as GameObject);

            // The component type is looked up by assembly and type name at run time, then the
            // added component is cast to SignInUI.
            var t = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.SignInUI");

            var script = SignInUIGameObject.AddComponent(t) as SignInUI;

            SignInUIGameObject.transform.SetParent(SignInUIRoot);
            SignInUIGameObject.transform.localScale = Vector3.one;
            SignInUIGameObject.transform.localPosition = Vector3.zero;
            script.checkredpoint = checkSigninPoint;

            CommonManager.Instance.closeLoading();
        }
        /// <summary>
        /// Sets the level-up popup back on and unsubscribes so the shared event no longer calls
        /// into this destroyed object. It also closes any loading screen a pending request left
        /// open and unloads the welfare bundle.
        /// </summary>
        void OnDestroy()
        {
            LobbyManager.Instance.Scene.AutoPopLvUp = true;
            EventManager.Instance.Event -= eventHandler;
            CommonManager.Instance.closeLoading();
            AssetManager.UnloadBundle(bundleName);
        }
    }
}
