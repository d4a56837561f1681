/*
 * Shows a panel with two daily missions, each with a two-item reward, a count, a description and a
 * claim or go button, plus a progress bar and a countdown to the midnight after OpenDay. Awake
 * finds the named children directly under this object and subscribes to EventManager, and Start
 * resolves act1 and act2 from the activity list entry matching ActID, then draws the time, rewards
 * and missions. drawMissionInfo reads per-activity progress from activityProxy.EveryDayMissions
 * and wires each button either to Scene.taskGotoRoom with the mission's raceId or to the
 * "getActReward" call. "GetMissionRewardSucceed" marks the mission rewarded and redraws, and
 * OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using System;
using System.Collections.Generic;
using System.Text;


namespace SSJJ.Lobby
{
    public class ActivityType18 : MonoBehaviour
    {
        public int ActID = 0;
        public ActivityUI activityUI;
        public DateTime OpenDay;
        /// <summary>
        /// Midnight at the start of the day after OpenDay; showRestTime counts down to it.
        /// </summary>
        private DateTime tomorrow;
        private GameObject ProgressObj;
        private RectTransform ProgressBar;
        private Transform[] reward1;
        private Transform[] reward2;
        private Button[] TaskBtn;
        private Text[] CompleteNumText;

        private Text[] descriptionText;

        private Text restTime;

        /// <summary>
        /// Frame-time accumulator for the roughly once-a-second countdown refresh.
        /// </summary>
        private float deltaT = 0;

        private TplActivityList actInfo;
        private TplActivity act1;
        private TplActivity act2 ;


        private string getStr(int id) { return LanguageManager.GetString(id); }

        // Use this for initialization
        public void Awake()
        {

            ProgressObj = transform.Find("progress").gameObject;
            if (ProgressObj != null)
            {
                ProgressBar = ProgressObj.transform.Find("progressBar").transform as RectTransform;
            }
            // Children 4 and 5 of the progress node carry the fixed labels "1" and "3".
            ProgressObj.transform.GetChild(4).GetComponent<Text>().text = 1.ToString();
            ProgressObj.transform.GetChild(5).GetComponent<Text>().text = 3.ToString();

            Text regularText = transform.Find("regularText").GetComponent<Text>();
            regularText.text = getStr(2194);

            reward1 = new Transform[2];
            reward2 = new Transform[2];
            // reward1 holds the two slots for act1's pack and reward2 the slots for act2's; the
            // child names must match the prefab exactly.
            reward1[0] = transform.Find("rearad1");
            reward1[1] = transform.Find("rearad2");
            reward2[0] = transform.Find("rearad3");
            reward2[1] = transform.Find("rearad4");


            TaskBtn = new Button[2];
            TaskBtn[0] = transform.Find("btn1").GetComponent<Button>();
            TaskBtn[1] = transform.Find("btn2").GetComponent<Button>();


            CompleteNumText = new Text[2];
            CompleteNumText[0] = transform.Find("TextAct1").GetComponent<Text>();
            CompleteNumText[1] = transform.Find("TextAct2").GetComponent<Text>();

            descriptionText = new Text[2];
            descriptionText[0] = transform.Find("act1Text").GetComponent<Text>();
            descriptionText[1] = transform.Find("act1Text (1)").GetComponent<Text>();

            restTime = transform.Find("TimeLast/TimeLastText").GetComponent<Text>();

            EventManager.Instance.Event += eventHandler;
        }

        /// <summary>
        /// Clamps and snaps the fill: below 0.03 becomes 0.03, values strictly between 0.1 and 0.4
        /// become 0.4, those strictly between 0.6 and 0.7 become 0.666, and 1 or more becomes 1. So
        /// 1/3 draws 248 wide, 2/3 draws 412.92, and 0.05 stays 31.
        /// </summary>
        private void setProgress(float fillamount)
        {
            if (ProgressBar == null) return;
            if (fillamount < 0.03f) fillamount = 0.03f;
            if (fillamount < 0.4f && fillamount >0.1f) fillamount = 0.4f;
            if (fillamount > 0.6f && fillamount < 0.7f) fillamount = 0.666f;
            if (fillamount >= 1f) fillamount = 1f;
            ProgressBar.sizeDelta = new Vector2(fillamount * 620, 10);
        }
        // Use this for initialization
        public void Start()
        {
            // Drops the time of day, so an OpenDay at 15:30 gives 00:00 of the following day.
            DateTime day = OpenDay.AddDays(1);
            tomorrow = new DateTime(day.Year, day.Month, day.Day);
            List<TplActivityList> list = TplManager.Instance.getActivityList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == ActID)
                {
                    actInfo = list[i];
                    break;
                }
            }
            // Uses the first two ids of actInfo.activity; each must be a key in getActivityInfo.
            act1 = TplManager.Instance.getActivityInfo()[actInfo.activity[0]];
            act2 = TplManager.Instance.getActivityInfo()[actInfo.activity[1]];

            showRestTime(); 
            
            drawRewards(act1.packId[0], reward1);
            drawRewards(act2.packId[0], reward2);
            drawMissionInfo();
        }

        /// <summary>
        /// Fills up to two slots from one pack, with icon, name and duration at children 1 to 3.
        /// Duration is in hours: 0 shows string 453 except for type 3, 48 shows "2" plus string
        /// 437, and 5 shows "5" plus string 547.
        /// </summary>
        private void drawRewards(int packid, Transform[] rewards)
        {
            ShopPackInfo shoppackInfo = TplManager.Instance.getShopPacks()[packid];
            for (int i = 0; i < shoppackInfo.type.Length; i++)
            {
                if (i == 2)
                {
                    break;
                }
                Sprite sprite = SpriteProvider.getSprite(shoppackInfo.type[i], shoppackInfo.tid[i], 0);
                if (sprite != null)
                    rewards[i].GetChild(1).GetComponent<Image>().sprite = sprite;

                string name = "";
                if (shoppackInfo.type[i] == 1)
                    name = TplManager.Instance.getShopWeapon()[shoppackInfo.tid[i]].name;
                else if (shoppackInfo.type[i] == 2)
                    name = TplManager.Instance.getShopAvatar()[shoppackInfo.tid[i]].name;
                else if (shoppackInfo.type[i] == 3)
                    name = TplManager.Instance.getShopStuffItem()[shoppackInfo.tid[i]].name;
                rewards[i].GetChild(2).GetComponent<Text>().text = name;


                StringBuilder sb2 = new StringBuilder();
                if (shoppackInfo.time[i] == 0)
                {
                    if (shoppackInfo.type[i] != 3)
                        sb2.Append(LanguageManager.GetString(453));
                }
                else if (shoppackInfo.time[i] >= 24)
                {
                    sb2.Append(shoppackInfo.time[i] / 24);
                    sb2.Append(LanguageManager.GetString(437));
                }
                else
                {
                    sb2.Append(shoppackInfo.time[i]);
                    sb2.Append(LanguageManager.GetString(547));
                }
                rewards[i].GetChild(3).GetComponent<Text>().text = sb2.ToString();
            }
            // Hides the second slot only when the pack has exactly one item.
            rewards[1].gameObject.SetActive(shoppackInfo.type.Length!=1);
        }

        private void drawMissionInfo()
        {

            // Built fresh on each call from the current act1 and act2.
            TplActivity[] acts = new TplActivity[] { act1,act2 };
            Dictionary<int, ClientEveryDayMissionBean> missionBeans = LobbyManager.Instance.activityProxy.EveryDayMissions;
            for (int i = 0; i < 2; i++)
            {
                // The mission template is keyed by missionId[0], while the progress bean is keyed
                // by the activity id.
                TplActivityEveryDayMission missionInfo = TplManager.Instance.getActivityEveryDayMission()[acts[i].missionId[0]];
                if (missionBeans.ContainsKey(acts[i].id))
                {
                    ClientEveryDayMissionBean missionBean =missionBeans[acts[i].id];
                    // The text caps the count at the target, so 7 of 5 shows "5 / 5"; the progress
                    // bar uses the raw count and relies on setProgress to cap it.
                    int completeNum = missionBean.completeNum < missionInfo.num ? missionBean.completeNum : missionInfo.num;
                    CompleteNumText[i].text = completeNum + " / " + missionInfo.num;
                    descriptionText[i].text = string.Format(missiondesByScene(missionInfo.raceId), missionInfo.num);

                    // Only the second mission drives the bar; with 1 of 3, the fill is 0.333,
                    // which snaps to 0.4.
                    if (i == 1)
                        setProgress(1f * missionBean.completeNum / missionInfo.num);

                    if (missionBean.rewarded)
                    {
                        TaskBtn[i].interactable = false;
                        TaskBtn[i].transform.GetChild(0).gameObject.SetActive(false);
                        TaskBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                        // continue skips the listener rewiring, since the disabled button shows
                        // child 1 instead of the text.
                        continue;
                    }
                    else
                    {
                        TaskBtn[i].transform.GetChild(0).gameObject.SetActive(true);
                        TaskBtn[i].transform.GetChild(1).gameObject.SetActive(false);
                    }

                    Text Text = TaskBtn[i].transform.GetChild(0).GetComponent<Text>();
                    TaskBtn[i].interactable = true;
                    // Cleared before adding so repeated redraws don't stack handlers.
                    TaskBtn[i].onClick.RemoveAllListeners();
                    // Below the target, the button goes to the mission's room; at or above it, the
                    // button claims with the bean's activityId.
                    if (missionBean.completeNum < missionInfo.num)
                    {

                        int tempid = missionInfo.raceId;
                        Text.text = getStr(1560);
                        TaskBtn[i].onClick.AddListener(() =>
                        {
                            gotoTask(tempid);
                        });
                    }
                    else
                    {
                        Text.text = getStr(366);
                        int tempid = missionBean.activityId;
                        TaskBtn[i].onClick.AddListener(() =>
                        {
                            getReward(tempid);
                        });
                    }
                }
                else
                {
                    TaskBtn[i].transform.GetChild(0).gameObject.SetActive(true);
                    TaskBtn[i].transform.GetChild(1).gameObject.SetActive(false);
                    Text Text = TaskBtn[i].transform.GetChild(0).GetComponent<Text>();
                    Text.text = getStr(1560);
                    int tempid = missionInfo.raceId;
                    TaskBtn[i].onClick.RemoveAllListeners();
                    TaskBtn[i].onClick.AddListener(() =>
                    {
                        gotoTask(tempid);
                    });
                }

            }
        }

        /// <summary>
        /// Returns a format string with {0} for the required count; unknown ids get a fixed
        /// fallback that also contains {0}, so string.Format still succeeds.
        /// </summary>
        private string missiondesByScene(int SceneID)
        {
            if (SceneID == 2) return getStr(2185);
            else if (SceneID == 23) return getStr(2195);
            else if (SceneID == 6) return getStr(2197);
            else if (SceneID == 19) return getStr(2205);
            else if (SceneID == 15) return getStr(2209);
            else if (SceneID == 3) return getStr(2213);
            else return  "类型{0} 找不到对应字符串";
        }

        public void gotoTask(int clickType)
        {
            // Passes the mission's raceId through to the lobby scene.
            LobbyManager.Instance.Scene.taskGotoRoom(clickType);
        }

        /// <summary>
        /// Sends the activity id and an empty string as the "getActReward" arguments.
        /// </summary>
        private void getReward(int activityId)
        {
			Debug.Log(activityId);
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			al.Add(activityId);
			al.Add("");
			LobbyManager.Instance.callRemote("getActReward", al);
        }

        private void showRestTime()
        {
            DateTime dt = LobbyTimeManager.Instance.getServerTime();
            // Counts down to the stored midnight; under half a second left, it shows string 2938
            // and returns.
            TimeSpan ts1 = tomorrow - dt;
            if (ts1.TotalSeconds < 0.5)
            {
                restTime.text = getStr(2938);
                return;
            }
            StringBuilder sb1 = new StringBuilder();
            sb1.Append(ts1.Days);
            sb1.Append(LanguageManager.GetString(437));
            sb1.Append(ts1.Hours);
            sb1.Append(LanguageManager.GetString(547));
            sb1.Append(ts1.Minutes);
            sb1.Append("分");
            sb1.Append(ts1.Seconds);
            sb1.Append("秒后结束");
            restTime.text = sb1.ToString();
        }

        /// <summary>
        /// The bean for a matching id must already exist in EveryDayMissions, or the indexer
        /// throws. A match sets rewarded and activity state 2 so that the redraw shows the claimed
        /// state.
        /// </summary>
        private void updateData(int tactid)
        {
            Dictionary<int, ClientEveryDayMissionBean> missionBeans = LobbyManager.Instance.activityProxy.EveryDayMissions;
            if (act1.id == tactid)
            {
                missionBeans[act1.id].rewarded = true;
                LobbyManager.Instance.activityProxy.setActivityState(tactid, 2);
            }
            if (act2.id == tactid)
            {
                missionBeans[act2.id].rewarded = true;
                LobbyManager.Instance.activityProxy.setActivityState(tactid, 2);
            }
            drawMissionInfo();
        }

        // Update is called once per frame
        public void Update()
        {
            // Resetting to zero drops the remainder, so refreshes come slightly over a second
            // apart.
            deltaT += Time.deltaTime;
            if (deltaT > 0.99f)
            {
                deltaT = 0;
                showRestTime();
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
            // "GetMissionRewardSucceed" must carry an int activity id in args, or the cast throws.
            if (name == "onGetEverydayMissionActInfo")
            {
                drawMissionInfo();
            }
            else if (name == "GetMissionRewardSucceed")
            {
                updateData((int)args);
            }
        }
    }
}
