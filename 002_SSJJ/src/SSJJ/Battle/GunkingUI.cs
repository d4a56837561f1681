/*
 * Drives the gun-king mode HUD. It draws a mm:ss clock from digit sprites, a progress bar and
 * leader marker across eight weapon stages, and lights the stage icons reached. It also shows a
 * weapon selection panel with a five-second countdown, a phase banner after an upgrade, and a
 * winner panel. Awake caches the widgets and the track geometry, then registers the event
 * handlers. Those handlers store the leader and self score data and update the widgets from it.
 * Update polls TimeManager and the two show timestamps, so the clock and the timed hiding keep
 * working between events.
 */
using UnityEngine;
using System;
using Loader;
using UnityEngine.UI;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Event;

namespace SSJJ.Battle {
    public class GunkingUI: MonoBehaviour {
        /**计时**/
        int timeRemaining = 0;
        /// <summary>
        /// Digit sprites indexed by their digit 0 to 9, loaded in Awake and used by DrawTime for
        /// each of the four clock positions.
        /// </summary>
        private Sprite[] times = new Sprite[10]; 
        /// <summary>
        /// Phase banner texts: index 0 is shown at level 0, index 2 at level 7, and index 1 for
        /// every level in between.
        /// </summary>
        private string[] phaseTextStr = new string[]{LanguageManager.GetString(1732),LanguageManager.GetString(1733),LanguageManager.GetString(1734)};
        /// <summary>
        /// Weapon names indexed by the player's level 0 to 7, read by ShowCurrentLvWeaponMessage.
        /// </summary>
        private string[] weaponStr = new string[]{LanguageManager.GetString(98),LanguageManager.GetString(102),LanguageManager.GetString(99),LanguageManager.GetString(101),LanguageManager.GetString(103),LanguageManager.GetString(104),LanguageManager.GetString(108),LanguageManager.GetString(119)};

        /// <summary>
        /// The five selection buttons and their weapon icons share slot indices, so a weapon list
        /// can fill at most five slots.
        /// </summary>
        private UnityEngine.UI.Button[] SelectArray=new UnityEngine.UI.Button[5];
        private UnityEngine.UI.Image[] weaponArray=new UnityEngine.UI.Image[5];
        private int selfCurrentLv=0;
        /// <summary>
        /// Used only to derive average, the track distance per kill.
        /// </summary>
        private const int totalKillNumbers=20; //总击别
        /// <summary>
        /// The track from weaponPhase0 to the gunking image is split into this many equal stages,
        /// one per level.
        /// </summary>
        private const float stage = 8f;
        private UnityEngine.UI.Text number;

        private UnityEngine.UI.Image time1;
        private UnityEngine.UI.Image time2;
        private UnityEngine.UI.Image time3;
        private UnityEngine.UI.Image time4;

        private UnityEngine.UI.Image weaponPhase0;
        private UnityEngine.UI.Image weaponPhase1;
        private UnityEngine.UI.Image weaponPhase2;
        private UnityEngine.UI.Image weaponPhase3;
        private UnityEngine.UI.Image weaponPhase4;
        private UnityEngine.UI.Image weaponPhase5;
        private UnityEngine.UI.Image weaponPhase6;
        private UnityEngine.UI.Image weaponPhase7;

        private UnityEngine.UI.Image point0;
        private UnityEngine.UI.Image point1;
        private UnityEngine.UI.Image point2;
        private UnityEngine.UI.Image point3;
        private UnityEngine.UI.Image point4;
        private UnityEngine.UI.Image point5;
        private UnityEngine.UI.Image point6;
        private UnityEngine.UI.Image point7;

        private UnityEngine.UI.Image gunking;
        /// <summary>
        /// Both values are in the parent's local units and are set once in Awake from the layout.
        /// </summary>
        float stageLength;
        float progressLength;
        private UnityEngine.UI.Image progress;

        private UnityEngine.UI.Image myself;
        private Vector3 myselfPosition;
        private UnityEngine.UI.Image theBest;
        /// <summary>
        /// Start position of the leader marker, captured in Awake; each update resets the marker to
        /// it before adding the offset, so offsets do not pile up.
        /// </summary>
        private Vector3 theBestPosition;
        private UnityEngine.UI.Text theBestName;
        private UnityEngine.UI.Image Success;
        private UnityEngine.UI.Text theWinnerNameText;
        private UnityEngine.UI.Text phaseText;
        private UnityEngine.UI.Text phaseWeapon;
        private string theWinnerNameStr="";
        /// <summary>
        /// Times the weapon panel and the phase banner were last shown; MessageTimer hides each one
        /// once more than five seconds have passed. Until first set, both hold DateTime's default
        /// value, so both are hidden from the first frame.
        /// </summary>
        public DateTime BeginShowTime;
        public DateTime BeginShowTime1;
        private GameObject SelectWeaponPanel;
        private UnityEngine.UI.Text time;
        private GameObject WeaponList;

        private KingOfGunShowWeaponListData kingOfGunShowWeaponList;
        /// <summary>
        /// True while the weapon panel countdown runs; set by ShowWeaponList and cleared by Update
        /// after five seconds.
        /// </summary>
        private bool isSelectWeapon=false;
        Vector3 WeaponListPosition;

        KingOfGunScoreData GunKingInfodata;
        KingOfGunScoreData SelfInfodata;
        float average;
        /// <summary>
        /// Whole seconds elapsed since the weapon panel opened. It starts at 10 so that the first
        /// check after opening always differs and writes the first countdown digit.
        /// </summary>
        private int timeRemain=10;
        /// <summary>
        /// Caches every widget by name, loads the digit sprites, hides the stage icons, banner,
        /// winner panel and leader marker, and derives the track geometry. All of this is done
        /// before the event handlers that depend on it are registered.
        /// </summary>
        public void Awake()
        {
            //获得所有组件
            number = ObjectUtility.FindComponent<UnityEngine.UI.Text>("number");  //剩余击别
            weaponPhase0 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("weaponphase0");
            weaponPhase1 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("weaponphase1");
            weaponPhase2 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("weaponphase2");
            weaponPhase3 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("weaponphase3");
            weaponPhase4 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("weaponphase4");
            weaponPhase5 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("weaponphase5");
            weaponPhase6 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("weaponphase6");
            weaponPhase7 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("weaponphase7");
            point0 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("point0");
            point1 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("point1");
            point2 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("point2");
            point3 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("point3");
            point4 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("point4");
            point5 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("point5");
            point6 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("point6");
            point7 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("point7");
            gunking = ObjectUtility.FindComponent<UnityEngine.UI.Image>("gunking");
            progress = ObjectUtility.FindComponent<UnityEngine.UI.Image>("progress");
            
            theBest = ObjectUtility.FindComponent<UnityEngine.UI.Image>("theBest");
            theBestPosition = theBest.transform.localPosition;
            theBestName = ObjectUtility.FindComponent<UnityEngine.UI.Text>("theBeatName");
            phaseText = ObjectUtility.FindComponent<UnityEngine.UI.Text>("phaseText");
            phaseWeapon = ObjectUtility.FindComponent<UnityEngine.UI.Text>("phaseWeapon");
            time1 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("time1");
            time2 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("time2");
            time3 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("time3");
            time4 = ObjectUtility.FindComponent<UnityEngine.UI.Image>("time4");
            //mission success信息
            Success=ObjectUtility.FindComponent<UnityEngine.UI.Image>("Success");
            theWinnerNameText=ObjectUtility.FindComponent<UnityEngine.UI.Text>("theWinnerName");

            for(int i=0;i<10;i++){
                times[i]=AssetManager.GetSprite("Scenes/scene_battle_asset_gunking","TimeNumber_"+i,"TimeNumber");
            }
            SelectWeaponPanel=ObjectUtility.FindObject("SelectWeaponPanel");
            WeaponList=ObjectUtility.FindObject("WeaponList");
            time=ObjectUtility.FindComponent<UnityEngine.UI.Text>("time");
            // Buttons are looked up as Select1 to Select5, each with an Image child named weapon.
            for(int i=0;i<5;i++){
                SelectArray[i]=ObjectUtility.FindComponent<UnityEngine.UI.Button>("Select"+(i+1));
                weaponArray[i]=ObjectUtility.FindComponentInChild<UnityEngine.UI.Image>(SelectArray[i].transform,"weapon");
            }

            phaseText.enabled=false;
            phaseWeapon.enabled=false;
            weaponPhase0.enabled = false;
            weaponPhase1.enabled = false;
            weaponPhase2.enabled = false;
            weaponPhase3.enabled = false;
            weaponPhase4.enabled = false;
            weaponPhase5.enabled = false;
            weaponPhase6.enabled = false;
            weaponPhase7.enabled = false;
            point0.enabled = false;
            point1.enabled = false;
            point2.enabled = false;
            point3.enabled = false;
            point4.enabled = false;
            point5.enabled = false;
            point6.enabled = false;
            point7.enabled = false;
            Success.gameObject.SetActive(false);
            theBest.gameObject.SetActive(false);
            // Track length is the horizontal distance from the first stage icon to the gunking
            // image. For example, 400 units gives stageLength 50 and average 20.
            progressLength=gunking.transform.localPosition.x-weaponPhase0.transform.localPosition.x;
            average=progressLength/totalKillNumbers;
            stageLength = progressLength/stage;
            // Registered last so the handlers find every field above ready; OnDestroy removes the
            // registration.
            EventBehavior.GenEvent(this);
        }
        // Use this for initialization
        void Start ()
        {
            
        }
        
        // Update is called once per frame
        void Update ()
        {
            // The clock redraws only when the integer seconds change, not on every frame.
            if(timeRemaining!=TimeManager.Instance.RemainingSectionTime)//设置显示时间  单位：秒
            {
                timeRemaining=TimeManager.Instance.RemainingSectionTime;
                DrawTime();
            }
            // Runs every frame, so the five-second hiding of the panel and banner happens even
            // when no event arrives.
            MessageTimer();
            //***********监测是否是倒计时器
            if(isSelectWeapon){
                // The countdown shows 4 minus the whole elapsed seconds: 0 s shows 4 and 4 s shows
                // 0. At 5 s the flag clears before any text is written, which leaves 0 on screen.
                if(timeRemain != (int)(DateTime.Now-BeginShowTime).TotalSeconds){
                    timeRemain=(int)(DateTime.Now-BeginShowTime).TotalSeconds;
                    if(timeRemain>=5){
                        isSelectWeapon=false;
                        return;
                    }
                    time.text=""+(4-timeRemain);
                }
            }
        }

        public void OnDestroy() {
            EventBehavior.ClearEvent(this);
        }

        // 获得Gunking杀击数最多的玩家信息
        [GenEventable("kingOfGunKingInfo")]
        public void kingOfGunKingInfo(object args){
            // Keeps the leader's data and name; ShowMissionSuccessInfo later reuses the name, so
            // the winner panel shows whoever was leader last.
            GunKingInfodata=args as KingOfGunScoreData;
            theWinnerNameStr=GunKingInfodata.PlayerName;
            BattleGameManager.Instance.GunkingId=GunKingInfodata.PlayerId;
            
            
            ShowTheBestImage();
            ChangeTheBestName();
            UpdateTheBestProgress();

        }
        // 获得自身的信息
        [GenEventable("kingOfGunSelfInfo")]
        public void kingOfGunSelfInfo(object args){
            // One score message updates the remaining-kill count, the stage icon and the progress
            // bar, then stores the level that the delayed phase banner reads.
            SelfInfodata=args as KingOfGunScoreData;
            BattleGameManager.Instance.GunkingCurrentLv= SelfInfodata.Lv;
            NextStageKillNumber(SelfInfodata.CurKillNum,SelfInfodata.MaxKillNum);
            DrawCurrentWeaponImage(SelfInfodata.Lv);
            UpdateProgress(SelfInfodata.Lv,SelfInfodata.CurKillNum);
            selfCurrentLv=SelfInfodata.Lv;
        }
        /// <summary>
        /// 也就是武器升级了
        /// </summary>
        /// <param name="args"></param>
        [GenEventable("upgradeWeaponLv")]
        public void upgradeWeaponLv(object args){
            // Invoke calls the method by name after 2.5 seconds, so renaming
            // ShowCurrentLvWeaponMessage breaks this without a compile error. The banner uses
            // selfCurrentLv as it stands when the call fires.
            this.Invoke("ShowCurrentLvWeaponMessage",2.5f);
        }
        [GenEventable("ShowWeaponList")]
        public void ShowWeaponList(object args){
            kingOfGunShowWeaponList=args as KingOfGunShowWeaponListData;
            // UpdateSelectWeapon is called by name after 0.01 seconds while the five-second window
            // starts now, so the panel stays visible for slightly less than five seconds.
            this.Invoke("UpdateSelectWeapon",0.01f);
            BeginShowTime=DateTime.Now;
            isSelectWeapon=true;
            
        }
        [GenEventable("HideSelectWeaponPanel")]
        public void HideSelectWeaponPanel(object args){
            HideSelectWeaponPanel();
        }
        [GenEventable("ShowMissionSuccess")]
        public void ShowMissionSuccess(object args){
            ShowMissionSuccessInfo();
        }

        public void MessageTimer(){
            TimeSpan a = DateTime.Now-BeginShowTime;
            TimeSpan b = DateTime.Now-BeginShowTime1;
            // Uses strictly greater than 5, so the hide lands on the first frame past five
            // seconds.
            if(a.TotalSeconds>5){
                 SelectWeaponPanel.SetActive(false);
            }
            if(b.TotalSeconds>5){
                phaseText.enabled=false;
                phaseWeapon.enabled=false;
            }

        }
         private void DrawTime()
        {
            // Splits the seconds into mm:ss digits; for 125 seconds, m=2 and s=5, giving digits 0,
            // 2, 0, 5.
            int m = timeRemaining / 60;
            int s = timeRemaining % 60;
            int m10 = m  / 10;
            int m1 = m % 10;
            int s10 = s / 10;
            int s1 = s % 10;
            // Digits are applied only if the sprite for the tens-of-minutes digit loaded, since a
            // missing Unity object tests false.
            if(times[m10])
            {
                time1.overrideSprite = times[m10];
                time2.overrideSprite = times[m1];
                time3.overrideSprite = times[s10];
                time4.overrideSprite = times[s1];
            }         
        }

        /// <summary>
        /// 更新武器选择界面
        /// /// </summary>
        void UpdateSelectWeapon(){
            
            // Shows the first WeaponNames.Count buttons and fills their icons; the count must stay
            // at most five to fit the arrays.
            DrawSelectWeapon(kingOfGunShowWeaponList);
            for(int i=0;i<kingOfGunShowWeaponList.WeaponNames.Count;i++ ){
                
                weaponArray[i].gameObject.SetActive(true);
                
                // Each trimmed name picks both the asset path Weapons/weapon_name and the sprite
                // icon_name.
                string weaponNameOnly=kingOfGunShowWeaponList.WeaponNames[i].ToString().Trim();
                weaponArray[i].sprite=BattleUtility.LoadAsset<Sprite>("Weapons/weapon_"+weaponNameOnly,"icon_"+weaponNameOnly);
            }
            SelectWeaponPanel.SetActive(true);
        }

        /// <summary>
        /// For 3 names, Select1 to Select3 are shown and Select4 and Select5 are hidden, so buttons
        /// left over from an earlier, longer list disappear.
        /// </summary>
        private void DrawSelectWeapon(KingOfGunShowWeaponListData data){
            int count=data.WeaponNames.Count;
            for(var i=0;i<count;i++){
                SelectArray[i].gameObject.SetActive(true);
            }
            for(var i=count;i<5;i++){
                SelectArray[i].gameObject.SetActive(false);
            }
        }

        private void HideSelectWeaponPanel(){
            SelectWeaponPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示当前阶段已经获得的武器信息
        /// /// </summary>
        private void ShowCurrentLvWeaponMessage(){

            // Both labels are enabled before the switch, so a level outside 0 to 7 shows them with
            // their previous text.
            phaseText.enabled=true;
            phaseWeapon.enabled=true;
            BeginShowTime1=DateTime.Now;
            switch(selfCurrentLv){
                case 0:
                phaseText.text=phaseTextStr[0];
                phaseWeapon.text=weaponStr[0];//手枪
                break;
                case 1:
                phaseText.text=phaseTextStr[1];
                phaseWeapon.text=weaponStr[1];//匕首
                break;
                case 2:
                phaseText.text=phaseTextStr[1];
                phaseWeapon.text=weaponStr[2];//双枪
                break;
                case 3:
                phaseText.text=phaseTextStr[1];
                phaseWeapon.text=weaponStr[3];//狙击枪
                break;
                case 4:
                phaseText.text=phaseTextStr[1];
                phaseWeapon.text=weaponStr[4];//左轮
                break;
                case 5:
                phaseText.text=phaseTextStr[1];
                phaseWeapon.text=weaponStr[5];//炸弹
                break;
                case 6:
                phaseText.text=phaseTextStr[1];
                phaseWeapon.text=weaponStr[6];//铁锹
                break;
                case 7:
                phaseText.text=phaseTextStr[2];
                phaseWeapon.text=weaponStr[7];//冲锋枪
                break;

            }
        }

        /// <summary>
        /// Kills left until the next stage; MaxKillNum 3 with CurKillNum 1 shows 2.
        /// </summary>
        private void NextStageKillNumber(int CurKillNum,int MaxKillNum){
            int resultNum=MaxKillNum -CurKillNum;
            number.text=""+resultNum;
        }

        /// <summary>
        /// Only enables the icon and point for the given level and never hides earlier ones, so the
        /// icons of stages already reached stay lit.
        /// </summary>
        private void DrawCurrentWeaponImage(int current){
            switch(current){
                case 0:
                weaponPhase0.enabled=true;
                point0.enabled=true;
                break;
                case 1:
                weaponPhase1.enabled=true;
                point1.enabled=true;
                break;
                case 2:
                weaponPhase2.enabled=true;
                point2.enabled=true;
                break;
                case 3:
                weaponPhase3.enabled=true;
                point3.enabled=true;
                break;
                case 4:
                weaponPhase4.enabled=true;
                point4.enabled=true;
                break;
                case 5:
                weaponPhase5.enabled=true;
                point5.enabled=true;
                break;
                case 6:
                weaponPhase6.enabled=true;
                point6.enabled=true;
                break;
                case 7:
                weaponPhase7.enabled=true;
                point7.enabled=true;
                break;
                default:
                Debug.LogError("当前阶段传入参数出错!");
                break;
            }

        }

        /// <summary>
        /// Each full level fills one stage. Within a level, each kill adds a third of a stage below
        /// level 4 and half a stage from level 4 on. With progressLength 400 (stageLength 50),
        /// level 2 with 1 kill fills (100 + 16.7) / 400 ≈ 0.29, and level 5 with 1 kill fills (250
        /// + 25) / 400 = 0.6875.
        /// </summary>
        private void UpdateProgress(int currentLv,int CurKillNum){
            Debug.Log("CurLv : "+currentLv+" CurKill : "+CurKillNum);
            Debug.Log((stageLength*currentLv+CurKillNum*stageLength/3)/progressLength);
            if(currentLv<4){
                progress.fillAmount=(stageLength*currentLv+CurKillNum*(stageLength)/3)/progressLength;
            }else
            {
                progress.fillAmount=(stageLength*currentLv+CurKillNum*(stageLength)/2)/progressLength;
            }
        }

        /// <summary>
        /// 展示成功后，任务结束信息
        /// </summary>
        private void ShowMissionSuccessInfo(){
            Success.gameObject.SetActive(true);
            theWinnerNameText.text=theWinnerNameStr;
        }

        
        private void ChangeTheBestName(){
            theBestName.text=this.theWinnerNameStr;
        }

        private void ShowTheBestImage(){
            theBest.gameObject.SetActive(true);
        }

        private void HideMyselfImage(){
            if(GunKingInfodata.PlayerId==SelfInfodata.PlayerId){
                myself.enabled=false;
            }else{
                 myself.enabled=true;
            }

        }

        /// <summary>
        /// 更新自身进度
        /// </summary>
        private void UpdateMyselfProgress(){
            myself.transform.localPosition=myselfPosition;
            int myCurrentLv=SelfInfodata.Lv;
            int MyCurKillNum=SelfInfodata.CurKillNum;
            int num = myCurrentLv*5+MyCurKillNum;
            myself.transform.localPosition+=Vector3.right*average*num;
            
        }

        /// <summary>
        /// 更新对手进度
        /// </summary>
        private void UpdateTheBestProgress(){
            // Moves the leader marker from its saved start by the same distance the progress bar
            // uses, so the marker lines up with the fill. With stageLength 50, level 2 and 1 kill
            // move it about 116.7 units right.
            theBest.transform.localPosition=this.theBestPosition;
            int myCurrentLv=GunKingInfodata.Lv;
            int MyCurKillNum=GunKingInfodata.CurKillNum;
            int num = myCurrentLv*3+MyCurKillNum;
            if(myCurrentLv<4){
                theBest.transform.localPosition+=Vector3.right*(stageLength*myCurrentLv+MyCurKillNum*(stageLength)/3);
            }else
            {
                theBest.transform.localPosition+=Vector3.right*(stageLength*myCurrentLv+MyCurKillNum*(stageLength)/2);
            }
        }
    }
}
