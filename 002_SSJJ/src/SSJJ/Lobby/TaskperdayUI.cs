/*
 * Drives the daily-task lobby panel: a score bar, four treasure boxes and one row per daily task.
 * Awake binds scene objects and box press handlers and subscribes to EventManager; Start hides the
 * lobby top bar and calls refreshTask, which draws everything from LobbyManager's template tables
 * and the player's ClientDailyTaskBean. Clicks send remote calls (claim task, claim box, fetch
 * channels), and the server's replies come back through eventHandler, which shows reward popups,
 * redraws, or moves the lobby to a room screen. lastFinishedId and finishFlag carry state from
 * getReward and refreshTask to closeLv and playAnimation. OnDestroy unsubscribes, destroys the
 * rows and unloads the task sprite bundle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using SSJJ.UI;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Lobby
{
    public class TaskperdayUI : MonoBehaviour
    {
        /// <summary>
        /// Bundle holding the box and task icon sprites; refreshTask loads from it and OnDestroy
        /// unloads it.
        /// </summary>
        public static string taskBundleName = "Scenes/scene_lobby_task";

        /// <summary>
        /// Sized 5 but Awake only fills indexes 1 to 4, so box id doubles as array index and slot 0
        /// stays null.
        /// </summary>
        public Button[] taskbox = new Button[5];
        public GameObject[] boxs = new GameObject[5];
        public Image taskScoreBar;
        /// <summary>
        /// Baseline from box 1's first child; boxes that are claimable or already claimed are
        /// raised to 20 above its y.
        /// </summary>
        private Vector3 boxPosition;

        public Image[] taskFlag = new Image[5];

        public Text taskscoreText;

        public Button getTaskDatabtn;
        /// <summary>
        /// Task templates keyed by task id, each a Hashtable with score, exp, GP, desc, name,
        /// ConditionValue and type; null until refreshTask loads it.
        /// </summary>
        public Hashtable tmpTask;

        /// <summary>
        /// Box templates keyed by box id 1 to 4, each with the score needed to open it and an
        /// ItemTime value.
        /// </summary>
        public Hashtable tmpTaskBox;

        /// <summary>
        /// Looked up by the id inside a box reward string when the reward type is 3.
        /// </summary>
        public Dictionary<int, TplShopStuffItem> tmpItem;

        /// <summary>
        /// Looked up by the id inside a box reward string when the reward type is 1.
        /// </summary>
        public Dictionary<int, TplShopWeaponItem> tmpWeapon;

        public GameObject taskItem;

        /// <summary>
        /// Every cloned task row, kept so clearTaskItem can destroy them before the list is
        /// rebuilt.
        /// </summary>
        public ArrayList taskItemList = new ArrayList();

        public Image TaskCompText;
        public GameObject TaskRect;

        public GameObject TaskGrid;
        private GameObject longPressTask;

        private RectTransform progressFlash1;
        private Button TestBtn;

        private GameObject TaskCompleteUI;
        public AssetBundle bundle;

        private UnityEngine.Color taskGreenColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
        private UnityEngine.Color taskNomalColor = new UnityEngine.Color(0f, 1f, 0f, 1f);

        /// <summary>
        /// Set by refreshTask when a row is already claimed; playAnimation then clears it instead
        /// of playing, so one animation request is skipped.
        /// </summary>
        private bool finishFlag = false;
        private string GpText;
        private string ExpText;
        private string itemNameText;
        private int rewardType;
        private int rewardId;
        /// <summary>
        /// Template id of the row last claimed; rows are named "taskItem" plus this id, which is
        /// how closeLv and playAnimation find the row.
        /// </summary>
        private int lastFinishedId;
        public float testF = 0f;

        private bool needCheckUI = false;

        /// <summary>
        /// Delay passed to GotoUISync when a task's goto reply moves the lobby to a room screen.
        /// </summary>
        private float Delaytime = 0.3f;

        public LobbyScene Scene;

        private GameObject startMovieObj;
        private GameObject loopMovieObj;

        public void Awake()
        {
            //---------------Close----------------
            Button close = Loader.ObjectUtility.FindComponent<Button>("CloseAct1");
            // The close button sends the lobby back to Idle through onExitButtonClick.
            close.image.SetNativeSize();
            close.onClick.AddListener(onExitButtonClick);

            // Lobby asset bundle; showTaskCompleteUI instantiates its popup prefab from here.
            bundle = (UnityEngine.AssetBundle)Loader.AssetManager.GetBundle("Scenes/scene_lobby_asset");

            //---------------UITop--------------
            longPressTask = Loader.ObjectUtility.FindObject("longPressTask");
            // The box tooltip starts hidden and is only shown while a box is held down.
            longPressTask.SetActive(false);

            taskScoreBar = Loader.ObjectUtility.FindComponent<Image>("taskScoreBar");
            taskscoreText = Loader.ObjectUtility.FindComponent<Text>("taskscoreText");
            taskItem = Loader.ObjectUtility.FindObject("taskItem");

            // Loop starts at 1 so indexes match box ids and the "taskFlag1".."box4" object names.
            for (var i = 1; i <= 4; i++)
            {
                taskFlag[i] = Loader.ObjectUtility.FindComponent<Image>("taskFlag" + i);
                taskbox[i] = Loader.ObjectUtility.FindComponent<Button>("taskbox" + i);
                boxs[i] = Loader.ObjectUtility.FindObject("box" + i);

                // Copies the loop counter for the closures: a for-loop variable is shared across
                // iterations, so capturing i directly would make every box report 5 once the loop
                // ends.
                int boxId = i;

                PressDownEffect longPressEffect = taskbox[i].gameObject.GetComponent<PressDownEffect>() as PressDownEffect;
                longPressEffect.delayTime = 0.2f;
                // Clears all three events before adding handlers, so a press fires only the
                // handlers added here; onLongPress is left empty.
                longPressEffect.onPress.RemoveAllListeners();
                longPressEffect.onUp.RemoveAllListeners();
                longPressEffect.onLongPress.RemoveAllListeners();

                // Two onPress handlers run on the same press: one tries to claim the box, the
                // other shows its tooltip; onUp hides the tooltip again.
                longPressEffect.onPress.AddListener(
                delegate()
                {
                    Scene.playBtnSound(SSJJ.Sound.BtnSounds.MainClick);
                    getRewardbox(boxId);
                }
                );

                longPressEffect.onPress.AddListener(
                delegate()
                {
                    showTaskBoxReword(boxId);
                }
                );


                longPressEffect.onUp.AddListener(delegate()
               {
                   longPressTask.SetActive(false);
               });
            }

            boxPosition = boxs[1].gameObject.transform.GetChild(0).transform.localPosition;
            TaskCompText = Loader.ObjectUtility.FindComponent<Image>("TaskCompText");
            TaskCompText.gameObject.SetActive(false);

            TaskRect = Loader.ObjectUtility.FindObject("TaskRect");
            TaskGrid = Loader.ObjectUtility.FindObject("TaskGrid");

            // First child of the score bar is the glow marker that setFlashPos1 slides along with
            // the fill.
            progressFlash1 = taskScoreBar.transform.GetChild(0).GetComponent<RectTransform>();

            // Starting empty makes the first refreshTask animate the bar up from zero.
            taskScoreBar.fillAmount = 0;

            Transform topTexts = transform.GetChild(0).Find("taskPanel/topTexts");

            for (var i = 0; i < 3; i++)
            {
                // Writes the threshold labels into children 4 to 6 as 20, 40 and 60 (i=0 gives
                // child 4 and 20); child 7 gets 100 below.
                topTexts.GetChild(i + 4).GetComponent<Text>().text = Loader.LanguageManager.GetString(679) + ((i + 1) * 20);
            }
            topTexts.GetChild(7).GetComponent<Text>().text = Loader.LanguageManager.GetString(679) + 100;
            // OnDestroy removes this with a fresh delegate on the same method, which works because
            // delegate equality compares target and method.
            EventManager.Instance.Event += new EventDelegate(eventHandler);

        }
        // Use this for initialization
        public void Start()
        {

            LobbyManager.Instance.Scene.LobbyTop.SetActive(false);
            refreshTask();
        }

        private void moveProgressTest()
        {
            moveProgress1(testF);
        }

        /// <summary>
        /// 任务宝箱奖励
        /// </summary>
        /// <param name="boxId"></param>
        public void showTaskBoxReword(int boxId)
        {
            // Places the tooltip by box id at y 191; an id outside 1 to 4 leaves x at 0.
            longPressTask.SetActive(true);
            int posx = 0;
            switch (boxId)
            {
                case 1:
                    posx = -50;
                    break;
                case 2:
                    posx = 141;
                    break;
                case 3:
                    posx = -157;
                    break;
                case 4:
                    posx = 189;
                    break;
            }
            longPressTask.transform.localPosition = new Vector3(posx, 191, 0);
            // Needs tmpTaskBox, which only refreshTask fills; a press before that throws on the
            // null table.
            Hashtable boxRewardInfo = tmpTaskBox[boxId] as Hashtable;

            longPressTask.transform.Find("name").GetComponent<Text>().text = (boxRewardInfo["score"] as string) + getStr(1567);

            longPressTask.transform.Find("daysl").GetComponent<Text>().text = getStr(679) + getStr(1568) + boxRewardInfo["score"] + getStr(1564);

            // Boxes 1 and 3 show a fixed amount (10 and 35) in the rewardgold line; boxes 2 and 4
            // show an item line with the box's ItemTime instead, differing only in the item name
            // string.
            if (boxId == 1)
            {
                longPressTask.transform.Find("weaponandtime").gameObject.SetActive(false);
                longPressTask.transform.Find("rewardgold").gameObject.SetActive(true);
                longPressTask.transform.Find("rewardgold").GetComponent<Text>().text = 10 + getStr(646);

                longPressTask.transform.Find("gpText").gameObject.SetActive(false);

            }
            else if (boxId == 3)
            {
                longPressTask.transform.Find("weaponandtime").gameObject.SetActive(false);
                longPressTask.transform.Find("rewardgold").gameObject.SetActive(true);
                longPressTask.transform.Find("rewardgold").GetComponent<Text>().text = 35 + getStr(646);

                longPressTask.transform.Find("gpText").gameObject.SetActive(false);
            }
            else
            {
                longPressTask.transform.Find("weaponandtime").gameObject.SetActive(true);
                longPressTask.transform.Find("rewardgold").gameObject.SetActive(false);
                longPressTask.transform.Find("gpText").gameObject.SetActive(true);

                if (boxId == 4)
                {
                    longPressTask.transform.Find("weaponandtime").GetComponent<Text>().text = getStr(1565) + getStr(208) + "(" + boxRewardInfo["ItemTime"] + ")" + getStr(547);
                }
                else
                {
                    longPressTask.transform.Find("weaponandtime").GetComponent<Text>().text = getStr(1565) + getStr(336) + "(" + boxRewardInfo["ItemTime"] + ")" + getStr(547);
                }
            }
        }


        private void showTaskCompleteUI()
        {
            // Builds the task-reward popup from the lobby bundle; GpText and ExpText must already
            // be set by getTaskRewardTxt, and its close button leads to closeLv.
            TaskCompleteUI = Instantiate(bundle.LoadAsset("TaskCompleteUI")) as GameObject;
            Button closeTaskCompBtn = TaskCompleteUI.transform.Find("MainBG/WeaponObj/closeTaskCompBtn").GetComponent<Button>();
            closeTaskCompBtn.onClick.AddListener(closeLv);
            Text GpText1 = TaskCompleteUI.transform.Find("MainBG/WeaponObj/GpText").GetComponent<Text>();
            Text ExpText1 = TaskCompleteUI.transform.Find("MainBG/WeaponObj/ExpText").GetComponent<Text>();

            GpText1.text = GpText;

            ExpText1.text = ExpText;
            needCheckUI = true;
        }

        private void playLoopMovie()
        {

        }

        private void closeLv()
        {
            // Invoke looks playAnimation up by name string, so renaming that method silently stops
            // the row animation after the popup closes.
            UnityEngine.Object.Destroy(TaskCompleteUI);
            Animator an = TaskGrid.transform.Find("taskItem" + lastFinishedId).transform.GetComponent<Animator>();
            Invoke("playAnimation", 0.5f);
        }

        private void playAnimation()
        {
            // Plays the "play" trigger on the claimed row; when finishFlag is set the call is
            // swallowed once and the flag flips back to false.
            if (!finishFlag)
            {
                Animator an = TaskGrid.transform.Find("taskItem" + lastFinishedId).transform.GetComponent<Animator>();
                an.SetTrigger("play");
            }
            else
            {
                finishFlag = !finishFlag;
            }
        }
        //领取任务
        private void getTaskRewardTxt(int taskId)
        {
            // taskId comes from the server's reply; the template's GP and exp are kept for the
            // popup texts, and as string yields null if the value is not a string.
            Hashtable tp_task = tmpTask[taskId] as Hashtable;
            string tmpTxt = getStr(1570) + "：\n" + getStr(1571) + "+" + tp_task["score"] + "，" + getStr(358) + "+" + tp_task["exp"] + ",GP+" + tp_task["GP"] + "\n" + getStr(1569);
            GpText = tp_task["GP"] as string;
            ExpText = tp_task["exp"] as string;
            showTaskCompleteUI();
        }
        //领取宝箱
        private void getBoxRewardTxt(string BoxTxt)
        {
            // The reward string is dash-separated as type-id-count-seconds; only types 3 (shop
            // stuff) and 1 (weapon) produce a notice, any other type shows nothing.
            string[] rewardArray = BoxTxt.Split('-');
            string tmpTxt;
            if (Convert.ToInt32(rewardArray[0]) == 3)
            {
                rewardType = 3;
                rewardId = Convert.ToInt32(rewardArray[1]);
                // Dictionary indexing throws if the id is absent from the shop stuff table.
                TplShopStuffItem tmpItem2 = tmpItem[Convert.ToInt32(rewardArray[1])];
                tmpTxt = getStr(1572) + "：\n" + getStr(1573) + "：" + tmpItem2.name;
                itemNameText = tmpItem2.name;
                // Duration is seconds divided by 3600 with integer division, so 86400 shows 24 and
                // 5400 shows 1.
                if (Convert.ToInt32(rewardArray[3]) > 0)
                {
                    tmpTxt = tmpTxt + "(" + Convert.ToInt32(rewardArray[3]) / 3600 + getStr(547) + ")";
                    itemNameText = itemNameText + "(" + Convert.ToInt32(rewardArray[3]) / 3600 + getStr(547) + ")";
                }

                tmpTxt = tmpTxt + " X " + Convert.ToInt32(rewardArray[2]) + "  gp*1500";
                // A permanent item (no duration) other than id 120 gets an extra coloured line
                // appended.
                if (Convert.ToInt32(rewardArray[3]) <= 0 && tmpItem2.id != 120)
                {
                    tmpTxt = tmpTxt + "\n" + getStr(1791) + "<color=#00FF00FF>" + getStr(399) + "-" + getStr(336) + "</color>" + getStr(275);
                }

                // Item 120 discards everything built above and shows only its count, e.g.
                // "3-120-50-0" prints 50 followed by string 646.
                if (tmpItem2.id == 120)
                {
                    tmpTxt = getStr(1572) + "：\n" + getStr(2924) + "：" + rewardArray[2] + getStr(646);
                }

                showPopNotice(tmpTxt);
            }
            else if (Convert.ToInt32(rewardArray[0]) == 1)
            {
                rewardType = 1;
                rewardId = Convert.ToInt32(rewardArray[1]);
                TplShopWeaponItem tmpItem1 = tmpWeapon[Convert.ToInt32(rewardArray[1])];
                // Weapons always print a duration, so "1-7-1-0" shows 0 for the time part.
                tmpTxt = getStr(1572) + "：\n" + getStr(1574) + "：" + tmpItem1.name + "(" + Convert.ToInt32(rewardArray[3]) / 3600 + getStr(547) + ")" + "  gp*1500";
                itemNameText = tmpItem1.name + "(" + Convert.ToInt32(rewardArray[3]) / 3600 + getStr(547) + ")";

                showPopNotice(tmpTxt);
            }
        }

        private void showPopNotice(string poptext)
        {
            CommonManager.Instance.openNotify(poptext);
        }

        /// <summary>
        /// 获取宝箱奖励
        /// </summary>
        /// <param name="boxId"></param>
        public void getRewardbox(int boxId)
        {
            // Claims only when the score reaches the box's threshold and that box's claimed flag
            // is false; e.g. with a threshold of 40, a score of 45 sends the request while 35 just
            // logs.
            ClientDailyTaskBean taskBean = LobbyManager.Instance.CDTaskBean;

            Hashtable boxRewardInfo = tmpTaskBox[boxId] as Hashtable;
            int boxNeedScore = Convert.ToInt32(boxRewardInfo["score"]);

            if (taskBean.score >= boxNeedScore)
            {
                switch (boxId)
                {
                    case 1:
                        if (taskBean.firstTreasureGetFlag) return;
                        break;
                    case 2:
                        if (taskBean.secondTreasureGetFlag) return;
                        break;
                    case 3:
                        if (taskBean.thirdTreasureGetFlag) return;
                        break;
                    case 4:
                        if (taskBean.fourthTreasureGetFlag) return;
                        break;
                }
                Debug.Log("getRewardbox !!%%%^^&**" + boxId);
                ArrayList parames = new ArrayList();
                parames.Add(boxId);
                // The server answers with onGetDailyTreasureGift, which eventHandler turns into a
                // notice; the loading overlay is opened for 1 second meanwhile.
                LobbyManager.Instance.callRemote("getDailyTreasureGiftById", parames);
                CommonManager.Instance.openLoading(1f);
            }
            else Debug.Log("getRewardbox false");
        }
        /// <summary>
        /// 领取任务奖励
        /// </summary>
        /// <param name="clickId"></param>
        public void getReward(int clickId)
        {
            Debug.Log("getReward !!%%%^^&**" + clickId);
            // Remember which row was claimed so closeLv and playAnimation can find it. Rows are
            // named "taskItem" plus the template id, so that id is stored rather than clickId.
            lastFinishedId = (LobbyManager.Instance.CDTaskBean.dailyTaskArr[clickId - 1] as DailyTaskData).taskId;
            // clickId is treated as 1-based, so row 1 reads dailyTaskArr[0]; the reply arrives as
            // onGetDailyTaskGift.
            DailyTaskData currentTask = LobbyManager.Instance.CDTaskBean.dailyTaskArr[clickId - 1] as DailyTaskData;
            if (currentTask.taskId > 0)
            {
                ArrayList parames = new ArrayList();
                parames.Add(currentTask.taskId);
                LobbyManager.Instance.callRemote("getDailyTaskGiftById", parames);
            }
        }
        public void gotoTask(int clickId)
        {
            Debug.Log("gotoTask !!%%%^^&**" + clickId);

            // Stores the template's type in TaskGotoModelType and asks for the channel list; the
            // onCallChannelList branch of eventHandler then picks the destination from that type.
            DailyTaskData currentTask = LobbyManager.Instance.CDTaskBean.dailyTaskArr[clickId - 1] as DailyTaskData;
            if (currentTask.taskId > 0)
            {
                Hashtable task = tmpTask[currentTask.taskId] as Hashtable;
                LobbyManager.Instance.TaskGotoModelType = Convert.ToInt32(task["type"]);
                LobbyManager.Instance.ChannelType = 1;
                LobbyManager.Instance.callRemote("getRoomChannel", null);
                CommonManager.Instance.openLoading(2f);
            }
        }

        /// <summary>
        /// The reply onGetDailyTaskInfo makes eventHandler call refreshTask.
        /// </summary>
        public void getTaskData()
        {
            LobbyManager.Instance.callRemote("getDailyTaskInfo", null);
        }

        /// <summary>
        /// Swaps the task list for the all-complete banner.
        /// </summary>
        public void TaskalreadyComp()
        {
            Debug.Log("taskAlready");

            TaskCompText.gameObject.SetActive(true);
            TaskRect.SetActive(false);
        }

        private void testBtnOn()
        {
            // Raises the score locally by 5 and redraws, with no server call, so the change is
            // lost on the next refresh from server data.
            LobbyManager.Instance.CDTaskBean.score = LobbyManager.Instance.CDTaskBean.score + 5;
            refreshTask();
        }

        public void refreshTask()
        {
            // Templates are loaded lazily; if the task table is not yet in tpDataList, refreshTask
            // reschedules itself every 0.1 seconds until it is.
            if (tmpTask == null)
            {
                tmpTask = LobbyManager.Instance.tpDataList["taskperday"] as Hashtable;
                tmpTaskBox = LobbyManager.Instance.tpDataList["taskperday_award"] as Hashtable;
                tmpItem = TplManager.Instance.getShopStuffItem();
                tmpWeapon = TplManager.Instance.getShopWeapon();

                if (tmpTask == null)
                {
                    Invoke("refreshTask", 0.1f);
                    return;
                }
            }

            ClientDailyTaskBean taskBean = LobbyManager.Instance.CDTaskBean;

            // Dividing by 100f keeps the fraction: a score of 45 targets a fill of 0.45.
            moveProgress1(taskBean.score / 100f);
            taskscoreText.text = "<color=#06f611>" + taskBean.score.ToString() + "</color> / 100";
            // Claimed flags for boxes 1 to 4 at indexes 0 to 3, hence the j - 1 lookups below.
            bool[] tmpFlagArr = {taskBean.firstTreasureGetFlag, taskBean.secondTreasureGetFlag, taskBean.thirdTreasureGetFlag, taskBean.fourthTreasureGetFlag };

            bool[] tmpGetedArr = { false, false, false, false };

            bool hasBoxGeted = false;

            // First pass marks which boxes the score has reached, enabling their button and hiding
            // their flag; the second pass turns the flag back on for reached boxes that are still
            // unclaimed.
            for (var j = 1; j < 5; j++)
            {
                Hashtable taskBox = tmpTaskBox[j] as Hashtable;
                int tmpScore = Convert.ToInt32(taskBox["score"]);

                if (taskBean.score >= tmpScore)
                {
                    taskbox[j].enabled = true;
                    tmpGetedArr[j - 1] = true;
                    taskFlag[j].gameObject.SetActive(false);
                }
                else
                {
                    tmpGetedArr[j - 1] = false;
                }
            }

            // Each box ends in one of three states: claimed (open sprite, raised, button disabled,
            // effects off), reachable but unclaimed (open sprite, raised, effects and animation
            // on, flag shown), or locked (closed sprite, effects off).
            for (var j = 1; j <= 4; j++)
            {
                if (tmpFlagArr[j - 1])
                {
                    taskbox[j].transform.GetComponent<Image>().sprite = Loader.AssetManager.GetSprite(taskBundleName, "taskBox3" + j);
                    taskbox[j].transform.localPosition = new Vector3(taskbox[j].transform.localPosition.x, boxPosition.y + 20, taskbox[j].transform.localPosition.z);
                    taskbox[j].enabled = false;
                    boxs[j].transform.GetChild(1).gameObject.SetActive(false);
                    boxs[j].transform.GetChild(2).gameObject.SetActive(false);
                    boxs[j].transform.GetChild(3).gameObject.SetActive(false);
                }
                else
                {
                    if (tmpGetedArr[j - 1])
                    {
                        taskbox[j].transform.GetComponent<Image>().sprite = Loader.AssetManager.GetSprite(taskBundleName, "taskBox3" + j);
                        taskbox[j].transform.localPosition = new Vector3(taskbox[j].transform.localPosition.x, boxPosition.y + 20, taskbox[j].transform.localPosition.z);
                        boxs[j].transform.GetChild(1).gameObject.SetActive(true);
                        boxs[j].transform.GetChild(2).gameObject.SetActive(true);
                        boxs[j].transform.GetChild(3).gameObject.SetActive(true);

                        boxs[j].GetComponent<Animator>().SetBool("palyBoxAnim", true);
                        taskFlag[j].gameObject.SetActive(true);
                    }
                    else
                    {
                        taskbox[j].transform.GetComponent<Image>().sprite = Loader.AssetManager.GetSprite(taskBundleName, "taskBox1" + j);
                        boxs[j].transform.GetChild(1).gameObject.SetActive(false);
                        boxs[j].transform.GetChild(2).gameObject.SetActive(false);
                        boxs[j].transform.GetChild(3).gameObject.SetActive(false);
                    }
                }
                // Resizes the image to the newly assigned sprite, since open and closed sprites
                // differ.
                taskbox[j].transform.GetComponent<Image>().SetNativeSize();
            }
            //---------refreshDailyTask  

            int index = 1;
            int finishedNums = 0;

            // Rows are rebuilt from scratch; grid height is 87.7 per template entry, so 6
            // templates give 526.2 whatever number of rows is shown.
            clearTaskItem();
            float GridHeight = (float)87.7 * tmpTask.Count;
            TaskGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(988f, GridHeight);

            // The template row is switched on only while cloning so clones start active, then
            // switched off again after the loop.
            taskItem.SetActive(true);

            foreach (DailyTaskData data in LobbyManager.Instance.CDTaskBean.dailyTaskArr)
            {
                if (data.taskId > 0)
                {
                    // Copies index for the button closures, since index keeps changing after this
                    // row is built.
                    int tmpId = index;
                    Hashtable tp_task = tmpTask[data.taskId] as Hashtable;
                    string descString = Loader.LanguageManager.GetString(Int32.Parse(tp_task["desc"] as string));
                    string nameString = Loader.LanguageManager.GetString(Int32.Parse(tp_task["name"] as string));
                    int ConditionValue = Convert.ToInt32(tp_task["ConditionValue"]);

                    // A task is finished when completeNums reaches ConditionValue and claimed when
                    // isGetedReward is positive.
                    bool isFinished = data.completeNums >= ConditionValue;
                    bool isGeted = data.isGetedReward > 0;

                    GameObject gotoTaskItem = Instantiate(taskItem);
                    // This name is what playAnimation searches for under TaskGrid.
                    gotoTaskItem.name = "taskItem" + data.taskId;
                    gotoTaskItem.transform.SetParent(TaskGrid.transform);
                    gotoTaskItem.transform.localScale = Vector3.one;
                    gotoTaskItem.transform.localPosition = Vector3.zero;

                    taskItemList.Add(gotoTaskItem);

                    string taskdes1Str = Loader.LanguageManager.GetString(2730) + (isFinished ? "(" + getStr(244) + ")" : ":" + data.completeNums + "/" + ConditionValue);

                    gotoTaskItem.transform.Find("taskImg").GetComponent<Image>().sprite = Loader.AssetManager.GetSprite(taskBundleName, "task" + data.taskId);
                    gotoTaskItem.transform.Find("TaskDes").GetComponent<Text>().text = nameString + ": " + descString;

                    gotoTaskItem.transform.Find("TaskDes1").GetComponent<Text>().text = (!isFinished ? "<color=#599dccff>" : "<color=#2afc00ff>") + taskdes1Str + "</color>";

                    gotoTaskItem.transform.Find("taskRward1/Text").GetComponent<Text>().text = "x" + tp_task["GP"];
                    gotoTaskItem.transform.Find("taskRward2/Text").GetComponent<Text>().text = "x" + tp_task["exp"];
                    gotoTaskItem.transform.Find("taskRward3/Text").GetComponent<Text>().text = "x" + tp_task["score"];

                    // Goto shows only for unfinished, unclaimed tasks; getReward shows once
                    // finished and stays clickable only until claimed.
                    gotoTaskItem.transform.Find("gotoTask").GetComponent<Button>().gameObject.SetActive(!isFinished && !isGeted);

                    gotoTaskItem.transform.Find("getReward").GetComponent<Button>().gameObject.SetActive(isFinished);

                    gotoTaskItem.transform.Find("finishedBtn").GetComponent<Button>().gameObject.SetActive(false);

                    gotoTaskItem.transform.Find("getReward").GetComponent<Button>().interactable = !isGeted;


                    gotoTaskItem.transform.Find("gotoTask").GetComponent<Button>().onClick.AddListener(
                    delegate()
                    {
                        Scene.playBtnSound(SSJJ.Sound.BtnSounds.MainClick);
                        gotoTask(tmpId);
                    });
                    gotoTaskItem.transform.Find("getReward").GetComponent<Button>().onClick.AddListener(
                    delegate()
                    {
                        Scene.playBtnSound(SSJJ.Sound.BtnSounds.MainClick);
                        getReward(tmpId);
                    });
                    // A claimed row swaps getReward for finishedBtn and sets finishFlag, which
                    // makes the next playAnimation call skip.
                    if (isGeted)
                    {
                        gotoTaskItem.transform.Find("getReward").gameObject.SetActive(false);
                        finishFlag = true;
                        gotoTaskItem.transform.Find("finishedBtn").GetComponent<Button>().gameObject.SetActive(true);
                    }
                    else
                    {
                        gotoTaskItem.transform.Find("getReward/Text").GetComponent<Text>().text = Loader.LanguageManager.GetString(366);
                    }

                    if (isGeted) finishedNums++;
                    // Child 0 is shown on even rows only (index 2, 4, ...), alternating the row
                    // background.
                    gotoTaskItem.transform.GetChild(0).gameObject.SetActive(index % 2 == 0);
                    index++;
                }
            }

            taskItem.SetActive(false);
            // Offsets the grid by half its height minus the viewport height; with 526.2 and a
            // 400-high TaskRect y is 136.9.
            TaskGrid.transform.localPosition = new Vector3(0, -(GridHeight / 2 - TaskRect.GetComponent<RectTransform>().sizeDelta.y), 0);

            // The complete banner appears once the claimed rows reach the template count.
            if (finishedNums >= tmpTask.Count)
            {
                TaskCompText.gameObject.SetActive(true);
            }
            else
                TaskCompText.gameObject.SetActive(false);
        }

        private float progressDes1;

        /// <summary>
        /// Each call starts a new coroutine without stopping earlier ones; all of them chase the
        /// shared progressDes1, so the latest target wins.
        /// </summary>
        private void moveProgress1(float fillAmount)
        {
            progressDes1 = fillAmount;
            StartCoroutine(setProgress1());

            Debug.Log("moveProgress" + progressDes1);
        }

        IEnumerator setProgress1()
        {
            float tmpAmount;
            while (true)
            {

                // Closes a deltaTime*2 share of the remaining gap each frame plus a small 0.0002
                // step, and stops once within 0.001 of the target.
                tmpAmount = Mathf.Lerp(taskScoreBar.fillAmount, progressDes1, Time.deltaTime * 2) + 0.0002f;
                taskScoreBar.fillAmount = tmpAmount;
                setFlashPos1(tmpAmount);
                if (Mathf.Abs(tmpAmount - progressDes1) < 0.001)
                {
                    break;
                }
                yield return null;
            }
        }

        private void setFlashPos1(float fillAmount)
        {
            // Maps the fill fraction onto a 910-unit track: a fill of 0.45 puts the glow at x
            // 409.5.
            float flashWidth = (float)910 * fillAmount;

            progressFlash1.anchoredPosition3D = new Vector3(flashWidth, 0, 0);
        }
        ///----------------UI逻辑
        public void clearTaskItem()
        {
            // Destroy only takes effect at the end of the frame, so old rows still exist until
            // then; the list is cleared at once.
            if (taskItemList.Count > 0)
            {
                for (int i = 0; i < taskItemList.Count; i++)
                    UnityEngine.Object.Destroy(taskItemList[i] as GameObject);
                taskItemList.Clear();
            }
        }


        /// <summary>
        /// Dispatches on the event name; only the four named events below are acted on, anything
        /// else is ignored.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "onGetDailyTaskInfo")
            {

                refreshTask();
            }

            if (name == "onCallChannelList")
            {
                // A pending isSwitchUI consumes this channel reply: the flag is reset and no
                // navigation happens.
                if (LobbyManager.Instance.Scene.isSwitchUI)
                {
                    LobbyManager.Instance.Scene.isSwitchUI = false;
                    return;
                }
                // PvE modes go to the PvE room with ChannelType 2, mode 1 asks the server to enter
                // a race, and every other mode opens room selection.
                if (GameModeProxy.Instance.isPve(LobbyManager.Instance.TaskGotoModelType))
                {
                    LobbyManager.Instance.ChannelType = 2;
                    LobbyManager.Instance.clearRoomInfo();
                    CommonManager.Instance.openLoading(0.5f);
                    LobbyManager.Instance.Scene.GotoUISync(LobbyState.pveRoom, Delaytime);
                    LobbyManager.Instance.TaskGotoModelType = 0;
                }
                else if (LobbyManager.Instance.TaskGotoModelType == 1)
                {
                    CommonManager.Instance.openLoading(0.5f);
                    LobbyManager.Instance.callRemote("enterRace", null);
                    LobbyManager.Instance.TaskGotoModelType = 0;
                }
                else
                {

                    LobbyManager.Instance.clearRoomInfo();
                    CommonManager.Instance.openLoading(0.5f);
                    LobbyManager.Instance.Scene.GotoUISync(LobbyState.RoomSelecting, Delaytime);
                }
            }

            if (name == "onEnterChannel")
            {

            }

            if (name == "onGetDailyTaskGift")
            {
                // Reply parameters are success code then task id; 1 means success, any other code
                // is shown appended to the failure notice.
                ArrayList parames = (args as common.net.APC).parameters;
                int success = Convert.ToInt16(parames[0]);
                int currentTaskId = Convert.ToInt16(parames[1]);
                if (success == 1)
                {
                    getTaskRewardTxt(currentTaskId);
                }
                else
                {
                    showPopNotice("领取任务奖励失败" + success);
                }
            }
            else if (name == "onGetDailyTreasureGift")
            {
                // Reply parameters are success code, reward string, then box id; only the reward
                // string is used, parsed by getBoxRewardTxt.
                ArrayList parames = (args as common.net.APC).parameters;
                int success = Convert.ToInt16(parames[0]);
                string BoxTxt = parames[1] as string;
                int BoxId = Convert.ToInt16(parames[2]);
                if (success == 1)
                {
                    getBoxRewardTxt(BoxTxt);
                }
                else
                {
                    showPopNotice("领取宝箱奖励失败" + success);
                }
            }
            else if (name == "palyAnimation")
            {
                playAnimation();
            }
        }

        private void onExitButtonClick()
        {
            // Zero delay, unlike the Delaytime used for room navigation.
            this.Scene.GotoUISync(LobbyState.Idle, 0);
        }
        /// <summary>
        /// Optional callback the owner can set; it runs last in OnDestroy.
        /// </summary>
        public UnityAction ondestory;
        public void OnDestroy()
        {
            // Unsubscribing here stops server events from reaching a destroyed panel; the task
            // sprite bundle is unloaded together with its loaded assets.
            clearTaskItem();
            EventManager.Instance.Event -= new EventDelegate(eventHandler);
            Loader.AssetManager.UnloadBundle(taskBundleName, true);
            if (ondestory != null)
                ondestory();
        }

        /// <summary>
        /// Shorthand for localized text by numeric id.
        /// </summary>
        private string getStr(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }
    }
}
