/*
 * Shows a four-day friend-match activity panel with a reward pair, a match count and a level
 * requirement per day, plus two progress bars and a countdown. Awake finds every UI node under the
 * first child and subscribes to EventManager, and Start, which Unity runs after Awake, looks up
 * the activity data by ActID and draws everything. drawMissionInfo is the shared redraw: it reads
 * match counts from activityProxy.getFriendMissionMap and claimed ids from
 * activityProxy.activityIds, then rewires each day's button either to claim through the
 * "getActReward" remote call or to gotoTask. Update refreshes the countdown about once a second,
 * and the "FriendMissionInfoOK" and "onGetActReward" events trigger redraws until OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;


namespace SSJJ.Lobby
{
    public class ActivityType16 : MonoBehaviour
    {
        /// <summary>
        /// Must equal the id of an entry in TplManager's activity list; if none matches, actInfo
        /// stays null and Start throws when it reads actInfo.activity.
        /// </summary>
        public int ActID = 0;
        public DateTime OpenDay;
        private DateTime tomorrow;
        public ActivityUI activityUI;
        private GameObject ProgressObj1;
        private GameObject ProgressObj2;
        /// <summary>
        /// Index i in these arrays belongs to the node named "Day(i+1)" and to acts[i].
        /// </summary>
        private Transform[] Days;
        private Button[] GetBtns;
        private Text[] CompleteNumText;

        private Text restTime;

        /// <summary>
        /// Accumulates frame time so Update can refresh the countdown about once a second instead
        /// of every frame.
        /// </summary>
        private float deltaT = 0;

        private TplActivityList actInfo;
        /// <summary>
        /// acts[i] is the activity for day i+1; acts[3] also feeds the second progress bar.
        /// </summary>
        private TplActivity[] acts ;
        /// <summary>
        /// Keyed by the first entry of each activity's missionId.
        /// </summary>
        private Dictionary<int, TplActivityGatherFriends> TplMissionInfos;


        private string getStr(int id) { return LanguageManager.GetString(id); }

        // Use this for initialization
        public void Awake()
        {
            // All lookups start from the first child, so the prefab must keep the board at child
            // index 0.
            Transform showBoard = transform.GetChild(0);
            ProgressObj1 = showBoard.Find("progress1").gameObject;
            ProgressObj2 = showBoard.Find("progress2").gameObject;


            Days = new Transform[4];
            GetBtns = new Button[4];
            CompleteNumText = new Text[4];

            for (int i = 0; i < 4; i++)
            {
                // Each "DayN" node needs "act1Text" and "btn1" children, or GetComponent is called
                // on null and Awake throws.
                Days[i] = showBoard.Find("Day" + (i + 1).ToString());
                CompleteNumText[i] = Days[i].Find("act1Text").GetComponent<Text>();
                GetBtns[i] = Days[i].Find("btn1").GetComponent<Button>();
            }

            restTime = showBoard.Find("TimeLast/TimeLastText").GetComponent<Text>();

            Text topBgText = showBoard.Find("topBG").GetChild(1).GetComponent<Text>();
            topBgText.text = getStr(2219);

            Text regularText = showBoard.Find("regularText").GetComponent<Text>();
            regularText.text = getStr(2194);

            // Paired with the removal in OnDestroy so a destroyed panel stops receiving events.
            EventManager.Instance.Event += eventHandler;
        }

        /// <summary>
        /// Clamps fillamount to the range 0.03 to 1 and sets the bar width to 620 times that, at a
        /// height of 10; for example, 0.5 gives 310 and 0 gives 18.6. A missing "progressBar" child
        /// makes it return without drawing.
        /// </summary>
        private void setProgress(GameObject go, float fillamount)
        {
            RectTransform progress = go.transform.Find("progressBar") as RectTransform;
            if (progress == null) return;
            if (fillamount < 0.03f) fillamount = 0.03f;
            if (fillamount >= 1) fillamount = 1f;
            progress.sizeDelta = new Vector2(fillamount * 620, 10);
        }
        // Use this for initialization
        public void Start()
        {
            DateTime day = OpenDay.AddDays(1);
            tomorrow = new DateTime(day.Year, day.Month , day.Day);
            // Linear search; the first entry whose id equals ActID wins.
            List<TplActivityList> list = TplManager.Instance.getActivityList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == ActID)
                {
                    actInfo = list[i];
                    break;
                }
            }
            acts = new TplActivity[4];
            TplMissionInfos = TplManager.Instance.getActivityGatherFriendMap();
            // actInfo.activity must hold at least four ids, and each must be a key in
            // getActivityInfo, or this throws.
            for (int i = 0; i < 4; i++)
                acts[i] = TplManager.Instance.getActivityInfo()[actInfo.activity[i]];

            showRestTime();
            drawMissionInfo();
            // Multiplying by 1f forces float division, so level 10 gives 0.25 (155 wide) and any
            // level of 40 or more fills the bar.
            setProgress(ProgressObj1, 1f*LobbyManager.Instance.userInfo.lv/40);
            drawRewards();
        }

        /// <summary>
        /// Day children 1 and 2 are the two reward slots; within a slot, child 1 is the icon, child
        /// 2 the name and child 3 the duration text.
        /// </summary>
        private void drawRewards()
        {
            Transform[] rewards = new Transform[2];
            for (int i = 0; i < 4; i++)
            {
                rewards[0] = Days[i].GetChild(1);
                rewards[1] = Days[i].GetChild(2);
                TplActivity act = acts[i];
                ShopPackInfo shoppackInfo = TplManager.Instance.getShopPacks()[act.packId[0]];
                for (int j = 0; j < shoppackInfo.type.Length; j++)
                {
                    // Only two slots exist, so items after the second in a pack are not shown.
                    if (j == 2)
                    {
                        break;
                    }
                    Sprite sprite = SpriteProvider.getSprite(shoppackInfo.type[j], shoppackInfo.tid[j], 0);
                    if (sprite != null)
                        rewards[j].GetChild(1).GetComponent<Image>().sprite = sprite;

                    // Item types other than 1, 2 and 3 leave the name empty.
                    string name = "";
                    if (shoppackInfo.type[j] == 1)
                        name = TplManager.Instance.getShopWeapon()[shoppackInfo.tid[j]].name;
                    else if (shoppackInfo.type[j] == 2)
                        name = TplManager.Instance.getShopAvatar()[shoppackInfo.tid[j]].name;
                    else if (shoppackInfo.type[j] == 3)
                        name = TplManager.Instance.getShopStuffItem()[shoppackInfo.tid[j]].name;
                    rewards[j].GetChild(2).GetComponent<Text>().text = name;


                    StringBuilder sb2 = new StringBuilder();
                    // time is in hours: 0 shows string 453, or nothing for type 3; 48 shows "2"
                    // plus string 437; 36 also shows "1" because of integer division; 5 shows "5"
                    // plus string 547.
                    if (shoppackInfo.time[j] == 0)
                    {
                        if (shoppackInfo.type[j] != 3)
                            sb2.Append(LanguageManager.GetString(453));
                    }
                    else if (shoppackInfo.time[j] >= 24)
                    {
                        sb2.Append(shoppackInfo.time[j] / 24);
                        sb2.Append(LanguageManager.GetString(437));
                    }
                    else
                    {
                        sb2.Append(shoppackInfo.time[j]);
                        sb2.Append(LanguageManager.GetString(547));
                    }
                    rewards[j].GetChild(3).GetComponent<Text>().text = sb2.ToString();
                }
                // Hides the second slot only when the pack has exactly one item.
                rewards[1].gameObject.SetActive(shoppackInfo.type.Length != 1);
            }
        }

        /// <summary>
        /// Called from Start, from both redraw events and after a successful claim, so it must be
        /// safe to run repeatedly.
        /// </summary>
        private void drawMissionInfo()
        {
            Debug.Log("drawMissionInfo 16");
            Dictionary<int, int> missionMap = LobbyManager.Instance.activityProxy.getFriendMissionMap;

            // A missing count is drawn as 0, which setProgress raises to its 0.03 minimum.
            if (missionMap.ContainsKey(actInfo.activity[3]))
                            setProgress(ProgressObj2,1f*missionMap[actInfo.activity[3]] / TplMissionInfos[acts[3].missionId[0]].reqMatches);
                        else
                            setProgress(ProgressObj2, 0);

            // RCompleted colors a value still below its requirement and RComplete one that meets
            // it.
            string RCompleted = "ebaa06"; string RComplete = "02d723";
            for (int i = 0; i < 4; i++)
            {
                TplActivity act = acts[i];
                TplActivityGatherFriends GatherFriendMission = TplMissionInfos[act.missionId[0]];
                Dictionary<int,int> completedActs = LobbyManager.Instance.activityProxy.activityIds;
                Text Text = Days[i].GetChild(4).GetComponent<Text>();
                StringBuilder sb = new StringBuilder();
                // Produces two rich-text segments, one for matches and one for level; 3 of 5
                // matches gives "(<color=#ebaa06>3/5</color>)". Counts above the requirement are
                // shown raw, such as 7/5.
                sb.Append(string.Format(getStr(2217), GatherFriendMission.reqMatches));
                sb.Append("(<color=#");
                if (missionMap.ContainsKey(act.id))
                {
                    if (missionMap[act.id] < GatherFriendMission.reqMatches)
                        sb.Append(RCompleted);
                    else
                        sb.Append(RComplete);
                    sb.Append('>');
                    sb.Append(missionMap[act.id]);
                }
                else
                {
                    sb.Append(RCompleted);
                    sb.Append('>');
                    sb.Append(0);
                }
                sb.Append('/');
                sb.Append(GatherFriendMission.reqMatches);
                sb.Append("</color>)");

                sb.Append(string.Format(getStr(2218), act.charLv));
                sb.Append("(<color=#");
                if (LobbyManager.Instance.userInfo.lv < act.charLv)
                    sb.Append(RCompleted);
                else
                    sb.Append(RComplete);
                sb.Append('>');
                sb.Append(LobbyManager.Instance.userInfo.lv);
                sb.Append('/');
                sb.Append(act.charLv);
                sb.Append("</color>)");
                Text.text = sb.ToString();
                


                // Clearing first matters because this method reruns; without it, each redraw would
                // stack another click handler.
                GetBtns[i].onClick.RemoveAllListeners();
                // Three states: already claimed, with the button disabled and child 1 shown; both
                // requirements met, which claims; otherwise the button leads to gotoTask.
                if (completedActs.ContainsKey(act.id))
                {
                    GetBtns[i].interactable = false;
                    GetBtns[i].transform.GetChild(0).gameObject.SetActive(false);
                    GetBtns[i].transform.GetChild(1).gameObject.SetActive(true);
                }
                else if (missionMap.ContainsKey(act.id) && missionMap[act.id] >= GatherFriendMission.reqMatches && LobbyManager.Instance.userInfo.lv >= act.charLv)
                {
                    GetBtns[i].transform.GetChild(1).gameObject.SetActive(false);
                    GetBtns[i].transform.GetChild(0).GetComponent<Text>().text = getStr(366);
                    // Copies the id into a local so each lambda captures its own day's id.
                    int tempid = act.id;
                    GetBtns[i].onClick.AddListener(() =>
                    {
                        getReward(tempid);
                    });
                }
                else
                {
                    GetBtns[i].transform.GetChild(1).gameObject.SetActive(false);
                    GetBtns[i].transform.GetChild(0).GetComponent<Text>().text = getStr(1560);
                    GetBtns[i].onClick.AddListener(() =>
                    {   
                        gotoTask();
                    });
                }
            }
        }

        /// <summary>
        /// Sets TaskGotoModelType to 19 before sending "getRoomChannel" with no arguments, then
        /// opens loading view 2.
        /// </summary>
        public void gotoTask()
        {

            LobbyManager.Instance.TaskGotoModelType = 19;
            LobbyManager.Instance.callRemote("getRoomChannel", null);
            CommonManager.Instance.openLoading(2);
        }

        /// <summary>
        /// Sends the activity id and an empty string; the reply arrives as the "onGetActReward"
        /// event, with args laid out as ret, itemString and activityId.
        /// </summary>
        private void getReward(int activityId)
        {
            Debug.Log(activityId);
            ArrayList al = new ArrayList();
            al.Add(activityId);
            al.Add("");
            LobbyManager.Instance.callRemote("getActReward", al);
        }

        /// <summary>
        /// Counts down from server time to the first activity's endTime. Under half a second it
        /// shows a fixed message and stops; otherwise, for example, 1 day 2 h 3 m 4 s reads "1"
        /// plus string 437, "2" plus 547, "3" plus 549 and "4" plus 551, followed by string 3088.
        /// </summary>
        private void showRestTime()
        {
            DateTime dt = LobbyTimeManager.Instance.getServerTime();
            TimeSpan ts1 = acts[0].endTime - dt;
            if (ts1.TotalSeconds < 0.5)
            {
                restTime.text = "活动已结束";
                return;
            }
            StringBuilder sb1 = new StringBuilder();
            sb1.Append(LanguageManager.GetString(2462));
            sb1.Append("<color=#FECA39FF>");
            sb1.Append(ts1.Days);
            sb1.Append(LanguageManager.GetString(437));
            sb1.Append(ts1.Hours);
            sb1.Append(LanguageManager.GetString(547));
            sb1.Append(ts1.Minutes);
            sb1.Append(LanguageManager.GetString(549));
            sb1.Append(ts1.Seconds);
            sb1.Append(LanguageManager.GetString(551));
            sb1.Append(LanguageManager.GetString(3088));
            sb1.Append("</color>");
            restTime.text = sb1.ToString();
        }

        /// <summary>
        /// Ignores the id and redraws all four days.
        /// </summary>
        private void updateData(int tactid)
        {
            drawMissionInfo();
        }

        // Update is called once per frame
        public void Update()
        {
            // Resetting to zero instead of subtracting drops the remainder, so each refresh comes
            // slightly after a full second.
            deltaT += Time.deltaTime;
            if (deltaT > 0.99f)
            {
                deltaT = 0;
                showRestTime();
            }
        }

        /// <summary>
        /// Only ret 1 changes anything. It marks the id as claimed in activityIds so that
        /// drawMissionInfo shows the claimed state, and it ignores ids that belong to no day of
        /// this panel.
        /// </summary>
        private void ProcessCallback(int ret ,string itemString,int activityId)
        {
            if (ret ==1)
            {
                for (int i = 0; i < 4; i++)
                    if (acts[i].id == activityId)
                    {
                        LobbyManager.Instance.activityProxy.activityIds[activityId] = 1;
                        drawMissionInfo();
                    }
            }
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        private void eventHandler(string name, object args)
        {
            // 不是该面板就什么也不执行
            if (!gameObject.activeSelf)
                return;
            // An event with an empty name must carry an int in args, or the cast throws.
            Debug.Log("Act16");
            if (name == "FriendMissionInfoOK")
            {
                drawMissionInfo();
            }
            else if (name == "")
            {
                updateData((int)args);
            }
            // Expects args to be an ArrayList of an int result, a string and an int activity id.
            if (name== "onGetActReward")
            {
                ArrayList al = args as ArrayList;
                int ret = (int)al[0];
                string itemString = al[1] as string;
                int activeID =(int) al[2];
                ProcessCallback(ret, itemString, activeID);
            }
        }
    }
}
