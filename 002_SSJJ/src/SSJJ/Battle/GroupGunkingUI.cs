/*
 * Drives the in-battle overlay for a team gun-progression mode: a phase score panel, a weapon
 * notice, a five-second countdown and a timed weapon-selection grid. Event handlers receive level,
 * score and weapon-list data and set flags and timestamps. Update and MessageTimer then poll
 * DateTime.Now against those timestamps, either stepping the countdown and timer text or
 * deactivating each panel once its time has run out. Two steps are delayed by Unity's Invoke with
 * method-name strings, so renaming updateWeaponImage or UpdateSelectWeapon silently breaks those
 * calls. currentLv, set by each handler, picks the weapon names, the score entry and the icon
 * layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Event;
using SSJJ.Data;
using SSJJ.Manager;
using Loader;

namespace SSJJ.Battle
{
    /// <summary>
    /// Every UI reference is looked up by object name in Awake, so the scene hierarchy must contain
    /// those names.
    /// </summary>
    public class GroupGunkingUI : MonoBehaviour
    {
        /// <summary>
        /// 得分提示框
        /// </summary>
        private GameObject ScoreMessagePanel;
        /// <summary>
        /// 左得分
        /// </summary>
        private Text leftScore;
        /// <summary>
        /// 右得分
        /// </summary>
        private Text rightScore;
        /// <summary>
        /// 左特写
        /// </summary>
        private Text Team1;
        /// <summary>
        /// 右特写
        /// </summary>
        private Text Team2;
        /// <summary>
        /// 最后一波以上数据
        /// </summary>
        private Text Score;
        /// <summary>
        /// Points shown for each level, indexed 0 to 5 by level; these defaults stand until
        /// GroupKingOfGunKillNum overwrites an entry.
        /// </summary>
        private int[] scoresArray = new int[] {1,2,1,2,3,4};
        private Text nextStage;
        private int lastStageScore;
        private int currentStageScore;
        private int currentLv;
        /// <summary>
        /// While true, Update steps the gamestart countdown sprite from the time stamped in
        /// BeginShowTime1.
        /// </summary>
        private bool isPHASESTART = false;
        private Image gamestart5;
        /// <summary>
        /// BeginShowTime, BeginShowTime1 and BeginShowTime2 stamp when the weapon notice, score
        /// panel and selection panel were last shown; MessageTimer hides each panel from its stamp.
        /// </summary>
        public DateTime BeginShowTime;
        public DateTime BeginShowTime1;
        public DateTime BeginShowTime2;

        /// <summary>
        /// 武器通知框
        /// </summary>
        private GameObject WeaponMessagePanel;
        /// <summary>
        /// 武器选择框
        /// </summary>
        private GameObject SelectWeaponPanel;
        /// <summary>
        /// 选择武器框背景
        /// </summary>
        private RectTransform WeaponPanelBG;
        /// <summary>
        /// 剩余时间
        /// </summary>
        private Text time ;
        /// <summary>
        /// 武器数组
        /// </summary>
        private Button[] SelectArray = new Button[6];
        /// <summary>
        /// 武器
        /// </summary>
        private GameObject WeaponList;
        /// <summary>
        /// 武器
        /// </summary>
        private Image[] weaponArray = new Image[6];
        /// <summary>
        /// 刀子
        /// </summary>
        private Image[] kniefArray = new Image[6];
        /// <summary>
        /// 手雷
        /// </summary>
        private Image[] grenadesArray = new Image[6];
        /// <summary>
        /// 阶段提示框的数字
        /// </summary>
        private Text phaseText ;
        /// <summary>
        /// 阶段提示框的武器名
        /// </summary>
        private Text phaseWeapon;
        /// <summary>
        /// 武器名字数组
        /// </summary> 
        private string[] weaponStr = new string [] { LanguageManager.GetString(98),LanguageManager.GetString(99),LanguageManager.GetString(100),LanguageManager.GetString(103),LanguageManager.GetString(104),LanguageManager.GetString(1728)};
        /// <summary>
        /// 选择武器时需显示的武器
        /// </summary>
        private KingOfGunShowWeaponListData kingOfGunShowWeaponList;
        /// <summary>
        /// Last whole-second value seen by each countdown. Starting at 10 makes the first frame at
        /// elapsed second 0 count as a change.
        /// </summary>
        private int timeRemain1 = 10;
        private int timeRemain2 = 10;        
        private bool isSelectWeapon = false;
        /// <summary>
        /// Start position of WeaponList, captured in Awake so that DrawSelectWeapon can put the
        /// list back before each showing.
        /// </summary>
        private Vector3 WeaponListPosition;
        public void Awake()
        {
            ScoreMessagePanel = ObjectUtility.FindObject("ScoreMessagePanel");
            leftScore = ObjectUtility.FindComponent<Text>("leftScore");
            rightScore = ObjectUtility.FindComponent<Text>("rightScore");
            Team1 = ObjectUtility.FindComponent<Text>("Team1");
            Team2 = ObjectUtility.FindComponent<Text>("Team2");
            Score = ObjectUtility.FindComponent<Text>("Score");
            nextStage = ObjectUtility.FindComponent<Text>("NextStage");
            gamestart5 = ObjectUtility.FindComponent<Image>("gamestart5");

            WeaponMessagePanel = ObjectUtility.FindObject("WeaponMessagePanel");            
            phaseText = ObjectUtility.FindComponent<Text>("phaseText");
            phaseWeapon = ObjectUtility.FindComponent<Text>("phaseWeapon");

            SelectWeaponPanel = ObjectUtility.FindObject("SelectWeaponPanel");
            WeaponPanelBG = ObjectUtility.FindComponent<RectTransform>("WeaponPanelBG");
            WeaponList = ObjectUtility.FindObject("WeaponList");
            // Captured once here, before anything can move the list.
            WeaponListPosition = WeaponList.transform.localPosition;
            time = ObjectUtility.FindComponent<Text>("time");           
            // Six slots are fixed, named Select1 to Select6, each holding weapon, knief and
            // grenades child images; every loop over these arrays assumes at most six entries.
            for (int i = 0; i < 6; i++)
            {
                SelectArray[i] = ObjectUtility.FindComponent<Button>("Select" + (i + 1));
                weaponArray[i] = ObjectUtility.FindComponentInChild<Image>(SelectArray[i].transform, "weapon");
                kniefArray[i] = ObjectUtility.FindComponentInChild<Image>(SelectArray[i].transform, "knief");
                grenadesArray[i] = ObjectUtility.FindComponentInChild<Image>(SelectArray[i].transform, "grenades");
            }
         
            SelectWeaponPanel.SetActive(false);
            phaseText.enabled = false;
            phaseWeapon.enabled = false;          
            // Runs last, so every handler fires with all fields already found; ClearEvent in
            // OnDestroy is its counterpart.
            EventBehavior.GenEvent(this);            
        }
        void Start()
        {

        }
        void Update()
        {
            MessageTimer();
            if (isPHASESTART)
            {
                TimeSpan TotalSeconds = DateTime.Now - BeginShowTime1;
                // Only acts when the truncated elapsed second changes, so the sprite is loaded
                // once per second rather than every frame.
                if (timeRemain1 != (int)TotalSeconds.TotalSeconds)
                {
                    timeRemain1 = (int)TotalSeconds.TotalSeconds;
                    if (timeRemain1 >= 5)
                    {
                        isPHASESTART = false;
                        gamestart5.enabled = false;
                    }
                    else {                       
                        // Elapsed 0 loads gamestart5 and elapsed 4 loads gamestart1. At 5 the
                        // branch above hides the image and stops the countdown.
                        gamestart5.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_groupgunking", "" + "gamestart" + (5 - timeRemain1), null);
                        gamestart5.enabled = true;
                    }                  
                }  
            }
            if (isSelectWeapon)
            {
                TimeSpan TotalSeconds = DateTime.Now - BeginShowTime2;
                if (timeRemain2 != (int)TotalSeconds.TotalSeconds)
                {
                    timeRemain2 = (int)TotalSeconds.TotalSeconds;
                    if (timeRemain2 >= 5)
                    {
                        isSelectWeapon = false;
                    }
                    else
                    {
                        // Shows 4 down to 0 as elapsed goes from 0 to 4 seconds; at 5 the flag
                        // clears and the last text stays.
                        time.text = "" + (4 - timeRemain2);                        
                    }
                }
            }
        }
        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }
        /// <summary>
        /// 计数成功回调
        /// </summary>
        [GenEventable("GroupKingOfGunKillNum")]
        public void GroupKingOfGunKillNum(object args)
        {
            GroupKingOfGunScoreData data = args as GroupKingOfGunScoreData;
            // Stores the reported score as that level's entry, which ShowLastStageaddScore later
            // reads as lv - 1 for the next phase.
            scoresArray [data.Lv] = data.Score;
            currentLv = data.Lv;
        }
    
        /// <summary>
        /// 抢枪游戏显示提示信息回调
        /// </summary>
        [GenEventable("GroupKingOfGunMessage")]
        public void GroupKingOfGunMessage(object args)
        {
            GroupKingOfGunMessageData data = args as GroupKingOfGunMessageData;
            currentLv = data.Lv;
            // Also pushes the level to BattleGameManager so other battle code reads the same
            // level.
            BattleGameManager.Instance.GroupGunkingCurrentLv = data.Lv;
            if (data.Type == GroupKingOfGunMessageType.GAMESTART)
            {
                ScoreMessagePanel.SetActive(false);                
                WeaponMessagePanel.SetActive(true);
                // The weapon name is filled in five seconds later by updateWeaponImage, which
                // reads currentLv at that moment, not the level from this message.
                Invoke("updateWeaponImage", 5);
            }
            else if (data.Type == GroupKingOfGunMessageType.PHASESTART)
            {
                // Stamped here and again at the end of UpdataScoreMessagePanel; both start the
                // five-second countdown and the score panel's five-second life.
                this.BeginShowTime1 = DateTime.Now;
                isPHASESTART = true;
                ScoreMessagePanel.SetActive(true);
                int WinTeam= data.WinTeam;
                int team2Score= data.Team2KillNum;
                int team1Score =data.Team1KillNum;
                // The two kill counts are passed in the order team2 then team1 into parameters
                // named team1Score, team2Score, so leftScore shows Team2KillNum.
                UpdataScoreMessagePanel(data.Lv, WinTeam, team2Score, team1Score);             
            }        
        }
        /// <summary>
        /// 选择武器时需显示的武器的Lv   
        /// </summary>
        [GenEventable("ShowWeaponList")]
        public void ShowWeaponList(object args)
        {          
            kingOfGunShowWeaponList = args as KingOfGunShowWeaponListData;
            // Deferred by a fraction of a second through Invoke by name; the list data is kept in
            // the field so UpdateSelectWeapon can read it then.
            Invoke("UpdateSelectWeapon",0.01f);
            // Starts both the numeric selection countdown in Update and the five-second auto-hide
            // in MessageTimer.
            BeginShowTime2 = DateTime.Now;
            isSelectWeapon = true;
        }
        /// <summary>
        /// 死亡时隐藏武器选择窗口
        /// </summary>
        [GenEventable("HideSelectWeaponPanel")]
        public void HideSelectWeaponPanel(object args)
        {           
            HideSelectWeaponPanel();
        }
        /// <summary>
        /// 消息提示框3秒后自动消失
        /// </summary>
        public void MessageTimer()
        {
            // Polled every frame from Update: the weapon notice lasts 3 seconds and the score and
            // selection panels 5 seconds from their stamps. Panels are only deactivated here,
            // never re-shown.
            TimeSpan time = DateTime.Now - BeginShowTime;
            TimeSpan time1 = DateTime.Now - BeginShowTime1;
            TimeSpan time2 = DateTime.Now - BeginShowTime2;
            if (time.TotalSeconds > 3)
            {
                WeaponMessagePanel.SetActive(false);
            }
            if (time1.TotalSeconds > 5)
            {
                ScoreMessagePanel.SetActive(false);
            }
            if (time2.TotalSeconds > 5)
            {
                SelectWeaponPanel.SetActive(false);
            }
        }
        /// <summary>
        /// 更新提示内容
        /// </summary>
        public void updateWeaponImage()
        {          
            phaseText.enabled = true;
            phaseWeapon.enabled = true;
            WeaponMessagePanel.SetActive(true);          
            // Each case copies weaponStr at the same index, so levels 0 to 5 get their weapon name
            // and any other level keeps the previous text.
            switch (currentLv)
            {
                case 0:
                    phaseWeapon.text = weaponStr[0];                    
                    break;
                case 1:
                    phaseWeapon.text = weaponStr[1];                   
                    break;
                case 2:
                    phaseWeapon.text = weaponStr[2];                   
                    break;
                case 3:
                    phaseWeapon.text = weaponStr[3];                   
                    break;
                case 4:
                    phaseWeapon.text = weaponStr[4];                   
                    break;
                case 5:
                    phaseWeapon.text = weaponStr[5];                  
                    break;
            }       
            // Stamped after the panel is shown, so MessageTimer hides the notice 3 seconds from
            // now.
            BeginShowTime = DateTime.Now;
        }
        /// <summary>
        /// 更新得分框
        /// </summary>
        private void UpdataScoreMessagePanel(int Lv, int WinTeam, int team1Score, int team2Score)
        {
            ShowWinTeam(WinTeam);
            ShowTeamsScores(team1Score, team2Score);
            // Expects Lv of at least 1, because the previous level's score is read at Lv - 1.
            ShowLastStageaddScore(Lv);
            ShowNextStageWeapon(Lv);
            BeginShowTime1 = DateTime.Now;
        }        
        /// <summary>
        /// 显示获胜队伍
        /// </summary>
        /// <param name="WinTeam">获胜队伍</param>
        private void ShowWinTeam(int WinTeam)
        {
           // Team 2 winning shows the Team1 text object and team 1 winning shows Team2; any other
           // value leaves both as they were.
           if(WinTeam == 2)
            {
                Team1.gameObject.SetActive(true);
                Team2.gameObject.SetActive(false);
            }
            else if (WinTeam == 1)
            {
                Team1.gameObject.SetActive(false);
                Team2.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 显示左右队分数
        /// </summary>
        private void ShowTeamsScores(int team1Score, int team2Score)
        {
            leftScore.text = ""+team1Score;
            rightScore.text = ""+team2Score;
        }
        /// <summary>
        /// 显示上个阶段增加的分数
        /// </summary>
        private void ShowLastStageaddScore(int lv)
        {
            // Example: at lv 3 with default scores this reads index 2 and shows 1.
            int lastscore = scoresArray[lv - 1];
            Score.text =""+ lastscore;
        }
        /// <summary>
        /// 显示下个阶段的武器
        /// </summary>
        private void ShowNextStageWeapon(int lv)
        {
            // Lv indexes the six weapon names directly, so it must lie between 0 and 5.
            nextStage.text = weaponStr[lv];
        }
        /// <summary>
        /// 更新武器选择框
        /// </summary>
        private void UpdateSelectWeapon()
        {
            DrawSelectWeapon(kingOfGunShowWeaponList);            
            // Levels 0 to 4 show a single weapon icon per slot. Level 5 instead shows a knife and
            // a grenade pair per slot, taken from WeaponNames and WeaponNames2 at the same index,
            // so WeaponNames2 needs at least as many entries. Other levels leave the icons
            // unchanged but still show the panel.
            if (currentLv >= 0 && currentLv < 5)
            {
                for (int i = 0; i < kingOfGunShowWeaponList.WeaponNames.Count; i++)
                {                    
                    weaponArray[i].gameObject.SetActive(true);
                    kniefArray[i].gameObject.SetActive(false);
                    grenadesArray[i].gameObject.SetActive(false);                                        
                    string weaponResName = kingOfGunShowWeaponList.WeaponNames[i].ToString().Trim();
                    // Icons load from the bundle "Weapons/weapon_" plus the trimmed name, with
                    // asset "icon_" plus the name.
                    weaponArray[i].sprite = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + weaponResName, "icon_" + weaponResName);
                }
            }
            else if(currentLv ==5)
            {
                for (int i = 0; i < kingOfGunShowWeaponList.WeaponNames.Count; i++)
                {
                    weaponArray[i].gameObject.SetActive(false);
                    kniefArray[i].gameObject.SetActive(true);
                    grenadesArray[i].gameObject.SetActive(true);
                    string weaponResName = kingOfGunShowWeaponList.WeaponNames[i].ToString().Trim();
                    string weaponResName2 = kingOfGunShowWeaponList.WeaponNames2[i].ToString().Trim();
                    kniefArray[i].sprite = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + weaponResName, "icon_" + weaponResName);
                    grenadesArray[i].sprite = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + weaponResName2, "icon_" + weaponResName2);
                }
            }
                // Shown at every level, after the slots are laid out.
                SelectWeaponPanel.SetActive(true);
        }
        /// <summary>
        /// 画武器选择区
        /// </summary>
        private void DrawSelectWeapon(KingOfGunShowWeaponListData data)
        {
            // Activates the first Count slots and hides the rest, so with 4 names Select1 to
            // Select4 show and Select5 and Select6 hide. A count above 6 would index past the
            // arrays.
            int weaponSelectionCount = data.WeaponNames.Count;
            WeaponList.transform.localPosition = WeaponListPosition;
            for (int i = 0; i < weaponSelectionCount; i++)
            {
                SelectArray[i].gameObject.SetActive(true);
            }
            for (int i = weaponSelectionCount; i < 6; i++)
            {
                SelectArray[i].gameObject.SetActive(false);
            }           
        }
        /// <summary>
        /// 隐藏武器选择框
        /// </summary>
        private void HideSelectWeaponPanel()
        {           
             // Immediate hide used on death; MessageTimer would otherwise hide the panel only when
             // five seconds have passed.
             SelectWeaponPanel.gameObject.SetActive(false);
        }
    }
}
