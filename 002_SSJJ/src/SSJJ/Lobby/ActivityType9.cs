/*
 * Shows a three-tier online-time activity panel. Start finds the activity list entry whose id
 * equals ActID and takes its first three activity templates. It also reads the online time and the
 * shared claimed-reward map from the lobby proxies, then draws each tier's progress text and
 * button. A button click either jumps to a room or sends a getActReward request. The reply arrives
 * through the EventManager event as onGetActReward, which marks the tier claimed and redraws,
 * while Update refreshes the countdown to the first tier's end time about once per second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    public class ActivityType9 : MonoBehaviour
    {
        public DateTime OpenDay = new DateTime();
        /// <summary>
        /// Must be set before Start runs, because it selects the activity list entry.
        /// </summary>
        public int ActID = 0;

        /// <summary>
        /// Online time from the sign-in proxy; it is compared with each tier's battleTime and
        /// divided by 30 for the bar.
        /// </summary>
        private int inbattleTime = 0;
        private GameObject ProgressObj1;
        private GameObject ProgressObj2;
        Transform[] Days;
        Button[] GetBtns;
        Button[] ShowInfoBtns;
        Text[] CompleteNumText;

        Text restTime;

        TplActivityList actInfo;
        TplActivity[] acts;
        Dictionary<int, TplActivityGatherFriends> TplMissionInfos;
        /// <summary>
        /// Holds the same dictionary object as activityProxy.isPackReward, so writes here are seen
        /// through the proxy too; a false value means reached but not yet claimed.
        /// </summary>
        Dictionary<int, bool> isreward;

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        // Use this for initialization
        public void Awake()
        {
            Transform trans = transform;
            ProgressObj1 = trans.Find("progress1").gameObject;

            // Each array has one slot per tier, indexed by the same i that drawMissionInfo uses
            // for acts.
            Days = new Transform[3];
            GetBtns = new Button[3];
            CompleteNumText = new Text[3];
            ShowInfoBtns = new Button[3];

            for (int i = 0; i < 3; i++)
            {
                Days[i] = trans.Find("Day" + (i + 1));
                CompleteNumText[i] = Days[i].Find("act1Text").GetComponent<Text>();
                GetBtns[i] = Days[i].Find("btn1").GetComponent<Button>();
                // The info icon gets a Button added at runtime so that drawMissionInfo can attach
                // its listener.
                ShowInfoBtns[i] = Days[i].Find("rearad1").gameObject.AddComponent<Button>();
            }
            restTime = trans.Find("TimeLast/TimeLastText").GetComponent<Text>();

            (restTime.rectTransform.parent as RectTransform).anchoredPosition3D = new Vector3(-310.7f, 204.3f, 0);

            // Subscribed here and removed in OnDestroy; in between, eventHandler receives every
            // global event.
            EventManager.Instance.Event += eventHandler;
        }


        private void setProgress(GameObject go, float fillamount)
        {
            RectTransform bar = go.transform.Find("progressBar") as RectTransform;
            // Returns without change when the object has no progressBar child.
            if (bar == null) return;
            // Clamps to 0.03..1 of a 620-unit width: 15 of 30 gives 0.5 and 310 units, while 0
            // still shows 18.6 units.
            if (fillamount < 0.03f)
                fillamount = 0.03f;
            if (fillamount >= 1)
                fillamount = 1f;
            bar.sizeDelta = new Vector2(fillamount * 620f, 10f);
        }

        // Use this for initialization
        public void Start()
        {
            inbattleTime = LobbyManager.Instance.signInProxy.signinInfo.onlineTime;
            isreward = LobbyManager.Instance.activityProxy.isPackReward;
            // Needs an entry whose id equals ActID, since actInfo is read below without a null
            // check.
            List<TplActivityList> TplListList = TplManager.Instance.getActivityList();
            for (int i = 0; i < TplListList.Count; ++i)
            {
                if (TplListList[i].id == ActID)
                {
                    actInfo = TplListList[i];
                    break;
                }
            }
            acts = new TplActivity[3];
            TplMissionInfos = TplManager.Instance.getActivityGatherFriendMap();
            for (int i = 0; i < 3; ++i)
                acts[i] = TplManager.Instance.getActivityInfo()[actInfo.activity[i]];

            // The countdown is drawn before the missions, and Update keeps calling it each second.
            showRestTime();
            drawMissionInfo();
        }

        void drawMissionInfo()
        {
            Debug.Log("drawMissionInfo 9");
            // A value of 30 fills the bar.
            setProgress(ProgressObj1, inbattleTime / 30f);

            string gray = "ebaa06";
            string germanCorn = "02d723";
            for (int i = 0; i < 3; ++i)
            {
                TplActivity t = acts[i];
                Dictionary<int, int> actid = LobbyManager.Instance.activityProxy.activityIds;
                Text comText = Days[i].GetChild(2).GetComponent<Text>();
                StringBuilder sb=new StringBuilder();
                sb.Append(string.Format(getStr(2221), t.battleTime));
                {
                    sb.Append('\n');
                    sb.Append(getStr(2222));
                    sb.Append("(<color=#");
                    
                    // A reached tier gets the germanCorn color and any other tier the gray one,
                    // wrapped around a current/target count such as 12/30.
                    if (inbattleTime >= t.battleTime)
	                {
                        sb.Append(germanCorn);
	                }
	                else
	                {
                        sb.Append(gray);
	                }
                    sb.Append('>');
                    sb.Append(inbattleTime);
                    sb.Append('/');
                    sb.Append(t.battleTime);
                    sb.Append("</color>)");
                }
                comText.text = sb.ToString();
                // Listeners are cleared first because this method runs again after each claim and
                // pack event; without this a click would fire more than once.
                GetBtns[i].onClick.RemoveAllListeners();
                GetBtns[i].interactable = true;
                // Three button states: not reached goes to a room, reached with a false entry in
                // isreward claims, and any other case, including a reached tier with no entry at
                // all, shows the disabled child 1.
                if (inbattleTime < t.battleTime)
                {
                    GetBtns[i].transform.GetChild(1).gameObject.SetActive(false);
                    GetBtns[i].transform.GetChild(0).gameObject.SetActive(true);
                    GetBtns[i].transform.GetChild(0).GetComponent<Text>().text = getStr(1560);

                    GetBtns[i].onClick.AddListener(delegate { gotoTask(); });
                }
                else if (isreward.ContainsKey(t.id) && !isreward[t.id])
                {
                    GetBtns[i].transform.GetChild(1).gameObject.SetActive(false);
                    GetBtns[i].transform.GetChild(0).gameObject.SetActive(true);
                    GetBtns[i].transform.GetChild(0).GetComponent<Text>().text = getStr(366);
                    // Copies the id into a local for the claim closure.
                    int tempid = t.id;
                    GetBtns[i].onClick.AddListener(delegate { getReward(tempid); });
                }
                else
                {
                    GetBtns[i].interactable = false;
                    GetBtns[i].transform.GetChild(0).gameObject.SetActive(false);
                    GetBtns[i].transform.GetChild(1).gameObject.SetActive(true);
                }

                // Tier 0 ends with no info listener, while tiers 1 and 2 each open their own
                // notice.
                ShowInfoBtns[i].onClick.RemoveAllListeners();
                if (i == 1)
                    ShowInfoBtns[i].onClick.AddListener(delegate
                    {
                        CommonManager.Instance.openNotify(getStr(3323));
                    });
                else if (i == 2)
                    ShowInfoBtns[i].onClick.AddListener(delegate
                    {
                        CommonManager.Instance.openNotify(getStr(3324));
                    });
            }
        }

        public void gotoTask()
        {
			LobbyManager.Instance.Scene.taskGotoRoom(3);
        }


        void getReward(int activityId)
        {
            Debug.Log(activityId);
            ArrayList cmd = new ArrayList();
            cmd.Add(activityId);
            // The second argument is a JSON object with the first pack id of the claimed activity,
            // looked up in getActivityInfo under that id.
            cmd.Add("{\"packId\":"+TplManager.Instance.getActivityInfo()[activityId].packId[0]+"}");

            LobbyManager.Instance.callRemote("getActReward", cmd);
        }

        void showRestTime()
        {
            DateTime regday = LobbyTimeManager.Instance.getServerTime();

            // Only the first tier's end time drives the whole panel.
            TimeSpan ts = acts[0].endTime - regday;
            // Once the end time has passed, every button is disabled, its child 1 text is
            // replaced, and the method returns without drawing a countdown.
            if (ts.TotalSeconds < 0)
            {
                restTime.text = getStr(2608);
                for (int i = 0; i < 3; ++i)
                {
                    GetBtns[i].interactable = false;
                    GetBtns[i].transform.GetChild(0).gameObject.SetActive(false);
                    GetBtns[i].transform.GetChild(1).gameObject.SetActive(true);
                    Text comText = GetBtns[i].transform.GetChild(1).GetComponent<Text>();
                    comText.text = getStr(2608);
                }
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<color=#FECA39FF>");
            // Each TimeSpan component is followed by its unit string: 1 day 2 h 3 min 4 s prints
            // 1, 2, 3 and 4 with those units inside one color tag.
            sb.Append(ts.Days);
            sb.Append(LanguageManager.GetString(437));
            sb.Append(ts.Hours);
            sb.Append(LanguageManager.GetString(547));
            sb.Append(ts.Minutes);
            sb.Append(getStr(549));
            sb.Append(ts.Seconds);
            sb.Append(getStr(551) + "</color>");
            restTime.text = sb.ToString();
        }

        void updateData(int tactid)
        {
            drawMissionInfo();
        }


        private float deltaT = 0f;

        // Update is called once per frame
        public void Update()
        {
            deltaT += Time.deltaTime;
            // deltaT sums frame times and resets once past 0.99 s, so the countdown redraws about
            // once per second.
            if (deltaT > 0.99f)
            {
                deltaT = 0f;
                showRestTime();
            }
        }

        void ProcessCallback(int ret, string itemString, int activityId)
        {
            // Only ret equal to 1 counts; any other result leaves the panel as it is.
            if (ret == 1)
            {
                // Setting the entry to true makes the tier's button fall through to the disabled
                // state on redraw.
                isreward[activityId] = true;
                LobbyManager.Instance.activityProxy.callbackcheck(activityId);
                drawMissionInfo();
            }
        }

        void ProcessPackAward()
        {
            // Redraws only once isreward has an entry for every tier; a single missing id returns
            // early.
            for (int i = 0; i < acts.Length; i++)
                if (!isreward.ContainsKey(acts[i].id))
                    return;
            drawMissionInfo();
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        void eventHandler(string name, object args)
        {
            // Events are ignored while the panel object is inactive.
            if (!gameObject.activeSelf) return;
            Debug.Log("Act21");
            if (name == "ProcessPackAward")
            {
                ProcessPackAward();
            }
            if (name == "onGetActReward")
            {
                // onGetActReward args must be an ArrayList of result code, item string and
                // activity id, in that order, or the casts below fail.
                ArrayList list = args as ArrayList;
                int ret = (int)list[0];
                string itemString = list[1] as string;
                int activityId = (int)list[2];
                ProcessCallback(ret, itemString, activityId);
            }
        }
    }
}
