/*
 * Drives a two-tier first-recharge reward panel with child objects "act0" and "act1". Awake caches
 * each tier's buy button, progress text and reward list and subscribes to the global event bus.
 * Start then resolves two activity templates from the activity list for ActID, draws their claim
 * state and fills their reward rows. showCurrentState runs again on every pay-count change or
 * reward-claim event. It rewires each button either to request the reward from the server or to
 * open the recharge panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using SSJJ.Manager;
using SSJJ;
using SSJJ.Model;
using UnityEngine.UI;
using Loader;
using SSJJ.Data;

namespace SSJJ.Lobby
{
    public class FirstPayGift : MonoBehaviour
    {
        private UnityEngine.UI.Text[] progressText;
        private UnityEngine.UI.Text btnText;
        private UnityEngine.UI.Button[] buyButton;

        private bool flag25;
        private bool sendMessaage;
        public DateTime OpenDay;//开服日期
        private DateTime tomorrow;//开服日期后一天

        
        private Transform[] RewardList;
        /// <summary>
        /// Index 0 is the first activity in the ActID list and index 1 the second. showCurrentState
        /// reads this array, so it is only usable after Start has filled it.
        /// </summary>
        private TplActivity[] actInfos;

        public void Awake()
        {
            buyButton = new Button[2];
            progressText = new Text[2];
            RewardList = new Transform[2];
            Transform temp;
            for (int i = 0; i < 2; i++)
            {
                temp = transform.Find("act" + i);
                buyButton[i] = temp.Find("buyButton").GetComponent<Button>();
                progressText[i] = temp.Find("Progress").GetComponent<Text>();
                RewardList[i] = temp.Find("list");
            }
            // Unsubscribed in OnDestroy; a fresh delegate on the same instance method compares
            // equal, so the removal matches this subscription.
            EventManager.Instance.Event += new EventDelegate(eventHandler);
        }
        public void Start()
        {
            TplActivityList list = TplManager.Instance.getActivityListByID(ActID);
            actInfos = new TplActivity[2];
            // Only the first two entries of the activity list are used; both must exist in the
            // activity info table.
            actInfos[0] = TplManager.Instance.getActivityInfo()[list.activity[0]];
            actInfos[1] = TplManager.Instance.getActivityInfo()[list.activity[1]];
            showCurrentState();
            // Each tier displays only the first pack in its packId array.
            showList(transform.Find("act0").Find("list"), actInfos[0].packId[0]);
            showList(transform.Find("act1").Find("list"), actInfos[1].packId[0]);
        }

        /// <summary>
        /// Fills one row per pack item into the existing children of list, in order, so list needs
        /// at least as many children as the pack has items. Rows beyond the pack's item count are
        /// left as they are.
        /// </summary>
        private void showList(Transform list, int packid)
        {
            ShopPackInfo packInfo = TplManager.Instance.getShopPackByID(packid);
            for (int i = 0; i < packInfo.tid.Length; i++)
            {
                TplShopBase baseInfo = TplManager.Instance.getBaseInfoByTypeAndTid(packInfo.type[i], packInfo.tid[i]);
                Transform td = list .GetChild(i);
                td.gameObject.SetActive(true);
                td.Find("produce01").GetComponent<Text>().text = baseInfo.name;
                int time = packInfo.time[i];
                // time is a count of hours. For example, 50 gives day 2 and shows "2" plus string
                // 437, 10 gives day 0 and shows "10" plus string 547, and 0 takes the red string
                // 453 branch.
                int day = time / 24;
                StringBuilder sb = new StringBuilder();
                if (time == 0)
                {
                    sb.Append("<color=red>");
                    sb.Append(getStr(453));
                    sb.Append("</color>");
                }
                else if (day > 0)
                {
                    sb.Append(day);
                    sb.Append(Loader.LanguageManager.GetString(437));
                }
                else {
                    sb.Append(time);
                    sb.Append(Loader.LanguageManager.GetString(547));
                }
                td.Find("Text").GetComponent<Text>().text = sb.ToString();
                Sprite sp = SpriteProvider.getSprite(packInfo.type[i], packInfo.tid[i], 0);
                Transform iconGo = td.Find("ICON");
                Transform avatar = td.Find("Avatar");
                // Type 2 items are drawn in the Avatar slot at the sprite's native size. Every
                // other type uses the fixed ICON image.
                if (packInfo.type[i] == 2)
                {
                    avatar.gameObject.SetActive(true);
                    iconGo.gameObject.SetActive(false);
                    Image avatarImage = avatar.GetChild(0).GetComponent<Image>();
                    avatarImage.sprite = sp;
                    avatarImage.SetNativeSize();
                }
                else
                {
                    avatar.gameObject.SetActive(false);
                    iconGo.gameObject.SetActive(true);
                    iconGo.GetComponent<Image>().sprite = sp;
                }

            }
        }

        /// <summary>
        /// 每次打开cell显示状态
        /// </summary>
        private void showCurrentState()
        {
            for (int i = 0; i < 2; i++)
            {
                int tempid;
                // tempid is declared inside the loop body, so each button's click lambda captures
                // its own tier's id rather than the last one.
                TplActivity activity = actInfos[i];//当前id及锁定当前ID值
                tempid = activity.id;
                StringBuilder sb = new StringBuilder();
                if (i == 0)
                {
                    sb.Append("任意充值即可获得");
                    sb.Append("（");
                }
                else {
                    sb.Append("累积充值");
                    sb.Append(activity.price);
                    sb.Append("元即可获得（");
                }
                int flag = 0;
                    //查看是否已经领
                if (LobbyManager.Instance.activityProxy.JoinActivityTimes(activity.id) > 0)
                {
                    buyButton[i].interactable = false;
                    flag = 2;
                    sb.Append("<color=#23FF1CFF>达成</color>）");
                    LobbyManager.Instance.activityProxy.setActivityState(tempid, 2);//设置活动参与状态为已经参与状态
                }
                else if (LobbyManager.Instance.userInfo.tmpPayCount >= activity.price * 100) //已满足充值额度，达成状态
                {
                    buyButton[i].interactable = true;
                    // Listeners are cleared before adding so repeated refreshes never stack
                    // several handlers on one button.
                    buyButton[i].onClick.RemoveAllListeners();
                    buyButton[i].onClick.AddListener(() => {getReward(tempid); });
                    flag = 1;
                    sb.Append("<color=#23FF1CFF>达成</color>）");
                    LobbyManager.Instance.activityProxy.setActivityState(tempid, 1);
                }
                else //未达成
                {
                    LobbyManager.Instance.activityProxy.setActivityState(tempid, 0);
                    buyButton[i].interactable = true;
                    buyButton[i].onClick.RemoveAllListeners();
                    // In the not-reached state, clicking passes 0, which getReward treats as "open
                    // the recharge panel".
                    buyButton[i].onClick.AddListener(() => { getReward(0); });
                    flag = 0;
                    if (i == 0)
                    {
                        sb.Append("<color=red>未达成</color>）");
                    }
                    else {
                        sb.Append("当前进度<color=#23FF1CFF>");
                        // Integer division truncates, so a tmpPayCount of 2550 with price 30 shows
                        // 25/30.
                        sb.Append(LobbyManager.Instance.userInfo.tmpPayCount/100);
                        sb.Append('/');
                        sb.Append(activity.price);
                        sb.Append("</color>）");
                    }
                }
                progressText[i].text = sb.ToString();
                // The button's first three children are per-state visuals. Only the one whose
                // index equals flag (0 not reached, 1 claimable, 2 claimed) stays active.
                for (int j = 0; j < 3; j++) {
                    buyButton[i].transform.GetChild(j).gameObject.SetActive(j == flag);
                }
            }
        }
        public void Update()
        {
                
        }
        /// <summary>
        /// 领取奖励
        /// </summary>
        private void getReward(int activityid = 0)
        {
            if (activityid == 0)
            {
                
                LobbyManager.Instance.Scene.openRechargeUIPanel();
            }
            else {
                ArrayList arr = new ArrayList();
                arr.Add(activityid);
                arr.Add("{\"packIndex\":" + 0 + "}");
                LobbyManager.Instance.callRemote("getActReward", arr);
            }

            
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= new EventDelegate(eventHandler);
        }

        /// <summary>
        /// Both events trigger a full redraw of both tiers. An event that arrives before Start
        /// would reach showCurrentState with actInfos still unset.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "onChangeUserPayCountAndLastPayTime")
            {                
                showCurrentState();
            }
            if (name == "onGetActReward")
            {
                showCurrentState();
            }
        }

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }



        private int defaultRet = 1;
        private int gold = 0;
        /// <summary>
        /// Public, so the inspector value replaces the default of 25 before Start looks up the
        /// activity list.
        /// </summary>
        public int ActID = 25;
        private bool openRecharge = true;

        private float deltaT = 0;
    }
}
