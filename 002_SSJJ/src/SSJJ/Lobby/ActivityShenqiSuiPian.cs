/*
 * Drives an activity panel with two reward buttons: a login reward (activity 739) and an
 * online-time reward spread over six tiers (activities 740 to 745). Every frame Update polls
 * LobbyManager's activityProxy. It redraws today's online time (capped at 60) as text and an eased
 * bar, enables each button and its red icon while something is claimable, and counts claimed
 * tiers. Button clicks send getActReward calls to the server. eventHandler marks rewards claimed
 * when replies arrive and pops a message after matching purchases. The handler is subscribed in
 * Awake and removed in OnDestroy.
 */
using Loader;
using Loader.Model;
using SSJJ;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
namespace SSJJ.Lobby
{
    public class ActivityShenqiSuiPian : MonoBehaviour
    {
        private bool flagSandanHero = false;
        public int Act0 = 739;
        /// <summary>
        /// Last value read from activityProxy; showRestTime redraws the text and bar only when it
        /// changes.
        /// </summary>
        private int todayOnlineTime = 0;

        public LobbyScene Scene;

        private Button LoginFreeBtn;//注册领取
        private Button onlineFreeBtn;
        private Button suipianbuyBtn;//碎片购买
        private GameObject MainSuipianBg;
        private Toggle buyToggle;
        /// <summary>
        /// Filled in Start from activity info key 739; the login button and the claimed checks read
        /// its id.
        /// </summary>
        private TplActivity acts0;

        /// <summary>
        /// Online-time tiers for activity keys 740 to 745, filled in Start.
        /// </summary>
        private TplActivity[] actslist = new TplActivity[6];
        public System.DateTime OpenDay;

        Text restTime;

        public Image taskScoreBar;
        /// <summary>
        /// Target fill shared by every running setProgress1 coroutine.
        /// </summary>
        private float progressDes1 = 0;

        /// <summary>
        /// First child of the score bar, placed along the bar by setFlashPos1.
        /// </summary>
        private RectTransform progressFlash1;

        Text buyTimesText;

        private Button closeBtn;
        public void Awake()
        {
            LoginFreeBtn = ObjectUtility.FindComponent<Button>("LoginFreeBtn");
            onlineFreeBtn = ObjectUtility.FindComponent<Button>("onlineFreeBtn");
            MainSuipianBg = ObjectUtility.FindObject("MainSuipianBg");
            suipianbuyBtn = ObjectUtility.FindComponent<Button>("suipianbuyBtn");
            closeBtn = ObjectUtility.FindComponent<Button>("CloseSuipain");
            closeBtn.image.SetNativeSize();

            buyToggle = ObjectUtility.FindComponent<Toggle>("suipianToggle");
            // The listener is attached before isOn is assigned, so that assignment can call
            // ToggleChange, which writes back the same value.
            buyToggle.onValueChanged.AddListener(ToggleChange);
            buyToggle.isOn = LobbyManager.Instance.buseMoneyToSuipian;
            restTime = ObjectUtility.FindComponent<Text>("suipianscoreText");

            taskScoreBar = ObjectUtility.FindComponent<Image>("suipianScoreBar");
            progressFlash1 = taskScoreBar.transform.GetChild(0).GetComponent<RectTransform>();

            buyTimesText = ObjectUtility.FindComponent<Text>("suipianTimesText");

            Manager.EventManager.Instance.Event += eventHandler;
            // acts0 is read when the button is clicked, after Start has set it.
            LoginFreeBtn.onClick.AddListener(() => { getReward(acts0.id); });

            onlineFreeBtn.onClick.AddListener(() =>
            {
                getOnlineRewards();
            });

            suipianbuyBtn.onClick.AddListener(suipianBuyOnClick);

            closeBtn.onClick.AddListener(() =>
            {
                MainSuipianBg.SetActive(false);
                // Closing hides only the panel background and then runs the artifact proxy's
                // check.
                SSJJ.Manager.LobbyManager.Instance.artifactProxy.Check();
            });

        }

        void ToggleChange(bool bol)
        {
            LobbyManager.Instance.buseMoneyToSuipian = bol;
        }

        private void suipianBuyOnClick()
        {
            Scene.showBuyConfirmPanel(284, 3);
        }

        // Use this for initialization
        public void Start()
        {
            acts0 = TplManager.Instance.getActivityInfo()[739];

            for (int i = 0; i < 6; i++)
            {
                actslist[i] = TplManager.Instance.getActivityInfo()[740 + i];
            }
            // Shows the text with 0 until showRestTime sees a different online time.
            restTime.text = string.Format(getStr(3407), 0);
        }

        // Update is called once per frame
        public void Update()
        {
            showRestTime();
            showBuyTimes();
        }

        void showRestTime()
        {
            // Nothing is polled while the panel background is hidden.
            if (!MainSuipianBg.gameObject.activeSelf)
                return;

            if (todayOnlineTime != LobbyManager.Instance.activityProxy.todayOnlineTime)
            {
                Debug.Log("showRestTime!!&&## " + todayOnlineTime);
                todayOnlineTime = LobbyManager.Instance.activityProxy.todayOnlineTime;
                // Capped at 60: a value of 75 shows 60 with a full bar, and 30 fills half the bar.
                restTime.text = string.Format(getStr(3407), todayOnlineTime>60?60:todayOnlineTime);
                moveProgress1((todayOnlineTime > 60 ? 60 : todayOnlineTime) / 60f);
            }

            // OnlineTimeActInfos maps an activity id to whether it is claimed. The button and red
            // icon are enabled while the reward is unclaimed and are changed only when they differ
            // from that state.
            if (LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(acts0.id) && LoginFreeBtn.interactable != !LobbyManager.Instance.activityProxy.OnlineTimeActInfos[acts0.id])
            {
                LoginFreeBtn.interactable = !LobbyManager.Instance.activityProxy.OnlineTimeActInfos[acts0.id];
                LoginFreeBtn.transform.FindChild("redIcon").gameObject.SetActive(!LobbyManager.Instance.activityProxy.OnlineTimeActInfos[acts0.id]);
            }

            bool flag = false;
            // A tier is claimable once the online time reaches it and it is not marked claimed; a
            // missing entry counts as unclaimed. The scan stops at the first claimable tier.
            for (int i = 5; i >= 0; i--)
            {
                if (todayOnlineTime >= actslist[i].onlineTime && (!LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(actslist[i].id)||!LobbyManager.Instance.activityProxy.OnlineTimeActInfos[actslist[i].id]))
                {
                    flag = true;
                    break;
                }
            }
            if (onlineFreeBtn.interactable != flag)
            {
                onlineFreeBtn.interactable = flag;
                onlineFreeBtn.transform.FindChild("redIcon").gameObject.SetActive(flag);
                Debug.Log("onlineFreeBtn.interactable :" + (onlineFreeBtn.interactable?"1":"0"));
            }
        }

        public bool getActBtnInteractable()
        {

            
            bool flagLogin = false;
            bool flagOnline = false;

            // flagLogin is set only while LoginFreeBtn's state differs from the unclaimed state.
            // Once showRestTime has synced the button, the result depends on the online tiers
            // alone.
            if (LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(acts0.id) && LoginFreeBtn.interactable != !LobbyManager.Instance.activityProxy.OnlineTimeActInfos[acts0.id])
            {
                flagLogin = !LobbyManager.Instance.activityProxy.OnlineTimeActInfos[acts0.id];
            }

            for (int i = 5; i >= 0; i--)
            {
                if (todayOnlineTime >= actslist[i].onlineTime && (!LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(actslist[i].id)||!LobbyManager.Instance.activityProxy.OnlineTimeActInfos[actslist[i].id]))
                {
                    flagOnline = true;
                    break;
                }
            }

            return flagLogin ? true: flagOnline;
        }

        /// <summary>
        /// Each call starts another coroutine without stopping earlier ones; all of them chase the
        /// same progressDes1.
        /// </summary>
        private void moveProgress1(float fillAmount)
        {
            progressDes1 = fillAmount;
            this.StartCoroutine(setProgress1());
            UnityEngine.Debug.Log("moveProgress" + progressDes1);
        }

        IEnumerator setProgress1()
        {
            while (true)
            {
                // Moves a frame-scaled fraction of the gap toward the target, plus a small nudge
                // so progress continues as the gap shrinks; stops within 0.001 of it.
                float cur = Mathf.Lerp(taskScoreBar.fillAmount, progressDes1, Time.deltaTime * 2) + 0.0002f;
                taskScoreBar.fillAmount = cur;
                setFlashPos1(cur);
                if (Mathf.Abs(cur - progressDes1) < 0.001)
                    yield break;
                yield return null;
            }
        }

        private void setFlashPos1(float fillAmount)
        {
            // Full fill puts the flash 910 units along the bar, and 0.5 puts it at 455.
            float posX = 910 * fillAmount;
            progressFlash1.anchoredPosition3D = new Vector3(posX, 0, 0);
        }

        private void getReward(int id)
        {
            Debug.Log("getReward id " + id);
            ArrayList para = new ArrayList();
            // -1 means no reward; any other id is sent to the server with an empty second
            // argument.
            if (id != -1)
            {
                para.Add(id);
                para.Add("");
                LobbyManager.Instance.callRemote("getActReward", para);
            }
        }

        private void getOnlineRewards()
        {
            int id = 0;
            // Scans from the lowest tier, so each click claims only the smallest reached,
            // unclaimed tier; id stays 0 when there is none.
            for (int i = 0; i < 6; i++)
            {
                if (todayOnlineTime >= actslist[i].onlineTime && (!LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(actslist[i].id) || !LobbyManager.Instance.activityProxy.OnlineTimeActInfos[actslist[i].id]))
                {
                    id = actslist[i].id;
                    Debug.Log("getReward id " + id);
                    break;
                }
            }
                ArrayList para = new ArrayList();
            if (id != 0)
            {
                para.Add(id);
                para.Add("");
                LobbyManager.Instance.callRemote("getActReward", para);
            }
        }

        private bool checkEnoughMoney(int times)
        {
            // Each time costs 10, so three times needs at least 30 money.
            if (LobbyManager.Instance.userInfo.money < times * 10)
                return false;
            
            return true;
        }

        public void OnDestroy()
        {
            Manager.EventManager.Instance.Event -= eventHandler;
        }

        private void showBuyTimes()
        {
            int times = 0;
            for (int i = 0; i < 6; i++)
            {
                // Counts tiers that are reached and explicitly marked claimed; unlike the
                // claimable checks, a missing entry counts as not claimed here.
                if (todayOnlineTime >= actslist[i].onlineTime && (LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(actslist[i].id) && LobbyManager.Instance.activityProxy.OnlineTimeActInfos[actslist[i].id]))
                {
                    times++;
                }
            }

            buyTimesText.text = string.Format(getStr(3385),times);
        }

        private void eventHandler(string name, object args)
        {
            ArrayList arr = null;
            if (name == "onGetActTreasureReward")
            {
                arr = args as ArrayList;
            }

            if (name == "onGetActReward")
            {
                arr = args as ArrayList;
                // Expects the type at index 0 and the activity id at index 2; only type 1 marks
                // the reward claimed, which the next showRestTime picks up.
                int type = (int)arr[0];
                int id = (int)arr[2];
                if (type == 1)
                    LobbyManager.Instance.activityProxy.OnlineTimeActInfos[id] = true;
            }
            else if (name == "buySucceed")
            {
                int[] opt = args as int[];
                // Acts only when element 0 is 129 and element 4 is 3. Element 3 picks the shop
                // entry, and element 2 picks which of its time fields is shown.
                if (opt[4] == 3 && opt[0] == 129)
                {
                    int shopId = opt[2];
                    ShopInfo info = TplManager.Instance.getTplShopInfosById(opt[3]);
                    string start = "";
                    // Shop ids outside 1 to 6 leave start empty, so the message is formatted with
                    // an empty value.
                    switch (shopId)
                    {
                        case 1:
                            start = info.time1.ToString();
                            break;
                        case 2:
                            start = info.time2.ToString();
                            break;
                        case 3:
                            start = info.time3.ToString();
                            break;
                        case 4:
                            start = info.time4.ToString();
                            break;
                        case 5:
                            start = info.time5.ToString();
                            break;
                        case 6:
                            start = info.time6.ToString();
                            break;
                    }

                    CommonManager.Instance.popWord(string.Format(getStr(3390), start), "red", 2f);
                }
            }
        }

        private string getStr(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }
    }
}
