/*
 * Runs a claim-one-weapon activity panel: three selectable items filled from the activity's pack
 * list, a claim button, and a countdown to the activity end. Awake finds the widgets, wires the
 * items to selectCurrent and the claim button to getReward, prebuilds the countdown format and
 * joins the event bus. Start resolves the template through ActID and then fills the images and
 * button state; currentActivityId is the id sent to the server and passed to the activity proxy.
 * Until the user has paid since the activity began, a claim opens the recharge panel. After that
 * it sends the selected pack index, and eventHandler refreshes the state from the reply.
 */
using System.Collections;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Loader;

namespace SSJJ.Lobby
{
    public class ActivityType29 : MonoBehaviour
    {
        public int currentActivityId; //当前活动Id
        public LobbyScene Scene; //主场景引用
        /// <summary>
        /// Starts false and is only set to false again on result -6, so getReward's recharge branch
        /// effectively follows openRecharge.
        /// </summary>
        private bool flag29;
        private Button getWeaponBtn01; //活动领取武器按钮
        private bool sendMessaage;
        private Text btnText;
        public int ActID = 29; //活动Id
        private Button item01;
        private Button item02;
        private Button item03;
        private GameObject Selected01;
        private GameObject Selected02;
        private GameObject Selected03;
        private Image Weapon01;
        private Image Weapon02;
        private Image Weapon03;
        /// <summary>
        /// Slot i shows pack i of the template's pack list, and the array holds three slots.
        /// </summary>
        Image[] weapons = new Image[3];
        private Text WeaponText01;
        private Text WeaponText02;
        private Text WeaponText03;
        Text[] weaponTexts = new Text[3];
        /// <summary>
        /// 1-based index of the selected item; it defaults to 1 to match Selected01 being shown in
        /// Awake, and is sent as packIndex.
        /// </summary>
        private int currentId = 1;
        private TplActivity currentActTpl;
        /// <summary>
        /// Stays true until showCurrentState finds a payment made after the activity start; nothing
        /// sets it back to true.
        /// </summary>
        private bool openRecharge = true;
        private string varString = "";
        public DateTime OpenDay;
        private DateTime tomorrow;
        private Text restTime;
        private float deltaT = 0;
        private TplActivityList actInfo;
        private TplActivity acts;
        public void Awake()
        {
            getWeaponBtn01 = ObjectUtility.FindComponent<Button>("getWeaponBtn");
            btnText = ObjectUtility.FindComponentInChild<Text>(getWeaponBtn01.transform, "Text");
            // The lambda reads currentId at click time, so the latest selection is claimed.
            getWeaponBtn01.onClick.AddListener(() =>
            {
                getReward(currentId);
            });

            Weapon01 = ObjectUtility.FindComponent<Image>("Weapon01");
            Weapon02 = ObjectUtility.FindComponent<Image>("Weapon02");
            Weapon03 = ObjectUtility.FindComponent<Image>("Weapon03");
            weapons[0] = Weapon01;
            weapons[1] = Weapon02;
            weapons[2] = Weapon03;
            WeaponText01 = ObjectUtility.FindComponent<Text>("WeaponText01");
            WeaponText02 = ObjectUtility.FindComponent<Text>("WeaponText02");
            WeaponText03 = ObjectUtility.FindComponent<Text>("WeaponText03");
            weaponTexts[0] = WeaponText01;
            weaponTexts[1] = WeaponText02;
            weaponTexts[2] = WeaponText03;

            item01 = ObjectUtility.FindComponent<Button>("item01");
            item01.onClick.AddListener(() =>
            {
                selectCurrent(1);
            });
            item02 = ObjectUtility.FindComponent<Button>("item02");
            item02.onClick.AddListener(() =>
            {
                selectCurrent(2);
            });
            item03 = ObjectUtility.FindComponent<Button>("item03");
            item03.onClick.AddListener(() =>
            {
                selectCurrent(3);
            });

            Selected01 = ObjectUtility.FindObject("Selected01");
            Selected02 = ObjectUtility.FindObject("Selected02");
            Selected03 = ObjectUtility.FindObject("Selected03");

            Selected01.SetActive(true);
            Selected02.SetActive(false);
            Selected03.SetActive(false);

            // Placeholders {0} to {3} take days, hours, minutes and seconds in showRestTime; the
            // string is built once and reused on each refresh.
            varString = getStr(2183) + " {0} " + getStr(437) + " {1} " + getStr(547) + " {2} " + getStr(125) + " {3} " + getStr(550);

            restTime = ObjectUtility.FindComponent<Text>("restTime");
            EventManager.Instance.Event += eventHandler;

        }

        /// <summary>
        /// Called by ActivityUI once ActID and currentActivityId are set; Start builds the panel
        /// from them on the next frame, so nothing more is needed here.
        /// </summary>
        public void inited()
        {
        }

        public void Start()
        {
            DateTime day = OpenDay.AddDays(1);
            tomorrow = new DateTime(day.Year, day.Month, day.Day);

            List<TplActivityList> activityList = TplManager.Instance.getActivityList();
            // Same lookup as in the other activity panels: the entry whose id equals ActID,
            // otherwise actInfo stays null and the next line throws.
            for (int i = 0; i < activityList.Count; i++)
            {
                if (activityList[i].id == ActID)
                {
                    actInfo = activityList[i];
                    break;
                }
            }

            acts = new TplActivity();
            acts = TplManager.Instance.getActivityInfo()[actInfo.activity[0]];

            // Slot images and names are filled before showCurrentState sets the button.
            showOppositeWeaponsImage(currentActivityId);

            showCurrentState();
            showRestTime();

        }

        public void Update()
        {
            deltaT += Time.deltaTime;
            if (deltaT > 0.99f)
            {
                deltaT = 0;
                showRestTime();
            }
        }

        /// <summary>
        /// Example: with item 2 selected and recharge no longer required, the request is
        /// [currentActivityId, "{\"packIndex\":2}"]. Callers pass currentId, which is 1 to 3, so
        /// the -1 guard does not stop them.
        /// </summary>
        private void getReward(int id)
        {

            if (!flag29 && openRecharge)//没有领取过活动
            {
                LobbyManager.Instance.Scene.openRechargeUIPanel();
                return;
            }
            else
                if (id != -1)
            {
                ArrayList arrList = new ArrayList();
                arrList.Add(currentActivityId);

                arrList.Add("{\"packIndex\":" + currentId + "}");
                LobbyManager.Instance.callRemote("getActReward", arrList);
                sendMessaage = true;
            }
        }

        /// <summary>
        /// Hides all three markers and shows the matching one; an Id outside 1 to 3 is still stored
        /// but leaves no marker shown.
        /// </summary>
        private void selectCurrent(int Id)
        {
            currentId = Id;
            Selected01.SetActive(false);
            Selected02.SetActive(false);
            Selected03.SetActive(false);
            switch (Id)
            {
                case 1:
                    Selected01.SetActive(true);
                    break;
                case 2:
                    Selected02.SetActive(true);
                    break;
                case 3:
                    Selected03.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The first type and tid of each shop pack locate a base item whose sprite and name fill
        /// the slot. The sprite is replaced only when the Unity object test finds it non-null, so
        /// the existing image stays otherwise.
        /// </summary>
        private void showOppositeWeaponsImage(int activityId)
        {
            List<int> packs = acts.packId;
            for (int i = 0; i < packs.Count; i++)
            {
                ShopPackInfo pack = TplManager.Instance.getShopPackByID(packs[i]);

                TplShopBase db = TplManager.Instance.getBaseInfoByTypeAndTid(pack.type[0], pack.tid[0]);

                Sprite img = db.sprite;
                if (img)
                {
                    weapons[i].sprite = img;
                }

                weaponTexts[i].text = db.name;
            }
        }
        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        private void showRestTime()
        {

            DateTime nowTime = LobbyTimeManager.Instance.getServerTime();

            TimeSpan Time = acts.endTime - nowTime;
            // Under half a second left shows a fixed language string; otherwise the prebuilt
            // format gets the TimeSpan parts, e.g. 2 days 5:07:09 fills 2, 5, 7, 9.
            if (Time.TotalSeconds < 0.5f)
            {
                restTime.text = getStr(2938);
            }
            else
                restTime.text = String.Format(varString, Time.Days, Time.Hours, Time.Minutes, Time.Seconds);

        }

        private void eventHandler(string name, object args)
        {
            // A payment-change event refreshes the state so a new payment can switch the button
            // from recharge to claim.
            if (name == "onChangeUserPayCountAndLastPayTime")
            {
                showCurrentState();
            }
            if (name == "onGetActReward")
            {
                ArrayList arrList = args as ArrayList;
                int ret = (int)arrList[0];
                string itemString = arrList[1] as string;
                int activityId = (int)arrList[2];
                Debug.Log("ret" + ret + "itemString" + itemString + "activityId" + activityId);
                // Result 1 refreshes the state, -6 clears flag29, and -2 and -3 show the two fixed
                // popups.
                if (ret == 1)
                {
                    showCurrentState();
                }

                if (ret == -6)
                {
                    flag29 = false;
                }
                if (ret == -2)
                {
                    CommonManager.Instance.popWordY("您已购买过本活动礼包", -100);
                }
                if (ret == -3)
                {
                    CommonManager.Instance.popWordY("本礼包只能领取一次", -100);
                }
            }

        }
        private void showCurrentState()
        {


            // With no record for this activity, a last payment time later than the activity start
            // (both as timestamps) means the claim can go ahead, so the recharge branch is turned
            // off.
            if (!LobbyManager.Instance.activityProxy.activityIds.ContainsKey(acts.id))
            {

                if (LobbyManager.Instance.userInfo.lastPayTime > LobbyTimeManager.Instance.ToTimestampDouble(acts.startTime))
                {
                    openRecharge = false;
                    btnText.text = getStr(366);
                }
            }
            // A record above zero means the reward is already claimed: the button is tinted grey,
            // its Button component is disabled, and the proxy marks currentActivityId with state
            // 2.
            if (LobbyManager.Instance.activityProxy.activityIds.ContainsKey(acts.id) && LobbyManager.Instance.activityProxy.activityIds[acts.id] > 0) //活动已领取过
            {
                btnText.text = getStr(1582);
                getWeaponBtn01.image.color = new Color(0.75f, 0.75f, 0.75f);
                getWeaponBtn01.enabled = false;
                ActivityProxy aProxy = LobbyManager.Instance.activityProxy;
                aProxy.setActivityState(currentActivityId, 2);
            }
        }

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
    }
}
