/*
 * Shows a single time-limited recharge reward with a live countdown. Awake caches the buy button,
 * the reward list inside a scroll view and the countdown text, then subscribes to the event bus.
 * Start loads the first activity of the ActID list, draws the claim state, fills the reward rows
 * and draws the countdown. Update redraws the countdown about every half second. Once the
 * activity's end time passes, the TimeOver flag forces the button into its disabled end state.
 * Pay-change and reward-claim events also refresh the button.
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
    public class FirstPayGiftNewTime : MonoBehaviour
    {
        private UnityEngine.UI.Text btnText;
        private UnityEngine.UI.Button buyButton;

        private bool flag25;
        private bool sendMessaage;
        public DateTime OpenDay;//开服日期
        private DateTime tomorrow;//开服日期后一天

        private Transform RewardList;
        private UnityEngine.UI.Text restTime;

        private TplActivity actInfos;
        public void Awake()
        {
            buyButton = transform.Find("buyButton").GetComponent<Button>();
            // The reward list is the third-level first child under "downBG/Scroll View", which is
            // the scroll content that holds the row templates.
            RewardList = transform.Find("downBG/Scroll View").GetChild(0).GetChild(0).GetChild(0);
            restTime = transform.Find("middleBG").GetChild(0).GetComponent<Text>();
            EventManager.Instance.Event += new EventDelegate(eventHandler);
        }
        public void Start()
        {
            TplActivityList list = TplManager.Instance.getActivityListByID(ActID);
            actInfos = TplManager.Instance.getActivityInfo()[list.activity[0]];
            showCurrentState();
            // Only the first pack of the activity is shown.
            showList(RewardList, actInfos.packId[0]);
            showRestTime();
        }

        /// <summary>
        /// Fills one child of list per pack item, using hours for durations (for example, 50
        /// becomes "2" plus string 437). It then deactivates any surplus children so leftover rows
        /// never show.
        /// </summary>
        private void showList(Transform list, int packid)
        {
            ShopPackInfo packInfo = TplManager.Instance.getShopPackByID(packid);
            for (int i = 0; i < packInfo.tid.Length; i++)
            {
                TplShopBase baseInfo = TplManager.Instance.getBaseInfoByTypeAndTid(packInfo.type[i], packInfo.tid[i]);
                Transform td = list.GetChild(i);
                td.gameObject.SetActive(true);
                td.Find("produce01").GetComponent<Text>().text = baseInfo.name;
                int time = packInfo.time[i];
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
                else
                {
                    sb.Append(time);
                    sb.Append(Loader.LanguageManager.GetString(547));
                }
                td.Find("Text").GetComponent<Text>().text = sb.ToString();
                Sprite sp = SpriteProvider.getSprite(packInfo.type[i], packInfo.tid[i], 0);
                Transform iconGo = td.Find("ICON");
                Transform avatar = td.Find("Avatar");
                // Type 2 items use the Avatar slot at native sprite size; all other types use the
                // ICON image.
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
            for (int i = packInfo.tid.Length; i < list.childCount; i++)
            {
                list.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 每次打开cell显示状态
        /// </summary>
        private void showCurrentState()
        {
            int tempid;
            TplActivity activity = actInfos;//当前id及锁定当前ID值
            tempid = activity.id;
            int flag = 0;
            // When the activity has ended, the end state overrides both the claimed check and the
            // payment check. Child 2 is both shown and relabelled with string 3100.
            if (TimeOver)
            {
                flag = 2;
                buyButton.interactable = false;
                buyButton.transform.GetChild(2).GetComponent<Text>().text = getStr(3100);
                for (int j = 0; j < 3; j++)
                {
                    buyButton.transform.GetChild(j).gameObject.SetActive(j == flag);
                }
            }
            else {
                //查看是否已经领
                if (LobbyManager.Instance.activityProxy.JoinActivityTimes(activity.id) > 0)
                {
                    buyButton.interactable = false;

                    flag = 2;
                    LobbyManager.Instance.activityProxy.setActivityState(tempid, 2);//设置活动参与状态为已经参与状态
                }
                else if (LobbyManager.Instance.userInfo.lastPayTime >= LobbyTimeManager.Instance.ToTimestampDouble(activity.startTime)) //已满足充值额度，达成状态
                {
                    buyButton.interactable = true;
                    buyButton.onClick.RemoveAllListeners();
                    // tempid is a local captured by the lambda, so the click claims this
                    // activity's id.
                    buyButton.onClick.AddListener(() => { getReward(tempid); });
                    flag = 1;
                    LobbyManager.Instance.activityProxy.setActivityState(tempid, 1);
                }
                else //未达成
                {
                    LobbyManager.Instance.activityProxy.setActivityState(tempid, 0);
                    buyButton.interactable = true;
                    buyButton.onClick.RemoveAllListeners();
                    // Passing 0 makes the click open the recharge panel instead of claiming.
                    buyButton.onClick.AddListener(() => { getReward(0); });
                    flag = 0;
                }
                // Child index equals flag: 0 not reached, 1 claimable, 2 claimed or ended.
                for (int j = 0; j < 3; j++)
                {
                    buyButton.transform.GetChild(j).gameObject.SetActive(j == flag);
                }
            }
           
        }
        public void Update()
        {
            // Accumulates frame time so the countdown text is rebuilt only after more than 0.5 s,
            // then the timer restarts from zero.
            deltaT += Time.deltaTime;
            if (deltaT > 0.5f)
            {
                deltaT = 0;
                showRestTime();
            }
        }
        /// <summary>
        /// Set only by showRestTime. Start calls showCurrentState before the first showRestTime, so
        /// the very first draw always sees false. An expired activity is corrected by the
        /// showRestTime call that follows.
        /// </summary>
        private bool TimeOver = false;
        private void showRestTime()
        {
            if (restTime == null)
                return;
            DateTime serverTime = LobbyTimeManager.Instance.getServerTime();
            TimeSpan ts = actInfos.endTime - serverTime;
            // Under half a second left counts as ended. Because Update keeps calling this method,
            // the end state is redrawn on every half-second tick after expiry.
            if (ts.TotalSeconds < 0.5)
            {
                restTime.text = getStr(2938);
                TimeOver = true;
                showCurrentState();
            }
            else
            {
                // Returning to a positive remaining time clears the flag but does not redraw the
                // button. The button follows on the next event.
                TimeOver = false;
                StringBuilder sb = new StringBuilder();
                sb.Append(getStr(2183));
                sb.Append(" <color=#FECA39FF>");
                // TimeSpan components are split, not totals. A remaining time of 1 day 2:03:04
                // shows 1, 2, 3 and 4 followed by strings 437, 547, 125 and 551.
                sb.Append(ts.Days);
                sb.Append(Loader.LanguageManager.GetString(437));
                sb.Append(ts.Hours);
                sb.Append(Loader.LanguageManager.GetString(547));
                sb.Append(ts.Minutes);
                sb.Append(getStr(125));
                sb.Append(ts.Seconds);
                sb.Append(getStr(551));
                sb.Append("</color>");
                restTime.text = sb.ToString();
            }            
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
            else
            {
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
        /// Both handled events redraw the button. The countdown is left to Update.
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
        public int ActID = 25;
        private bool openRecharge = true;

        private float deltaT = 0;
    }
}
