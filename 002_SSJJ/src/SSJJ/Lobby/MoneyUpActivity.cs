/*
 * Runs a lobby panel where the player spends coins on a series of activity tiers. It takes six
 * tier ids from the activity template, picks the first tier with no recorded joins, and shows that
 * tier's price and a countdown. Pressing the button sends a remote reward request. Server replies
 * come back through EventManager into eventHandler. A reward reply starts CallBackInfo, which
 * spins five digit reels with DOTween, shakes the bowl image and waits for the reels to settle,
 * then shows a notice and moves on to the next tier. A lucky-list reply fills a scrolling text
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SSJJ.Model;
using SSJJ.Manager;
using DG.Tweening;
using System;
using Loader;
namespace SSJJ.Lobby
{
    public class MoneyUpActivity : MonoBehaviour
    {
        private int defaultRet = 1;
        private int gold = 0;
        public int ActID = 25;
        private int actlevel=5;
        private bool IsOver=false;      
         private bool resetList = false;
        /// <summary>
        /// Replaced in Awake by the preferred height of a one-line text, and used as the scroll
        /// step per line.
        /// </summary>
        private float FontSizeHeight = 16.2896f;
        private int allMoneyCount = 0;
        private float deltaT = 0;
        private bool TimeOver = false;
        private bool debugGoGoGo = true;
        /// <summary>
        /// Height of one digit glyph in the reel strip; moveToStop uses it to work out where each
        /// reel halts.
        /// </summary>
        private float numberHeight = 63.158f;
        /// <summary>
        /// Once true, a reel that finishes a spin goes to its stopping sequence instead of spinning
        /// again.
        /// </summary>
        private bool CallBackOK = false;
        /// <summary>
        /// Set by reel 0 when its stop sequence is built; CallBackInfo polls it before its fixed
        /// wait.
        /// </summary>
        private bool AniStop = false;
        private Text btnText;
        private Button buyButton;
        private Transform RewardList;
        private Text restTime;
        private Text resultText;
        private Text needMoneyText;
        private float MaskHeight;
        private Text MoveText;
        private Text MoveTextCopy;
        GameObject NumberGoGoGo;
        GameObject JuBaoPen;
        GameObject JuBaoPenFX;
        Image MoneyIcons;
        Image JuBaoPenImg;
        Transform[] numberList;
        ActivityProxy activityProxy;
        TplActivity actInfos;
        StringBuilder sbscroll;
        Sequence JuBaoPenImgSequence;
        int[] RewardMoney;
        /// <summary>
        /// Looks up children by fixed names, so a renamed child throws when its component is
        /// fetched. The event subscription is removed in OnDestroy.
        /// </summary>
        public void Awake()
        {
            buyButton = transform.Find("buyButton").GetComponent<Button>();
            buyButton.onClick.AddListener(buyButtonClick);
            restTime = transform.Find("resetTime").GetComponent<Text>();
            Transform t = transform.Find("baoxiang");
            needMoneyText = transform.Find("needMoney").GetComponent<Text>();
            resultText = t.Find("resultText").GetComponent<Text>();
            resultText.enabled = false;
            t = transform.Find("NumberGoGoGo");
            NumberGoGoGo = t.gameObject;
            numberList = new Transform[5];
            t = t.GetChild(0);
            // The digits 0 to 9 appear twice, so a reel scrolled past 9 still shows digits.
            string str0 = "0\n1\n2\n3\n4\n5\n6\n7\n8\n9\n0\n1\n2\n3\n4\n5\n6\n7\n8\n9";
            for (int i = 0; i < 5; i++)
            {
                numberList[i] = t.GetChild(i);
                numberList[i].GetComponent<Text>().text = str0;
            }
            RectTransform mask = transform.Find("showlist") as RectTransform;
            MaskHeight = mask.sizeDelta.y;
            MoveText = mask.GetChild(0).GetComponent<Text>();
            MoveTextCopy = MoveText.transform.GetChild(0).GetComponent<Text>();
            // A single space lets preferredHeight measure exactly one line for FontSizeHeight.
            MoveText.text = " ";
            FontSizeHeight = MoveText.preferredHeight;
            NumberGoGoGo.gameObject.SetActive(false);
            JuBaoPen = transform.Find("jubaopen").gameObject;
            JuBaoPenFX = JuBaoPen.transform.GetChild(0).gameObject;
            JuBaoPenFX.SetActive(false);
            MoneyIcons = JuBaoPen.transform.Find("manygold").GetComponent<Image>();
            JuBaoPenImg = JuBaoPen.transform.Find("jubaopenimg").GetComponent<Image>();
            // The coin icons start fully transparent; moveToStop fades them in when reel 4 stops.
            MoneyIcons.color = new Color(1, 1, 1, 0);

            EventManager.Instance.Event += eventHandler;
        }
        /// <summary>
        /// Order matters: getNowAct needs activityProxy and sets actInfos, which the three calls
        /// after it read.
        /// </summary>
        public void Start()
        {
            GetInfos();              
            activityProxy = LobbyManager.Instance.activityProxy;
            getNowAct();
            showCurrentState();
            showInfos();
            showRestTime();
        }
        private void setLuckyText()
        {

            TplActivityList tpa = TplManager.Instance.getActivityListByID(ActID);
            ArrayList arr = LobbyManager.Instance.activityProxy.getLuckyList(tpa.activity[0]);
            sbscroll = new StringBuilder();
            if (arr.Count > 0)
            {

                for (int i = 0; i < arr.Count; i++)
                {
                    LogWeaponTreasureLuckyBean bean = arr[i] as LogWeaponTreasureLuckyBean;
                    sbscroll.Append(bean.charName);
                    sbscroll.Append("获得<color=#FBA403FF>");
                    // The multiplier is num/30. For num 60, a is 2.0 with no fraction, so integer
                    // division prints 2. For num 45, a is 1.5, so F1 prints 1.5.
                    float a = (1f * bean.num) / 30;
                    if (a - Mathf.Floor(a) < 0.01)
                        sbscroll.Append(string.Format("{0}倍", bean.num / 30));
                    else
                        sbscroll.Append(string.Format("{0:F1}倍", 1f * bean.num / 30));
                    sbscroll.Append("</color>");
                    sbscroll.Append("额外黄金");
                    if (i != arr.Count)
                        sbscroll.Append("\n");

                }
                MoveText.text = sbscroll.ToString();
                MoveText.rectTransform.anchoredPosition3D = Vector3.zero;
                float height = MoveText.preferredHeight;
                // Text that fits inside the mask stays still with the copy hidden; otherwise the
                // copy, a child of MoveText, moves with it while MoveTween scrolls.
                if (height < MaskHeight)
                {
                    MoveTextCopy.enabled = false; ;
                    return;
                }
                else
                {
                    MoveTextCopy.text = MoveText.text;
                    MoveTextCopy.enabled = true;
                    MoveTween();
                }
            }
        }
        /// <summary>
        /// Waits 3 s, then eases the text up one line over 0.5 s, and repeats itself through
        /// OnComplete. Once y is within 1 unit of the full text height, it snaps back to zero
        /// first. With a height of 81.4 and a step of 16.29, the reset happens after five steps.
        /// </summary>
        private void MoveTween()
        {
            var trans = MoveText.rectTransform;
            if (Mathf.Abs(MoveText.preferredHeight - trans.anchoredPosition3D.y) < 1)
            {                  
                trans.anchoredPosition3D = Vector3.zero;
            }
            trans.DOAnchorPosY(trans.anchoredPosition3D.y + FontSizeHeight, 0.5f).SetEase(Ease.InOutCubic).SetDelay(3).OnComplete(MoveTween);
        }
        /// <summary>
        /// Requests the lucky list for the first tier; the reply arrives as
        /// onGetWeaponTreasureLuckyInfo.
        /// </summary>
        private void GetInfos()
        {
            TplActivityList tpa = TplManager.Instance.getActivityListByID(ActID);
            ArrayList ary = new ArrayList();
            ary.Add(tpa.activity[0]);
            LobbyManager.Instance.callRemote("getWeaponTreasureLuckyInfo", ary);
        }
        /// <summary>
        /// Walks the six tier ids and stops at the first one with zero joins, which becomes
        /// actlevel. Join counts of the tiers before it are summed into allMoneyCount. If all six
        /// are joined, IsOver stays true and actlevel keeps its earlier value, so actInfos still
        /// points at that tier.
        /// </summary>
        private void getNowAct()
        {
            allMoneyCount = 0;
            TplActivityList tpa = TplManager.Instance.getActivityListByID(ActID);
            int time = 0;
            IsOver = true;
            for (int i = 0; i < 6; i++)
            {
                time = activityProxy.JoinActivityTimes(tpa.activity[i]);
                if (time == 0)
                {                    
                    actlevel = i;
                    IsOver = false;
                    break;
                }
                allMoneyCount += time;
            }
            actInfos = TplManager.Instance.getActivityInfo()[tpa.activity[actlevel]];
        }
        /// <summary>
        /// Compares the local coin balance with the tier price before calling the server. The
        /// loading overlay opened here is closed in CallBackInfo after the reply passes its checks.
        /// </summary>
        private void buyButtonClick()
        {
            int moneyCount = LobbyManager.Instance.userInfo.money;
            if (moneyCount < actInfos.price)
            {
                LobbyManager.Instance.Scene.dontHavaEnoughMoney();  
                return;
            }
            CommonManager.Instance.openLoading(1);
            ArrayList ary = new ArrayList();
            ary.Add(actInfos.id);
            ary.Add("");
            LobbyManager.Instance.callRemote("getActReward", ary);
        }
        private void showInfos()
        {
            needMoneyText.enabled = true;
            int money = LobbyManager.Instance.userInfo.money;
            if (IsOver)
            {
                needMoneyText.text = "聚宝盆能量已全部用尽，祝您游戏愉快！";
                buyButton.gameObject.SetActive(false);
            }
            else
                needMoneyText.text = string.Format("本次开启条件：持有<color=#ffcc3d>{0}</color>金币", actInfos.price);
            int ret = 0;
            if (money >= actInfos.price)
            {
                ret = 1;
            }
            // A last tier that is already joined disables the button.
            if (activityProxy.JoinActivityTimes(actInfos.id) > 0 && actlevel == 5)
            {
                buyButton.interactable = false;
                ret = 2;
            }
        }
        /// <summary>
        /// Acts only after the end time has passed: it disables the button, labels its third child
        /// with the ended text and shows only that child.
        /// </summary>
        private void showCurrentState()
        {
            TplActivity tp = this.actInfos;
            int id = tp.id;
            int showIndex = 0;
            if (TimeOver)
            {
                showIndex = 2;
                buyButton.interactable = false;
                buyButton.transform.GetChild(2).GetComponent<Text>().text = getStr(3100);
                for (int i = 0; i < 3; i++)
                {
                    buyButton.transform.GetChild(i).gameObject.SetActive(i == showIndex);
                }
            }            
        }

        /// <summary>
        /// Throttles the countdown refresh to about twice per second.
        /// </summary>
        public void Update()
        {
            deltaT += Time.deltaTime;
            if (deltaT > 0.5f)
            {
                deltaT = 0;
                showRestTime();
            }
        }
        private void showRestTime()
        {
            if (restTime == null)
                return;

            // Uses server time, so the countdown does not depend on the device clock.
            DateTime now = LobbyTimeManager.Instance.getServerTime();
            TimeSpan t = (actInfos.endTime - now);
            // Under half a second counts as ended, and the button state is refreshed on every tick
            // after that.
            if (t.TotalSeconds < 0.5f)
            {
                restTime.text = getStr(2938);
                TimeOver = true;
                showCurrentState();
                return;
            }
            TimeOver = false;
            StringBuilder sb = new StringBuilder();
            sb.Append(getStr(2183));
            sb.Append(" <color=#FECA39FF>");
            // Prints the TimeSpan components separately, so 1 day 2 h 3 min 4 s shows as 1, 2, 3
            // and 4, each with its label.
            sb.Append(t.Days); sb.Append(LanguageManager.GetString(437));
            sb.Append(t.Hours); sb.Append(LanguageManager.GetString(547));
            sb.Append(t.Minutes); sb.Append(getStr(125));
            sb.Append(t.Seconds); sb.Append(getStr(551));
            sb.Append("</color>");
            restTime.text = sb.ToString();
        }
        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }
        
        /// <summary>
        /// para holds [0] a result code, [1] a dash-separated string whose third field is the extra
        /// coin amount, and [2] a template id. For "a-b-120", needed is 120.
        /// </summary>
        IEnumerator CallBackInfo(ArrayList para)
        {
         
                int ret = (int)para[0];
                string str = para[1] as string;
                int index = (int)para[2];
                if (ret == 1)
                {
                    TplActivity tpa = TplManager.Instance.getActivityInfo()[index];
                    // Only type 52 templates with a non-empty result string go on to the
                    // animation.
                    if (tpa.type != 52 || string.IsNullOrEmpty(str))
                    {
                        yield break;
                    }
                    string[] str1 = str.Split('-');
                    int needed = Convert.ToInt32(str1[2]);

                    // changeResult starts the reels before CallBackOK is set, so each reel spins
                    // at least once (1.3 s). paserInt runs in the same frame, so RewardMoney is
                    // filled before any MoveBack reads it.
                    changeResult();
                    CallBackOK = true;
                    // The reels show price plus extra. With price 100 and needed 120 they show
                    // 220, read as 0,0,2,2,0.
                    paserInt(needed + tpa.price);
     
                    CommonManager.Instance.closeLoading();
                    NumberGoGoGo.SetActive(true);
                    JuBaoPenFX.SetActive(true);
                    buyButton.gameObject.SetActive(false);
                    needMoneyText.enabled = false;
                    activityProxy.activityIds[tpa.id] = needed;
                    // AniStop becomes true when reel 0's stop is only scheduled. Reel 0 then still
                    // runs for about 3.81 s, which the 4.5 s wait covers.
                    while (!AniStop)
                        yield return null;
                    AniStop = false;
                    yield return new WaitForSeconds(4.5f);                   

                    JuBaoPenImgSequence.Kill(false);
                    MoneyIcons.color = new Color(1, 1, 1, 0);
                    string str2 =string.Format("你将持有的{1}金币放入聚宝盆中，\n聚宝盆剧烈摇晃，喷涌出{0}金币", needed + tpa.price, tpa.price);
                    // With needed 120 and price 100, rate is 1.2, above 1.01, so the bonus line is
                    // added.
                    float rate = (1f * needed) / tpa.price;
                    if (rate > 1.01)
                    {
                        str2 += string.Format("\n<color=red>恭喜您中得大奖，获得{0}倍额外金币</color>", rate);
                    }
                    CommonManager.Instance.openNotify(str2);
                    buyButton.gameObject.SetActive(true);
                    if (debugGoGoGo)
                    NumberGoGoGo.SetActive(false);
                    JuBaoPenFX .SetActive(false);
                    // Recomputes the tier, so the panel moves on to the next unjoined tier.
                    getNowAct();
                    showInfos();
                }
        }

        /// <summary>
        /// Starts each reel staggered by index. It also replaces any earlier bowl shake: one
        /// rotation to 1 degree, then a yoyo between 1 and -1 for 10000 loops, which CallBackInfo
        /// kills once the notice is ready.
        /// </summary>
        void changeResult()
        {        
            for (int i = 0; i < 5; i++)
            {
                int index = i;
                moveNormalSpeed(numberList[i], index);
            }
            if (JuBaoPenImgSequence != null)
                JuBaoPenImgSequence.Kill(false);
            JuBaoPenImgSequence = DOTween.Sequence();
            JuBaoPenImgSequence.Append(JuBaoPenImg.transform.DOLocalRotate(new Vector3(0, 0, 1), .08f));
            JuBaoPenImgSequence.Append(JuBaoPenImg.transform.DOLocalRotate(new Vector3(0, 0, -1), .13f).SetLoops(10000, LoopType.Yoyo));
        }
        private void OnGUIX()
        {
            if (GUI.Button(new Rect(0, 10, 100, 30), "滚动条自动隐藏"))
            {                
                    NumberGoGoGo.gameObject.SetActive(debugGoGoGo);
                debugGoGoGo = !debugGoGoGo;
            }
        }
        /// <summary>
        /// Fills the five slots from the right, one decimal digit each, so unused leading slots
        /// stay zero. 220 gives 0,0,2,2,0 and 0 gives all zeros. For six digits the loop returns
        /// once j drops below zero, so 123456 shows as 23456.
        /// </summary>
        private void paserInt(int number)
        {
            int j = 5;
            RewardMoney = new int[5];
            while(number != 0)
            {
                j -= 1;
                if (j < 0)
                    return;
                RewardMoney[j] = number % 10;
                number = number / 10;
            }
        }
        /// <summary>
        /// Places reel id at id*100 and scrolls it 644 units down over 1.3 s. MoveBack then decides
        /// whether to spin again or stop.
        /// </summary>
        void moveNormalSpeed(Transform t, int id)
        {
            t.localPosition = new Vector3(t.localPosition.x, id * 100, 0);
            t.DOLocalMoveY(id * 100 - 644, 1.3f).OnComplete(delegate { MoveBack(id); });
        }
        void MoveBack(int i)
        {
            if (CallBackOK)
            {
                moveToStop(numberList[i], i, RewardMoney[i]);
            }
            else
            {
                moveNormalSpeed(numberList[i], i);
            }
        }
        /// <summary>
        /// A digit d lands at -(9-d)*63.158 - 31.579, so d=2 gives -473.685. The reel first jumps
        /// to 618-id*100 and falls (5-id)*250 units over (5-id)*0.6 s, so reel 0 spins 3 s and reel
        /// 4 only 0.6 s. It then snaps to 150 above the target and eases down over 0.8 s.
        /// </summary>
        void moveToStop(Transform t, int id, int number)
        {
            Sequence series = DOTween.Sequence();
            number = 9 - number;
            float needY = -(number * numberHeight) - (numberHeight / 2);
            t.localPosition = new Vector3(t.localPosition.x, 618 - id * 100, 0);
            float posy = 618 - id * 100 - (5 - id) * 250;
            series.Append(t.DOLocalMoveY(posy, (5 - id) * 0.6f));
            series.Append(t.DOLocalMoveY(needY + 150, 0.01f));
            series.Append(t.DOLocalMoveY(needY , 0.8f).SetEase(Ease.OutSine));
            if(id == 0)
            {
                AniStop = true;
            }
            // The coin icons fade in over 2 s, starting when reel 4's stop is built.
            if (id == 4)
            {
                MoneyIcons.DOColor(Color.white, 2f);
            }
            
        }       
        /// <summary>
        /// Events are ignored while this GameObject is inactive, so replies that arrive then are
        /// not shown later.
        /// </summary>
        void eventHandler(string name, object args)
        {
            if (!gameObject.activeSelf) return;
            if (name == "onChangeUserPayCountAndLastPayTime")
            {
                getNowAct();
                showInfos();
            }
            else if (name == "onGetWeaponTreasureLuckyInfo")
            {
                setLuckyText();
            }
            else if (name == "onGetActReward")
            {               
                ArrayList arr = args as ArrayList;
                StartCoroutine(CallBackInfo(arr));
            }
        }       
        string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
    }
}
