/*
 * Runs a level fund panel: a purchasable fund (the first activity of the ActID list) plus
 * per-level reward rows for the remaining activities. Start resolves the list and the proxy and
 * calls showInfos. showInfos reads participation and states from the activity proxy and rebuilds
 * the buy button, every row, the scroll position and the collected-total text. Claim results
 * arrive as "onGetActReward" events. CallBackInfo shows the coin gain and may remember an egg
 * index in Eggid. A later "PackPanelClose" event makes OpenEggs pop the matching egg panel, whose
 * mask action shows that egg's pack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ;
using SSJJ.Model;
using UnityEngine.UI;
using Loader;
using SSJJ.Data;
using SSJJ.Channel;

namespace SSJJ.Lobby
{
    /// <summary>
    /// 等级基金类
    /// </summary>
	public class LevelFund : MonoBehaviour
	{
        private UnityEngine.UI.Text btnText;
        private UnityEngine.UI.Button buyButton;
        private Transform RewardList;
        private UnityEngine.UI.Text TotalMoneyText;
        private UnityEngine.UI.Text resultText;
        private UnityEngine.UI.Text needMoneyText;
        private UnityEngine.UI.Text TitleText;
        private RectTransform ListContent;
        private Transform EggPanel;//宝箱跳出的面板
        private Transform EggAvatar;
        private Text EggDescription;
        private Text EggButtomText;
        private Material GreyUI;//点击后的材质 


        /// <summary>
        /// Cached in Start; hasBuyBiboFund, showInfos and refreshData rely on it being set first.
        /// </summary>
        private ActivityProxy activityProxy;     
        private TplActivity baseActInfo;//配表的活动ID
        /// <summary>
        /// Entry 0 is the fund itself. Entry i (i ≥ 1) is the reward row at ListContent child i−1,
        /// and OpenEggs also indexes it by Eggid.
        /// </summary>
        private TplActivityList ListInfo;//配表的活动ID
        /// <summary>
        /// Set by OpenEggs and read later by OpenEggReward, so it holds the pack of the last egg
        /// opened.
        /// </summary>
        private int packid;
        public void Awake()
        {
            buyButton = transform.Find("buyButton").GetComponent<Button>();
            // Added once in Awake, never removed, so this button always runs the purchase path.
            buyButton.onClick.AddListener(buyButtonClick);
            ListContent = transform.Find("rewards").GetChild(0).GetChild(0) as RectTransform;
            TotalMoneyText = transform.Find("ruleText").GetComponent<Text>();
            EggPanel = transform.Find("egg1");
            EggAvatar = EggPanel.GetChild(0).GetChild(0);
            EggDescription = EggPanel.GetChild(0).GetChild(1).GetComponent<Text>();
            EggButtomText = EggPanel.GetChild(0).GetChild(2).transform.GetComponent<Text>();
            GreyUI = AssetManager.GetMaterial("Scenes/scene_common_asset", "greyUI");
            // Removed in OnDestroy. eventHandler also ignores events while the object is inactive.
            EventManager.Instance.Event += new EventDelegate(eventHandler);           
        }

        /// <summary>
        /// 判断是否买了比波基金
        /// </summary>
        private bool hasBuyBiboFund()
        {
            return activityProxy.JoinActivityTimes(ListInfo.activity[0]) > 0;        
        }
        public void Start()
        {
            ListInfo = TplManager.Instance.getActivityListByID(ActID);
            activityProxy = LobbyManager.Instance.activityProxy;
            baseActInfo = TplManager.Instance.getActivityInfo()[ListInfo.activity[0]];
            showInfos();          

        }
        /// <summary>
        /// 购买按钮的响应
        /// </summary>
        private void buyButtonClick()
        {
            int money = LobbyManager.Instance.userInfo.money;
            if (money < baseActInfo.price)
            {
                LobbyManager.Instance.Scene.dontHavaEnoughMoney();
                return;
            }
            ArrayList arr = new ArrayList();
            arr.Add(baseActInfo.id);
            arr.Add("");
            LobbyManager.Instance.callRemote("getActReward", arr);
        }


        /// <summary>
        /// 活动点击获取奖励
        /// </summary>
        private void getClick(int actid)
        {
            ArrayList arr = new ArrayList();
            arr.Add(actid);
            arr.Add("");
            LobbyManager.Instance.callRemote("getActReward", arr);
        }


        /// <summary>
        /// Takes the low 24 bits as RGB with full alpha. For example, 0x4A2221 gives R 74, G 34, B
        /// 33, A 255.
        /// </summary>
        public Color32 ToColor(int HexVal)
        {
            byte R = (byte)((HexVal >> 16) & 0xFF);
            byte G = (byte)((HexVal >> 8) & 0xFF);
            byte B = (byte)((HexVal) & 0xFF);
            return new Color32(R, G, B, 255);
        }
        private void showInfos()
        {
            // Proxy data is refreshed first so the participation and state reads below see the
            // current fund list.
            refreshData();
            totalMoney = 0;
            if (activityProxy.JoinActivityTimes(ListInfo.activity[0]) > 0)
            {
                buyButton.interactable = false;
                // Buying the fund counts as a fixed 600 toward the collected total, separate from
                // the per-row prices added below.
                totalMoney += 600;
                Text btnText = buyButton.transform.GetChild(0).GetComponent<Text>();                
                btnText.text = getStr(3965);
                buyButton.image.material = GreyUI;
                btnText.GetComponent<Outline>().effectColor = Color.white;
            }
            int poaCell=0;//第一个可以领取的cell的index
            // Starts at 1 because entry 0 is the fund. ListContent needs at least
            // ListInfo.activity.Count − 1 children.
            for (int i = 1; i < ListInfo.activity.Count; i++)
            {
                TplActivity baseActInfo = TplManager.Instance.getActivityInfo()[ListInfo.activity[i]];
                Transform temp = ListContent.GetChild(i - 1);//数值里面没有对应配表
                Text descriptionText = temp.Find("description").GetComponent<Text>();
                Text moneyText = temp.Find("moneyText").GetComponent<Text>();
                Button buttonClick = temp.Find("button").GetComponent<Button>();
                Text buttonText = buttonClick.transform.GetChild(0).GetComponent<Text>();//领取类型

                descriptionText.text = string.Format(getStr(3973),baseActInfo.charLv);
                moneyText.text = baseActInfo.price.ToString();
                // State 0 is locked (grey, disabled), 1 is claimable, and 2 is claimed (price
                // added to the total, button image hidden). Any other value leaves the row as it
                // was.
                int state = activityProxy.getActivityState(baseActInfo.id);
                if (state == 0)
                {
                    buttonText.text = getStr(3841);
                    buttonClick.image.material = GreyUI;
                    buttonClick.interactable = false;
                }
                else if (state == 1)
                {
                    // Records the first claimable row's list index. Index 0 is never a row, so 0
                    // means "none yet".
                    if (poaCell == 0) poaCell = i;
                    buttonText.text = getStr(366);
                    buttonClick.image.enabled = true;
                    buttonClick.interactable = true;
                    buttonClick.image.material = null;
                    buttonText.color = ToColor(0x4A2221);
                    buttonClick.onClick.RemoveAllListeners();
                    // Copied into a loop-local so each row's click claims its own activity id.
                    int tempid = baseActInfo.id;
                    buttonClick.onClick.AddListener(() =>
                    {                        
                        getClick(tempid);
                    });
                }
                else if (state == 2)
                {
                    totalMoney += baseActInfo.price;
                    buttonText.text = getStr(1582);
                    buttonClick.image.enabled = false;
                    buttonClick.interactable = false;
                    buttonText.color = Color.white;
                }
  
            }
            // Scrolls 70 units per row so the first claimable row lands at the top. For example,
            // poaCell 4 gives y 210, and with no claimable row poaCell 0 gives y −70.
            ListContent.anchoredPosition3D = new Vector3(0, (poaCell-1) * 70, 0f); ;
            // The channel decides both the label text and the denominator shown: 300 for
            // Channel_Vietnam, 3000 otherwise.
            if (ChannelManager.CurrentChannel is Channel_Vietnam)
            {
                TotalMoneyText.text = string.Format("Đã nhân ưu đãi   <color=#F6F665FF>{0}/{1}vàng</color>", totalMoney, 300);
            }
            else {
                TotalMoneyText.text = string.Format("已领取回馈   <color=#F6F665FF>{0}/{1}金币</color>", totalMoney, 3000);
            }
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= new EventDelegate(eventHandler);
        }

        /// <summary>
        /// Expects args of [int success flag, string result, int activity id]. Anything but a flag
        /// of 1 is ignored.
        /// </summary>
        private void CallBackInfo(ArrayList para)
        {
            int onOff = (int)para[0];
            string result = para[1] as string;
            int reqActivityId = (int)para[2];
            if (onOff != 1) return;
            if (reqActivityId == ListInfo.activity[0])//获得比波基金的钱的奖励
            {           
                showMoneyGet(600);
            }
            else {
                //获取活动信息
                TplActivity act = TplManager.Instance.getActivityInfo()[reqActivityId];
                // Index 0 (the fund) and −1 (not in this list) both return early, so only tier ids
                // store an egg index.
                int eggId = getActIndex(reqActivityId);
                if (eggId <= 0) return;                
                // Stored for OpenEggs, which runs on a later "PackPanelClose" event.
                Eggid = eggId;
                showMoneyGet(act.price);
            }            
        }
        
        private void showMoneyGet(int money)
        {
            LobbyManager.Instance.Scene.showGetNewThingPanel(3, 130, 0, money, 0);//三角跳金币
        }
        private int defaultRet = 1;
        private int gold = 0;
        public int ActID = 25;
        private int allMoneyCount = 0;//领取金币的总数
        private int Eggid = 0;
        private void OnGUIX()//测试用按钮
        {            
            if (GUI.Button(new Rect(0, 10, 100, 50), "测试效果"))
            {
                Eggid = 1;
                OpenEggs();
            }     
            if (GUI.Button(new Rect(0, 60, 100, 50), "测试效果2"))
            {
                Eggid = 4;
                OpenEggs();
            }
            if (GUI.Button(new Rect(0, 110, 100, 50), "测试效果3"))
            {
                Eggid = 6;
                OpenEggs();
            }
        }

        private void OpenEggs()
        {
            // Only indices 1, 4 and 6 open an egg; any other nonzero value returns with Eggid left
            // as it is. Index 6 is skipped for Channel_Vietnam, also without clearing Eggid.
            if (Eggid == 0) return;
            int faceIndex=0;
            if (Eggid == 1)
            {
                EggDescription.text= getStr(3966);
                EggButtomText.text = getStr(3967);
                faceIndex = 0;
            }
            else if(Eggid==4)
            {
                EggDescription.text = getStr(3968);
                EggButtomText.text = getStr(3969);
                faceIndex = 1;
            }
            else if (Eggid == 6)
            {
                if (ChannelManager.CurrentChannel is Channel_Vietnam)
                {
                    return;
                }
                EggDescription.text = getStr(3970);
                EggButtomText.text = getStr(3971);
                faceIndex = 2;
            }
            else
                return;            
            TplActivity eggInfo = TplManager.Instance.getActivityInfo()[ListInfo.activity[Eggid]];
            // The egg's contents come from the second pack of that tier's activity, not the first.
            packid = eggInfo.packId[1];
            for (int i = 0; i < 3; i++)
            {
                // The avatar's first three children are the egg faces; only faceIndex stays
                // visible.
                EggAvatar.transform.GetChild(i).gameObject.SetActive(i==faceIndex);
            }
            EggPanel.gameObject.SetActive(true);
            CommonManager.Instance.popWindow(EggPanel);
            // The popup's mask action shows the stored pack, so packid must be set before this
            // line.
            CommonManager.Instance.setMaskAction(OpenEggReward);
            // Cleared so one stored claim opens its egg only once.
            Eggid = 0;
        }
        private void OpenEggReward()
        {
            LobbyManager.Instance.Scene.showGetNewPackPanel(packid);
        }

        private int getActIndex(int activityId)
        {
            // Linear search returning the first matching position, or −1 when the id is not in the
            // list.
            for (int i = 0; i < ListInfo.activity.Count; i++)
            {
                if (activityId == ListInfo.activity[i])
                    return i;
            }
            return -1;
        }

        private void refreshData()
        {
            activityProxy.refreshLevelFundData(ListInfo);
        }

        private int totalMoney = 0;//已经领取的总钱数
        IEnumerator changeResult()
        {           
            yield return null;
        }

        private void eventHandler(string name, object args)
        {
            // activeSelf only checks this object's own flag, not whether a parent is hidden.
            if (!gameObject.activeSelf)
                return;
            if (name == "onGetActReward")
            {
                // A null or wrongly typed argument would make CallBackInfo fail when it reads
                // para[0].
                ArrayList arr = args as ArrayList;
                CallBackInfo(arr);
                // CallBackInfo runs first so the coin popup and egg index are set before the panel
                // is redrawn from the refreshed proxy state.
                showInfos();
            }
            if (name == "PackPanelClose")//用于点击宝箱后，弹出领取宝箱面板，在关闭时传出箱子的内容
            {
                OpenEggs();
            }
        }

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
	}
}
