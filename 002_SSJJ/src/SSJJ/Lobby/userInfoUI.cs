/*
 * Builds and runs a lobby popup that shows the player's profile: level and experience bar, rank
 * icon, match counts, a share code, combined combat statistics with derived ratings, and buttons
 * for weapon-unlock navigation and channel account binding. Awake wires the close button, the rule
 * panel and an event subscription, and publishes the static Instance. Start fills panel1 first and
 * then panels 2 and 3, which depend on CodeName and CodeBtn found in the first step. The bind
 * button starts CheckChannelBind, whose server reply either shows a message for three seconds or
 * runs a countdown through waitForOneSecond and updateMatchTimeInvoke that ends in a fresh channel
 * login. OnDestroy releases the level-icon bundle and the event subscription.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SSJJ;
using System;
using Loader;
using Loader.Model;
using LitJson;
using SSJJ.Channel;
using SSJJ.Utility;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;
using SSJJ.Login;

namespace SSJJ.Lobby
{
    public class userInfoUI : MonoBehaviour
    {

        #region Variable

        private GameObject RulePanel; //比赛规则Panel
        private Button openRuleBtn;   //打开比赛规则按钮
        private Button closeRuleBtn;  //关闭比赛规则按钮

        private GameObject SuccessResults_GO;//查询账号是否绑定成功提示框
        private GameObject ChannelBindBtn_GO;//平台账号绑定按钮
        private Button gotoUnlock1; //前往解锁按钮
        #endregion

        public LobbyScene Scene;
        public LobbySceneUI lobbySceneUI;

        #region method


        /// <summary>
        /// Set in Awake to the instance that woke most recently; OnDestroy does not clear it.
        /// </summary>
        public static userInfoUI Instance;
        Transform panel1;
        Text CodeName;
        Button CodeBtn;
        /// <summary>
        /// Load progress for the level-icon bundle, replaced each time GetLvIcon runs.
        /// </summary>
        ProgressValue progress;
        #region system method
        string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        public void Awake()
        {
            Button closeBtn = ObjectUtility.FindComponentInChild<Button>(transform, "closeBtnAn");
            closeBtn.image.SetNativeSize();
            closeBtn.onClick.AddListener(onExitButtonClick);
            // Paired with the removal in OnDestroy, so the handler does not outlive this popup.
            EventManager.Instance.Event += eventHandler;
            InitRulePanel();

            Instance = this;
        }
        public void Start()
        {
            // panel1 must be resolved before DrawPanel1. DrawPanel1 must run before DrawPanel23
            // because DrawCode uses the CodeName and CodeBtn it looks up.
            panel1 = transform.GetChild(0).Find("panel1");
            DrawPanel1();//绘制第一块用户信息界面
            DrawPanel23();
        }


        private void DrawPanel1()
        {
            Image LvIcon = ObjectUtility.FindComponentInChild<Image>(panel1, "LvIcon");
            var userInfo = LobbyManager.Instance.userInfo;
            // The icon arrives asynchronously once the bundle loads, and the rest of the panel is
            // filled without waiting for it.
            StartCoroutine(GetLvIcon(LvIcon, userInfo.lv));
            var expTpl = TplManager.Instance.getExpMap()[userInfo.lv];
            setText(panel1, "LvText", LanguageManager.GetString(expTpl.title));
            setText(panel1, "UserName", userInfo.playerName);
            CodeName = panel1.Find("CodeName").GetComponent<Text>();
            CodeBtn = panel1.Find("CodeBtn").GetComponent<Button>();
            int lvExp = 0;
            // Progress is measured from the current level's threshold. Example: level 5 at 1000,
            // level 6 at 1500, exp 1200 gives state 200, lvExp 500, a fill of 0.4 and the texts
            // "200" and "500".
            int state = userInfo.exp - expTpl.exp;
            if (userInfo.lv < 100)
                lvExp = TplManager.Instance.getExpMap()[userInfo.lv + 1].exp - expTpl.exp;
            else
            {
                // Level 100 and above shows a full bar, sized by the gap between the level 99 and
                // level 100 thresholds.
                lvExp = TplManager.Instance.getExpMap()[100].exp - TplManager.Instance.getExpMap()[99].exp;
                state = lvExp;
            }
            var LvProgress = ObjectUtility.FindComponentInChild<Image>(panel1, "lvExpValue");
            LvProgress.fillAmount = 1f * state / lvExp;
            // Child 2 shows the progress within the level and child 1 the amount the level needs.
            LvProgress.transform.GetChild(2).gameObject.GetComponent<Text>().text = state.ToString();
            LvProgress.transform.GetChild(1).gameObject.GetComponent<Text>().text = lvExp.ToString();
            Image RankIcon = ObjectUtility.FindComponentInChild<Image>(panel1, "RankIcon");
            // Unranked players (rankSect 0) get ranklv0. A positive isKing overrides the section
            // with ranklv6. Otherwise the sprite name carries the section, so section 3 gives
            // ranklv3.
            if (userInfo.rankBean.rankSect == 0)
            {
                RankIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "ranklv0", null);
            }
            else
            {
                if (userInfo.rankBean.isKing > 0)
                {
                    RankIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "ranklv6", null);
                }
                else
                {
                    RankIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "ranklv" + userInfo.rankBean.rankSect, null);
                }
            }
            RankIcon.SetNativeSize();
            // Set to native size first, then handed to SpriteProvider.setImageSize with a 120×98
            // box.
            SpriteProvider.setImageSize(RankIcon, new Vector2(120, 98), true);
            setText(panel1, "RankText", userInfo.rankBean.getString());
            var raceInfo = LobbyManager.Instance.raceBattleData;
            setText(panel1, "raceNum", raceInfo.battleNum.ToString());
            setText(panel1, "killAndDead", raceInfo.killNum + "/" + raceInfo.deadNum);
            setText(panel1, "killdead", LanguageManager.GetString(124) + "/" + LanguageManager.GetString(266));
            gotoUnlock1 = ObjectUtility.FindComponentInChild<Button>(panel1, "LvRBtn");
            gotoUnlock1.onClick.AddListener(() =>
            {
                Scene.playBtnSound(BtnSounds.MainClick);
                gotoUnlockUI(1);
            });
            // The red point reflects unlock1OK only as it stands when Start runs; later changes to
            // the flag are not redrawn.
            gotoUnlock1.transform.Find("redpoint").gameObject.SetActive(unlock1OK);

            Button channelBindBtn = ObjectUtility.FindComponentInChild<Button>(panel1, "ChannelBindBtn");
            channelBindBtn.onClick.AddListener(() =>
            {
                Scene.playBtnSound(BtnSounds.MainClick);
                gotoChannelBind();
            });
            ChannelBindBtn_GO = ObjectUtility.FindObject("ChannelBindBtn");
            // Must come after gotoUnlock1 is assigned, because the hidden-button case resizes that
            // button.
            ifShowSuccessResults_GO();
            ObjectUtility.FindComponentInChild<Text>(ChannelBindBtn_GO.transform, "Text").text = getStr(3786);
            // Only read once the bind button is clicked or a reply arrives, so assigning it after
            // the listener is attached is enough.
            SuccessResults_GO = ObjectUtility.FindObjectInChild(transform, "SuccessResults");


            Button gotoUnlock2 = ObjectUtility.FindComponentInChild<Button>(panel1, "RankRBtn");
            gotoUnlock2.onClick.AddListener(() =>
            {

                Scene.playBtnSound(BtnSounds.MainClick);
                gotoUnlockUI(2);
            });
            gotoUnlock2.transform.Find("redpoint").gameObject.SetActive(unlock2OK);
        }
        public void ifShowSuccessResults_GO()
        {
            // The bind button shows only when the quick_login online switch is on and the current
            // channel is not the Melrenia channel.
            if (OnlineConfigManager.GetBool("quick_login", "lobby") && (ChannelManager.CurrentChannel as SSJJ.Channel.Channel_Melrenia) == null)
            {
                ChannelBindBtn_GO.SetActive(true);
            }
            else
            {
                ChannelBindBtn_GO.SetActive(false);
                // With the bind button hidden, the first unlock button is resized to 172×57 and
                // moved to (131, 55) relative to its parent.
                RectTransform gotoUnlock1Tran = gotoUnlock1.gameObject.GetComponent<RectTransform>();
                gotoUnlock1Tran.sizeDelta = new Vector2(172, 57);
                gotoUnlock1Tran.localPosition = new Vector3(131, 55, 0);
            }
        }

        /// <summary>
        /// 显示提示框
        /// </summary>
        /// <param name="msg"></param>
        public void showSuccessResults_GO(string msg)
        {
            SuccessResults_GO.SetActive(true);
            ObjectUtility.FindComponentInChild<Text>(SuccessResults_GO.transform, "Text").text = string.Format(msg, new object[0]);
            // Invoke finds the closer by its method name, so renaming closeSuccessResults_GO stops
            // the tip from hiding after three seconds.
            Invoke("closeSuccessResults_GO", 3f);
        }

        //关闭提示框
        public void closeSuccessResults_GO()
        {
            SuccessResults_GO.SetActive(false);
        }

        bool ifShowTips = false;

        /// <summary>
        /// Starting value for the waitForOneSecond countdown, which decrements before each display
        /// and resets this to 6 when done.
        /// </summary>
        int matchTimeCount = 6;
        #region 更新匹配中时间
        /// <summary>
        /// 更新匹配中时间
        /// </summary>
        void updateMatchTimeInvoke()
        {

            // Values 1 to 5 show the remaining seconds. Reaching 0 ends the countdown: the tip is
            // hidden, the current channel is marked as bound, and the channel logs in again to its
            // own game server.
            if (0 < matchTimeCount && matchTimeCount < 6)
            {

                ObjectUtility.FindComponentInChild<Text>(SuccessResults_GO.transform, "Text").text = string.Format(getStr(3908) + " {0}" + getStr(551), matchTimeCount);
            }
            else
            {
                ifShowTips = false;
                matchTimeCount = 0;
                SuccessResults_GO.SetActive(false);
                int selectserverid = ChannelManager.CurrentChannel.GameServerID;
                ChannelManager.CurrentChannel.ifBind = true;
                ChannelManager.CurrentChannel.Login(selectserverid, null, null);
            }

        }

        #endregion
        #region 解锁积分弹窗相关方法

        //检测渠道账号绑定状况
        IEnumerator CheckChannelBind()
        {
            // The same four values feed both the signature and the query string below.
            Hashtable kv = new Hashtable();
            kv.Add("account", ChannelManager.CurrentChannel.PlatformAccount);
            kv.Add("channel", ChannelManager.CurrentChannel.ChannelID);
            kv.Add("server", LoginManager.ServerID);
            kv.Add("version", ConfigManager.ConfigFile.Version);
            string sign = MathUtility.stringToMd5(kv);
            string updateURL = "http://" + ConfigManager.ConfigFile.Server + "/app/guest";
            updateURL += "?&account=" + ChannelManager.CurrentChannel.PlatformAccount;
            updateURL += "&channel=" + ChannelManager.CurrentChannel.ChannelID;
            updateURL += "&server=" + LoginManager.ServerID;
            updateURL += "&version=" + ConfigManager.ConfigFile.Version;
            updateURL += "&sign=" + sign;
            Debug.Log("update CheckChannelBind url :== " + updateURL);
            // Supplying a body makes WWW send a POST; the body is the device summary JSON encoded
            // as UTF-8.
            WWW update = new WWW(updateURL, System.Text.Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson));

            yield return update;

            // On a transport error the tip shows a localized failure text and stays open, because
            // nothing on this path hides it.
            if (!string.IsNullOrEmpty(update.error))
            {

                ObjectUtility.FindComponentInChild<Text>(SuccessResults_GO.transform, "Text").text = string.Format(getStr(3907), new object[0]);
                Debug.LogError("error while check update : " + updateURL + " : " + update.error);
            }
            else
            {
                JsonData json = LitJson.JsonMapper.ToObject(update.text);

                // A missing code becomes -1, which matches no branch below, so the tip keeps its
                // current text and stays visible.
                int code = json.Keys.Contains("code") ? (int)json["code"] : -1;
                string msg = json.Keys.Contains("msg") ? json["msg"].ToString() : "";


                if (code == 2)//渠道账号未绑定过，延时一秒开始匹配-游戏账号

                {
                    // The countdown in waitForOneSecond ends through updateMatchTimeInvoke with a
                    // new channel login.
                    StartCoroutine(waitForOneSecond());

                }
                else if (code == 1)//绑定老账号
                {
                    ObjectUtility.FindComponentInChild<Text>(SuccessResults_GO.transform, "Text").text = string.Format(msg, new object[0]);
                    // The server message stays for three seconds before the tip hides; the code 0
                    // branch does the same.
                    yield return new WaitForSeconds(3f);
                    SuccessResults_GO.SetActive(false);
                }
                else if (code == 0)//绑定新账号返回新游戏账号
                {
                    ObjectUtility.FindComponentInChild<Text>(SuccessResults_GO.transform, "Text").text = string.Format(msg, new object[0]);
                    yield return new WaitForSeconds(3f);
                    SuccessResults_GO.SetActive(false);
                }
            }
        }
        public void Update()
        {
        }
        public IEnumerator waitForOneSecond()
        {
            // Trace from 6: the loop shows 5, 4, 3, 2 and 1, one second apart. The next pass drops
            // the count to 0, which triggers the login inside updateMatchTimeInvoke, and the loop
            // then exits.
            while (0 < matchTimeCount && matchTimeCount <= 6)
            {
                if (matchTimeCount == -1)
                {
                    break;
                }
                matchTimeCount--;
                Debug.Log("waitForOneSecond-----matchTimeCount==" + matchTimeCount);
                updateMatchTimeInvoke();
                yield return new WaitForSeconds(1f);
            }

            // Reset so that a later bind attempt counts down from 6 again.
            matchTimeCount = 6;
        }
        #endregion
        //加载等级图标
        IEnumerator GetLvIcon(Image LvIcon,int lvNum=0)
        {
            progress = new ProgressValue();
            progress.isLoaded = false;
            // Waits for the bundle load coroutine to finish before fetching the bundle.
            yield return StartCoroutine(AssetManager.LoadBundle(rank_icon, ThreadPriority.Normal, progress));
            // The level is zero-padded to three digits: level 7 loads rank_007_c and level 42
            // loads rank_042_c.
            string str = lvNum.ToString().PadLeft(3, '0');
            AssetBundle rank = AssetManager.GetBundle(rank_icon);
            LvIcon.sprite = rank.LoadAsset<Sprite>("rank_"+ str +"_c");
        }

        void DrawCode()
        {
            // The server ID keeps only its last three decimal digits before encoding (2012 becomes
            // 12), and the encoded character ID is appended.
            string code = Model.Constant.encodeNumber(LoginManager.ServerID % 1000);
            code += Model.Constant.encodeNumber((int)LobbyManager.Instance.userInfo.characterId);
            CodeName.text = getStr(2503)+":"+code;
            CodeBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(2501);
            // The closure captures the finished code string, so the clipboard receives the same
            // code that is displayed.
            CodeBtn.onClick.AddListener(()=>{
                Loader.DeviceManager.Device.ClipboardData = code;
            });
        }

        void DrawPanel23()
        {
            DrawCode();
            Transform panel2 = ObjectUtility.FindObjectInChild(transform, "panel2").transform;
            var BattleReportInfos = LobbyManager.Instance.BattleReportInfos;
            // Keys are copied to a list and each report is fetched by key. Both report
            // dictionaries go through the same accumulation.
            var battleReportKeys=new List<int>(BattleReportInfos.Keys);
            int gameTime =0;
            int killNum=0;
            int deadNum=0;
            int fightTimes=0;
            int ACENum=0;
            int ContinuousKill=0;
            int headKillNum=0;
            int firCopyNum=0;
            int hitCpyNum=0;
            float NightBattleAdd=0;
            for (int i = 0; i < battleReportKeys.Count; i++)
            {
                var log = BattleReportInfos[battleReportKeys[i]];
                // Only reports with raceType 2 or 3 count. Totals are summed, while ContinuousKill
                // keeps the largest single value seen.
                if (log.raceType == 2 || log.raceType == 3)
                {
                    gameTime += log.onlineTime;
                    killNum += log.killNum;
                    deadNum += log.deadNum;
                    fightTimes += log.battleEndNum;
                    ACENum += log.ace1;
                    ContinuousKill = Mathf.Max(log.moreLianSha, ContinuousKill);
                    headKillNum += log.headKill;
                    firCopyNum += log.fireNum;
                    hitCpyNum += log.hitNum;
                    NightBattleAdd += (float)log.lianShaAdded;
                }
                              
            }
            var RaceBattleReportInfos = LobbyManager.Instance.RaceBattleReportInfos;
            var raceBattleReportKeys = new List<int>(RaceBattleReportInfos.Keys);
                // Same filter and accumulation for the race reports, adding onto the totals above.
                for (int i = 0; i < raceBattleReportKeys.Count; i++)
            {
                var log = RaceBattleReportInfos[raceBattleReportKeys[i]];
                if (log.raceType == 2 || log.raceType == 3)
                {
                    gameTime += log.onlineTime;
                    killNum += log.killNum;
                    deadNum += log.deadNum;
                    fightTimes += log.battleEndNum;
                    ACENum += log.ace1;
                    ContinuousKill = Mathf.Max(log.moreLianSha, ContinuousKill);
                    headKillNum += log.headKill;
                    firCopyNum += log.fireNum;
                    hitCpyNum += log.hitNum;
                    NightBattleAdd += (float)log.lianShaAdded;
                 }          
            }
           
            
        
            setText(panel2, "GameTime", LobbyTimeManager.ToHM(gameTime));
            setText(panel2, "killNum", killNum.ToString());
            setText(panel2, "fightTimes", fightTimes.ToString());
            setText(panel2, "ACENum", ACENum.ToString());
            setText(panel2, "ContinuousKill", ContinuousKill.ToString());

            Transform panel3 = ObjectUtility.FindObjectInChild(transform, "panel3").transform;
            // Each ratio falls back to 0 when its denominator is zero. No kills gives a 0 headshot
            // rate, and no deaths gives a K/D of 0 regardless of kills.
            float hitRateShow = firCopyNum == 0 ? 0 : 1f * hitCpyNum / firCopyNum;
            Transform hitRateNode = panel3.Find("hitRate/attackValue").GetChild(0);
            // Rates are shown as percentages with two decimals, so 0.256 displays as 25.60%; the
            // bar fill uses the raw 0–1 ratio.
            drawFloatNums((float)(hitRateShow * 100), 7, hitRateNode, false, true);
            panel3.Find("hitRate/attackValue").GetComponent<Image>().fillAmount = hitRateShow;
            float headShowRate = killNum == 0 ? 0 : 1f * headKillNum / killNum;
            Transform headRateNode = panel3.Find("shootHead/attackValue").GetChild(0);
            drawFloatNums((float)(headShowRate * 100), 7, headRateNode, false, true);
            panel3.Find("shootHead/attackValue").GetComponent<Image>().fillAmount = headShowRate;
            float kdShow = deadNum == 0 ? 0 : 1f * killNum / deadNum;
            Transform kdNode = panel3.Find("kdnum/attackValue").GetChild(0);
            drawFloatNums((float)kdShow, 7, kdNode, false, false);
            // The K/D bar is full at 3 or above, so a K/D of 1.5 fills half.
            panel3.Find("kdnum/attackValue").GetComponent<Image>().fillAmount = killNum == 0 ? 0 : Mathf.Min(1f * kdShow / 3, 1);
            // gameTime / 60 is integer division, so RoundToInt already receives a whole number. A
            // gameTime under 60 gives 0 and leaves both ratings at 0.
            int battle = Mathf.RoundToInt(gameTime / 60);
            float class1 = 0;
            float class4 = 0;
            if (battle != 0)
            {
                // killNum / battle is integer division. Example: 20 kills, battle 10,
                // NightBattleAdd 3 gives 2/0.7 + 0.3/1.5 = 3.0571, rounded to 3.06 and times 12.5
                // = 38.25, capped at 100.
                class1 = Mathf.Min(Mathf.Round((killNum / battle / 0.7f + NightBattleAdd / battle / 1.5f) / (1f / 100)) * (1f / 100) * 12.5f, 100);//进攻
                // deadNum / battle is also integer division. Example: 40 deaths, battle 10 gives
                // (10 − 4) / 3 = 2, times 25 = 50. Only the upper bound of 100 is applied.
                class4 = Mathf.Min(Mathf.Round((10f - deadNum / battle) / 3f / (1f / 100)) * (1f / 100) * 25, 100);//生存
            }
            Transform class1Node = panel3.Find("attack/attackValue").GetChild(0);
            drawFloatNums((float)class1, 7, class1Node, false, false);
            panel3.Find("attack/attackValue").GetComponent<Image>().fillAmount =  class1/100f;
            Transform class4Node = panel3.Find("survive/attackValue").GetChild(0);
            drawFloatNums((float)class4, 7, class4Node, false, false);
            panel3.Find("survive/attackValue").GetComponent<Image>().fillAmount = class4 / 100f;
            // Multiplier by rank section: sections 1 to 6 map to these entries, unranked uses 1
            // and a king uses 2. rankSect is expected to stay within 0 to 6.
            float[] ranksDetail = new float[] { 1.1f, 1.2f, 1.35f, 1.5f, 1.75f, 2f };
            float ranks = 1;
            var userInfo = LobbyManager.Instance.userInfo;
            if(userInfo.rankBean.rankSect == 0)
                ranks= 1;
            else
            {
                if (userInfo.rankBean.isKing > 0)
                    ranks = 2;
                else
                    ranks = ranksDetail[userInfo.rankBean.rankSect - 1];
            }

            Transform class3 = panel3.Find("SACB");
            // Five ratings on a 0–100 scale: attack, survival, K/D × 100/3, and the headshot and
            // hit rates × 1000/3. A 30% rate therefore already reaches 100.
            float[] score=new float[]{class1,class4,Mathf.Min((float)kdShow / 3 * 100,100),Mathf.Min(headShowRate/3*1000,100),Mathf.Min(hitRateShow/3*1000,100)};
            // Example: 38.25 + 50 + 50 (K/D 1.5) + 66.67 (20% headshots) + 83.33 (25% hits) =
            // 288.25; times 1.2 for section 2 gives 345.9, which truncates to 345.
            int totalScore = (int)((score[0] + score[1] + score[2] + score[3] + score[4] )* ranks);
            // Drawn right-aligned into four digit slots, so 345 hides slot 0.
            drawNums(totalScore, 4, panel3.Find("TotalScore").gameObject, 2, true);
            // Child i of SACB matches score i. Of its six children, only the one for the grade is
            // shown, from 0 (above 90) down to 5 (20 or below). A score of exactly 90 falls into
            // grade 1.
            for(int i = 0;i<score.Length;i++)
            {
                Transform node=class3.GetChild(i); 
                int which=0;
                if (score[i] > 90)
                    which = 0;
                else if (score[i] > 75)
                    which = 1;
                else if (score[i] > 60)
                    which = 2;
                else if (score[i] > 40)
                    which = 3;
                else if (score[i] > 20)
                    which = 4;
                else
                    which = 5;
                node.GetChild(0).gameObject.SetActive(which == 0);
                node.GetChild(1).gameObject.SetActive(which == 1);
                node.GetChild(2).gameObject.SetActive(which == 2);
                node.GetChild(3).gameObject.SetActive(which == 3);
                node.GetChild(4).gameObject.SetActive(which == 4);
                node.GetChild(5).gameObject.SetActive(which == 5);
            }
            

        }
        void setText(Transform x, string name, string text)
        {
            ObjectUtility.FindComponentInChild<Text>(x, name).text = text;
        }
        void InitRulePanel()
        {
            RulePanel = transform.FindChild("MainBg").FindChild("rulePanel").gameObject;
            openRuleBtn = transform.FindChild("MainBg").FindChild("openRuleBtn").gameObject.GetComponent<Button>();
            closeRuleBtn = RulePanel.transform.FindChild("ruleBg").FindChild("closeRuleBtn").gameObject.GetComponent<Button>();
            RulePanel.SetActive(false);
            openRuleBtn.onClick.AddListener(() =>
            {
                RulePanel.SetActive(true);
            });
            closeRuleBtn.onClick.AddListener(() =>
            {
                RulePanel.SetActive(false);
            });
        }

        /// <summary>
        /// Destroying the object runs OnDestroy, which unloads the icon bundle and unsubscribes the
        /// handler.
        /// </summary>
        void onExitButtonClick()
        {
            Scene.playBtnSound(BtnSounds.Close);
            CommonManager.Instance.closePopWindow();
            Destroy(this.gameObject);
        }

        #endregion


        /// <summary>
        /// Read once by DrawPanel1 to toggle the two red points.
        /// </summary>
        public bool unlock1OK = false;
        public bool unlock2OK = false;


        private string rank_icon = "Scenes/scene_lobby_rank_icon";

        public void OnDestroy()
        {
            AssetManager.UnloadBundle(rank_icon, true);
            EventManager.Instance.Event -= eventHandler;
        }
        /// <summary>
        /// Lays the digits of num onto the first length children of node as digit sprites. A number
        /// with more digits than slots is only logged.
        /// </summary>
        void drawNums(int num, int length, GameObject node, int which, bool pos = false)
        {
            string str = num.ToString();
            if (str.Length > length)
            {
                Debug.LogError("Number length is too long");
                return;
            }
            int plus = 0;
            Transform nodes = node.transform;
            if (pos == true)
                plus = length - str.Length;
            for (int i = 0; i < plus; i++)
            {
                nodes.GetChild(i).localScale = Vector3.zero;
            }
            for (int i = plus; i < length; i++)
            {
                nodes.GetChild(i).localScale = Vector3.one;
                if (!(i - plus < str.Length))
                {
                    nodes.GetChild(i).localScale = Vector3.zero;
                    continue;
                }
                Image image = nodes.GetChild(i).GetComponent<Image>();
                image.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "usernum_" + str[i - plus], "usernum");
                image.SetNativeSize();
            }
        }

        private void gotoUnlockUI(int i)
        {
			// When the unlock data is missing, this click only requests it from the server and
			// does not navigate.
			if(LobbyManager.Instance.weaponUnlocks == null)
				LobbyManager.Instance.getWeaponUnlockFromServer();
			else
			{
				// Destroy takes effect at the end of the frame, so the scene calls below still
				// run.
				onExitButtonClick();
	            // The first entry is 1 from the LvRBtn button and 2 from RankRBtn.
	            Scene.gotoScenePara = new int[] { i, 1 };
	            lobbySceneUI.PlayExitAnimaotion();
	            Scene.GotoUISync(LobbyState.WeaponUnlock, 0.4f);
			}
        }


        private void gotoChannelBind()
        {
            // Only a Channel_Galvorio channel gets its isBind flag set; other channels go straight
            // to the check.
            if((ChannelManager.CurrentChannel as SSJJ.Channel.Channel_Galvorio)!=null)
            {
                (ChannelManager.CurrentChannel as SSJJ.Channel.Channel_Galvorio).isBind = true;
            }

            ifShowTips = true;
            SuccessResults_GO.SetActive(true);
            StartCoroutine(CheckChannelBind());
        }
        void drawFloatNums(float num, int length, Transform node, bool pos = false, bool percent = false)
        {
            // Always shows at least one integer digit and exactly two decimals, so 1.5 displays as
            // 1.50 and 0 as 0.00.
            string k = num.ToString("#0.00");
            if (percent)
                node.GetComponent<Text>().text = k + "%";
            else
                node.GetComponent<Text>().text = k;
        }
        #endregion

        #region eventHandler
        void eventHandler(string name, object args)
        {
            switch (name)
            {

            }
        }

        #endregion
    }
}
