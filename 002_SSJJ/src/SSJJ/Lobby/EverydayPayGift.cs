/*
 * Runs a daily recharge gift panel for the first activity of the list entry ActID. infoinit
 * resolves the template once, then Start and OnEnable draw the countdown and the button state, and
 * Update redraws the countdown about once per second. The state from activityProxy decides between
 * opening the recharge panel and sending a getActReward claim for buypackid. Server events for
 * activity info, pay changes and claims redraw the state. When the activity has a pool, a
 * lucky-info request is sent and its reply fills a scrolling text strip.
 */
using System;
using System.Collections;
using System.Text;
using DG.Tweening;
using Loader;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    public class EverydayPayGift : MonoBehaviour
    {
        private Button buyBtn;
        private Text Hour;
        private Text Minute;
        private Text Second;

        private TplActivity actInfo;
        private ActivityProxy activityProxy;
        private Transform scrollText;
        public int ActID = 0;

        /// <summary>
        /// 0 opens the recharge panel, 1 claims and 2 disables the button; the same value picks
        /// which of buyBtn's three children is shown.
        /// </summary>
        private int state = 0;
        /// <summary>
        /// Pack claimed by the next state-1 click; it starts as the activity's first pack and is
        /// replaced when a per-pack button is clicked.
        /// </summary>
        private int buypackid = 0;
        private float deltaT = 0;
        private int daytemp = 0;

        /// <summary>
        /// Filled with the hours, minutes and seconds of the remaining time.
        /// </summary>
        private string varString = "{0}小时{1}分{2}秒后重置";
        private string timeHead = "";

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        public void Awake()
        {
            buyBtn = transform.Find("buyButton").GetComponent<Button>();
            buyBtn.onClick.AddListener(buyClick);

            Hour = transform.Find("Hour").GetComponent<Text>();
            Minute = transform.Find("Minute").GetComponent<Text>();
            Second = transform.Find("Second").GetComponent<Text>();
            EventManager.Instance.Event += eventHandler;

        }

        void buyClick()
        {
            Debug.Log("XXXXXXXXXXXXX" + state);

            if (state == 0)
            {
                LobbyManager.Instance.Scene.showRechargeUIPanel();
            }
            else if (state == 1)
            {
                // No claim is sent while no pack id is set.
                if (buypackid == 0) return;
                CommonManager.Instance.openLoading(0.5f);
                StringBuilder sb = new StringBuilder();
                // The payload is built as {packId:N} with an unquoted key.
                sb.Append("{packId:");
                sb.Append(buypackid);
                sb.Append('}');

                ArrayList cmd = new ArrayList();
                cmd.Add(actInfo.id);
                cmd.Add(sb.ToString());

                LobbyManager.Instance.callRemote("getActReward", cmd);
            }
        }

        public void Start()
        {
            infoinit();
            refreshTime();
            refresh();
        }
        void infoinit()
        {
            // Runs once: OnEnable and Start both call it, and an already set actInfo skips the
            // lookup and the lucky-info request.
            if (actInfo != null) return;
            TplActivityList templist = TplManager.Instance.getActivityListByID(ActID);
            actInfo = TplManager.Instance.getActivityInfo()[templist.activity[0]];
            buypackid = actInfo.packId[0];
            activityProxy = LobbyManager.Instance.activityProxy;
            // Date-range prefix for the countdown, giving month and day of start and end.
            timeHead = actInfo.startTime.ToString("MM月dd日") + '-' + actInfo.endTime.ToString("MM月dd日") + ' ';
            Debug.Log("actInfo.pool " + actInfo.pool + actInfo.name);
            // Only activities with a nonzero pool ask the server for lucky info, whose reply
            // arrives as onGetWeaponTreasureLuckyInfo.
            if (actInfo.pool != 0)
            {
                ArrayList cmd = new ArrayList { actInfo.id };
                LobbyManager.Instance.callRemote("getWeaponTreasureLuckyInfo", cmd);
            }
        }
        public void OnEnable()
        {
            // ActID 0 means not configured yet, so an enable before setup draws nothing.
            if (ActID == 0) return;
            infoinit();
            refreshTime();
            refresh();
        }

        public void Update()
        {
            deltaT += Time.deltaTime;
            if (deltaT > 0.99f)
            {
                deltaT = 0f;
                refreshTime();
            }
        }

        void refreshTime()
        {
            DateTime endtime = actInfo.endTime;
            DateTime regday = LobbyTimeManager.Instance.getServerTime();
            TimeSpan ts = endtime - regday;
            // Under half a second left counts as ended: the text changes, state is reset and
            // refresh redraws the buttons from the proxy.
            if (ts.TotalSeconds < 0.5)
            {
                Hour.text = "活动已结束";
                state = 0;
                refresh();
                return;
            }
            // While the proxy tracks this activity in everyDayRecharge, it is rechecked on each
            // tick.
            if (actInfo != null && activityProxy.everyDayRecharge.ContainsKey(actInfo.id))
            {
                activityProxy.checkEveryRechargeGift(actInfo.id);
            }

            // Only the Hours component is shown, so whole days drop out: 1 day 3 h 5 min 9 s
            // prints 3, 5 and 9.
            Hour.text = timeHead + string.Format(varString, ts.Hours, ts.Minutes, ts.Seconds);
        }

        void refresh()
        {
            LobbyManager.Instance.activityProxy.checkEveryRechargeGift(actInfo.id);
            state = 0;
            // The reset to 0 is replaced at once by the proxy's state.
            state = LobbyManager.Instance.activityProxy.getActivityState(actInfo.id);
            buyBtn.interactable = (state != 2);
            for (int i = 0; i < 3; i++)
                buyBtn.transform.GetChild(i).gameObject.SetActive(i == state);

            // With more than one pack, each pack gets its own avatarN button that sets buypackid
            // and claims it. These buttons show only in state 1, and the main button is hidden in
            // that state.
            if (actInfo.packId.Count > 1)
            {
                for (int i = 0; i < actInfo.packId.Count; i++)
                {
                    Button temp_buyButton = transform.Find("avatar" + i).GetComponent<Button>();
                    // Local copy so that each closure keeps its own pack id.
                    int packidtemp = actInfo.packId[i];
                    temp_buyButton.onClick.RemoveAllListeners();
                    temp_buyButton.onClick.AddListener(delegate
                    {
                        buypackid = packidtemp;
                        buyClick();
                    });
                    temp_buyButton.gameObject.SetActive(state == 1);
                    int temptid = 0;
                    // Three fixed pack ids map to avatar tids; owning a permanent type 2 avatar
                    // with that tid disables the pack's button and shows its child 1.
                    if (packidtemp == 10126) temptid = 1; else if (packidtemp == 10127) temptid = 8; else if (packidtemp == 10128) temptid = 19;
                    if (temptid > 0)
                        foreach (var pair in LobbyManager.Instance.userInfo.avatars)
                        {
                            if (pair.Value.expiredTime == 0 && pair.Value.type == 2 && pair.Value.tid == temptid)
                            {
                                temp_buyButton.interactable = false;
                                temp_buyButton.transform.GetChild(0).gameObject.SetActive(false);
                                temp_buyButton.transform.GetChild(1).gameObject.SetActive(true);
                                break;
                            }
                        }
                }
                buyBtn.gameObject.SetActive(state != 1);
            }
        }

        void setLuckyText()
        {
            ArrayList array = LobbyManager.Instance.activityProxy.getLuckyList(actInfo.id);
            StringBuilder sb = new StringBuilder();
            if (array.Count > 0)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    LogWeaponTreasureLuckyBean bean = array[i] as LogWeaponTreasureLuckyBean;
                    if (bean.kind == 1)
                    {
                        // duration is in seconds and 0 means permanent; 7200 prints 2 with the
                        // hour suffix, and integer division drops any remainder.
                        string name = bean.duration == 0 ? "(永久)" : (bean.duration / 3600 + "小时");
                        if (TplManager.Instance.getShopWeapon()[bean.tid] != null)
                            sb.Append(bean.charName + " <color=#EA826FFF> 获得</color>" +
                                "<color=#FBA403FF>" + TplManager.Instance.getShopWeapon()[bean.tid].name + name + "</color>     ");
                    }
                    else if (bean.kind == 3)
                    {
                        TplShopStuffItem temp = TplManager.Instance.getShopStuffItem()[bean.tid];
                        sb.Append(bean.charName + " <color=#EA826FFF> 获得</color>" +
                            "<color=#FBA403FF>" + temp.name + "x" + temp.num * bean.num + "</color>     ");
                    }
                }
                sb.Append(sb.ToString());
                Debug.Log(sb.ToString());
            }
            // The node is found, filled and set moving only while scrollText is unset; later calls
            // leave the shown text and the tween alone.
            if (scrollText == null)
            {
                scrollText = transform.Find("scrollText/Text");
                if (scrollText == null)
                    return;

                var temptext = scrollText.GetComponent<Text>();
                temptext.text = sb.ToString();

                float lengthtetx = temptext.preferredWidth / 2;
                float lengthrect = (scrollText.parent as RectTransform).sizeDelta.x;
                // Moves left to minus half the preferred width minus the strip width at speed
                // units per second: 800-wide text in a 400 strip goes to -800 over 8 s, then
                // doover takes over.
                temptext.rectTransform.DOAnchorPosX(-lengthtetx - lengthrect, (lengthtetx + lengthrect) / speed, false).OnComplete(doover);
            }
        }

        /// <summary>
        /// Scroll speed in anchored units per second, used by both tweens.
        /// </summary>
        private float speed = 100;

        void doover()
        {
            RectTransform rectText = scrollText as RectTransform;

            float lengthtetx = rectText.sizeDelta.x / 2;
            float lengthrect = (scrollText.parent as RectTransform).sizeDelta.x;
            // Restarts one strip width left of the anchor and repeats the run 100000 times, with
            // the duration based on half the rect's width only.
            rectText.anchoredPosition3D = Vector3.left * lengthrect;
            rectText.DOAnchorPosX(-lengthtetx - lengthrect, (lengthtetx) / speed, false).SetLoops(100000);
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
            EventBehavior.ClearEvent(this);
        }

        void eventHandler(string name, object args)
        {
            // Events are ignored while the panel is inactive; OnEnable redraws instead.
            if (!gameObject.activeSelf) return;

            if (name == "onGetEverydayRechargeActInfo")
            {
                refresh();
            }
            else if (name == "onChangeUserPayCountAndLastPayTime")
            {
                refresh();
            }
            else if (name == "onGetActReward")
            {
                refresh();
            }
            else if (name == "onGetWeaponTreasureLuckyInfo")
            {
                setLuckyText();
            }
        }
    }
}
