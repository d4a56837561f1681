/*
 * Drives the battle HUD. Awake finds or instantiates the HUD objects, hides them, and picks which
 * end-of-round award panels suit the current race type. Methods tagged GenEventable are bound in
 * OnEnable and unbound in OnDisable; they react to game events by setting flags and timers such as
 * GameStart, reliveProgress and invincibleProgress. Update runs once per frame and reads those
 * flags to animate the countdown, the relive and invincible bars and the bow charge. It also
 * refreshes the log, debug and ping text and samples the frame rate. Sustained frame rates below
 * 25 lower the quality level and send timed statistics events.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Utility;
using SSJJ;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Manager;
using SSJJ.Network;
using SSJJ.Event;
using SSJJ.Sound;
using SSJJ.Data;
using SSJJ.Login;
using SSJJ.Scene;
using SSJJ.UI;
using DG.Tweening;

namespace SSJJ.Battle
{
	/// <summary>
	/// 用于显示战场的通用的User Interface
	/// </summary>
	public class BattleSceneUI : MonoBehaviour
	{
		public Image ScreenEffect;	//屏幕效果
        public Text LogText = null;
        public Text FPSText = null;

        //计算fps用
        private float updateInterval = 0.5f;
        /// <summary>
        /// Frame-rate sampling state: updateFPS counts timeLeft down from updateInterval, summing
        /// instantaneous rates into accum and frames, and stores the interval average in fps.
        /// </summary>
        private float timeLeft = 0.0f;
        private float accum = 0.0f;
        private float frames = 0.0f;
        private float fps = 0.0f;
        private float last = 0.0f;

        /// <summary>
        /// Rolling log buffer filled by onLog; log is the joined text shown in LogText, and
        /// lastLogTime drives the 10-second clear in Update.
        /// </summary>
        private string log = "";
        private IList<string> logs = new List<string>();
        private DateTime lastLogTime;

        private Text testlabel;

        private GameObject showObject = null;

        /// <summary>
        /// Hero-weapon broadcast state: the list is a FIFO queue drained by StartShowHeroWeapon,
        /// and IsShowNow is true while that coroutine runs so that only one instance ever drains
        /// it.
        /// </summary>
        private GameObject HeroWeaponBoradcast = null;
		private Text HeroWeaponBoradcastContent = null;
		private Image HeroWeaponBroadcastBg = null;
        public List<FriendlyData> HeroWeaponBroadcastShowList = new List<FriendlyData>();
		private bool IsShowNow = false;

        /// <summary>
        /// Elapsed seconds of the section-start countdown, clamped to 0..3 in UpdateGameStart;
        /// StartNewSection seeds it with the whole seconds already passed since the section began.
        /// </summary>
        private float GameStartTimer = 10;
        /// <summary>
        /// Seconds the invincible bar has been shown; compared against getInvincibleTime, which is
        /// 1 or 3 seconds.
        /// </summary>
        private float invincibleTimer = 0;
        /// <summary>
        /// Relive wait in seconds, loaded in BeKilled from either the battle manager's override or
        /// the room setting.
        /// </summary>
        private float reliveTime = 3;
        public bool GameStart = false;
        public bool reliveProgress = false;
        public bool hasPlaySectionSound = false;
        public bool invincibleProgress = false;
        private GameObject Relived;
        private GameObject Reliving;
        public Slider progress;
        public Slider invincibleprogress;
        private Image start;
        private Image start1;
        private Image start2;
        private Image start3;
        private Text reliveTimeText;
        private Text invincibleTimeText;
        /// <summary>
        /// Seconds elapsed in the current relive wait; UpdateReliveProgress ends the wait once this
        /// exceeds reliveTime.
        /// </summary>
        private float reliveTimer;

        #region 底部战况评价
        /// <summary>
        /// End-of-round award panels; Awake hides the ones that do not apply to the race type, and
        /// LastMvpData or BioBest fill the rest.
        /// </summary>
        private GameObject lastMvp;
        private GameObject bestKill;
        private GameObject bestRelive;
        private GameObject bestDamage;
        private GameObject bestCure;

        private GameObject bestHuman;
        private GameObject bestDoun;

        private Text BestKillName;
        private Text BestKillNum;

        private Text BestReliveName;
        private Text BestReliveNum;

        private Text BestDamageName;
        private Text BestDamageNum;

        private Text BestCureName;
        private Text BestCureNum;

        private Text BestHumanName;
        private Text BestHumanNum;

        private Text BestDounName;
        private Text BestDounNum;

        private Image RuleTitle;
        private Text RuleText;

        /// <summary>
        /// Set once ShowRuleTitle runs with a player entity, so the rule banner appears only on the
        /// first section this component sees.
        /// </summary>
        private bool hasShowRuleTitle = false;
        #endregion

        private GameObject changeWeaponPanel;
        private GameObject changeWeaponName;
        private Image changeWeaponSprite;
        private GameObject loadingMask;
        private Text pingText;
        private Image wifiImage;
        private GameObject ChangeToObserver;
        public Text WaitPlayersText;
        public Text GameStartText;
        public Text ChangeTeam;
        public Text RelivemessageImg;
        public Text ModeChangeTip;
        private Image BowProgressIcon;
        private GameObject BowPower;
        /// <summary>
        /// Latest strings routed by onGetStringInfo by their prefix; drawFPS shows them in the
        /// test-build debug text.
        /// </summary>
        private string masteryString = "";
        private string masterySpeed = "";
        private string masterySpread = "";
        private string masteryDistance = "";
        /// <summary>
        /// Average frame rate below which checkFPS lowers the quality level by one step.
        /// </summary>
        public const int TargetQualityFPS = 25;
        /// <summary>
        /// Static, so it survives scene loads. -1 means no low-rate verdict yet; checkFPS stores
        /// the 30-second average here and resets it to -1 if the average is at least 25. 26 marks
        /// that quality was lowered, which stops further checks and makes Start lower quality again
        /// in the next battle.
        /// </summary>
        public static float RunTimeAvg30_FPS = -1f;
        DateTime startTime;
        /// <summary>
        /// Recent interval averages, capped at 120 entries (about 60 seconds at 0.5 s per sample);
        /// aveFPS averages them.
        /// </summary>
        private IList<float> fpsList = new List<float>();
        /// <summary>
        /// Per statistics-event id: statLog counts sends in this component and statTime holds the
        /// last send time; sendStat uses both to limit repeats.
        /// </summary>
        private Hashtable statLog = new Hashtable();
        private Hashtable statTime = new Hashtable();
        /// <summary>
        /// SceneEffectShowTime is the hide delay used when a "none" request arrives within 0.5 s of
        /// an effect starting; SceneEffectStartTime is the realtimeSinceStartup value when the
        /// current effect started.
        /// </summary>
        private float SceneEffectShowTime = 2.0f;
        private float SceneEffectStartTime = 0;


        /// <summary>
        /// Finds every HUD element by name and puts it in its hidden starting state. Each lookup
        /// expects the named object to exist in the loaded scene. Rule-dependent panel choices read
        /// BattleGameManager.Instance.RaceType, so the battle manager must already hold the race
        /// type.
        /// </summary>
        public void Awake()
        {
            // CommonUI is created only if no instance exists and is kept across scene loads, so
            // later battles reuse the first one.
            GameObject obj = ObjectUtility.FindObject("CommonUI");
            if ( obj == null )
            {
                obj = Instantiate( AssetManager.GetGameObject( "Scenes/scene_common_asset", "CommonUI" ) ) as GameObject;
                obj.name = "CommonUI";
                DontDestroyOnLoad( obj );
            }

            // The ping widget is instantiated fresh for each battle; DrawPingInfo writes its text
            // and icon every frame.
            GameObject pingObj = Instantiate(AssetManager.GetGameObject("Scenes/scene_battle_asset","PingInfoUI"))as GameObject;
            pingText = pingObj.transform.Find("Ping").GetComponent<Text>();
            wifiImage = pingObj.transform.Find("Panel").GetComponent<Image>();
            LogText = ObjectUtility.FindComponent<Text>( "LogText" );
            FPSText = ObjectUtility.FindComponent<Text>( "FPSText" );
            FPSText.text = "";
            testlabel = ObjectUtility.FindComponent<Text>( "testlabel" );

            // Starts the first FPS sampling interval at the full 0.5 s.
            timeLeft = updateInterval;

            HeroWeaponBoradcast = ObjectUtility.FindObject("HeroWeaponBoradcast");
            HeroWeaponBoradcastContent = ObjectUtility.FindComponent<Text>("HeroWeaponBoradcastContent");
            HeroWeaponBroadcastBg = ObjectUtility.FindComponent<Image>("HeroWeaponBroadcastBg");
            HeroWeaponBoradcast.SetActive(false);

            start = ObjectUtility.FindComponent<Image>("start");
            start1 = ObjectUtility.FindComponent<Image>("start1");
            start2 = ObjectUtility.FindComponent<Image>("start2");
            start3 = ObjectUtility.FindComponent<Image>("start3");
            progress = ObjectUtility.FindComponent<Slider>("Progress");
            invincibleprogress = ObjectUtility.FindComponent<Slider>("InvincibleProgress");

            Relived = ObjectUtility.FindObject("Relived");
            Reliving = ObjectUtility.FindObject("SelfReliving");
            reliveTimeText = ObjectUtility.FindComponent<Text>("RelivingTime");
            invincibleTimeText = ObjectUtility.FindComponent<Text>("invincibleTime");
            RelivemessageImg = GameObject.Find("RelivemessageImg").GetComponent<Text>();
            // The relive message text differs for the rob-chicken rule; any other rule uses the
            // general message.
            if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
                RelivemessageImg.text = LanguageManager.GetString(3540);
            else
                RelivemessageImg.text = LanguageManager.GetString(1659);
            Relived.SetActive(false);
            Reliving.SetActive(false);
            start.gameObject.SetActive(false);
            start1.gameObject.SetActive(false);
            start2.gameObject.SetActive(false);
            start3.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
            invincibleprogress.gameObject.SetActive(false);

            #region 战况评价
            lastMvp = ObjectUtility.FindObject("LastMvp");
            bestKill = ObjectUtility.FindObject("BestKill");
            bestRelive = ObjectUtility.FindObject("BestRelive");
            bestDamage = ObjectUtility.FindObject("BestDamage");
            bestCure = ObjectUtility.FindObject("BestCure");
            bestHuman = ObjectUtility.FindObject("BestHuman");
            bestDoun = ObjectUtility.FindObject("BestDoun");
            BestKillName = ObjectUtility.FindComponent<Text>("BestKillName");
            BestKillNum = ObjectUtility.FindComponent<Text>("BestKillNum");
            BestReliveName = ObjectUtility.FindComponent<Text>("BestReliveName");
            BestReliveNum = ObjectUtility.FindComponent<Text>("BestReliveNum");
            BestDamageName = ObjectUtility.FindComponent<Text>("BestDamageName");
            BestDamageNum = ObjectUtility.FindComponent<Text>("BestDamageNum");
            BestCureName = ObjectUtility.FindComponent<Text>("BestCureName");
            BestCureNum = ObjectUtility.FindComponent<Text>("BestCureNum");
            BestHumanName = ObjectUtility.FindComponent<Text>("BestHumanName");
            BestHumanNum = ObjectUtility.FindComponent<Text>("BestHumanNum");
            BestDounName = ObjectUtility.FindComponent<Text>("BestDounName");
            BestDounNum = ObjectUtility.FindComponent<Text>("BestDounNum");
            WaitPlayersText = UIUtility.FindText("WaitPlayersText");
            GameStartText = UIUtility.FindText("GameStartText");
            ChangeTeam = UIUtility.FindText("ChangeTeam");
            WaitPlayersText.enabled = false;
            GameStartText.enabled = false;
            ChangeTeam.enabled = false;
            ModeChangeTip = UIUtility.FindText("ModeChangeTip");
            ModeChangeTip.enabled = false;

            // Damage awards are hidden by default and shown again only for bounty mode, below.
            bestDamage.SetActive(false);
            BowPower = GameObject.Find("BowPower");
            BowProgressIcon = ObjectUtility.FindComponent<Image>("BowProgressIcon");             
            BowPower.SetActive(false);            

            if (!Rule.isDeathRule(BattleGameManager.Instance.RaceType))
            {
                bestRelive.SetActive(false);
            }
            if (!Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
            {
                bestCure.SetActive(false);
            }
            // Bio mode shows only the human and zombie awards; every other mode hides those two
            // and keeps kill plus its rule-specific panel.
            if (!Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                bestHuman.SetActive(false);
                bestDoun.SetActive(false);
            }
            else
            {
                bestKill.SetActive(false);
                bestDamage.SetActive(false);
                bestCure.SetActive(false);
            }

            if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType))
            {
                bestDamage.SetActive(true);
            }
            else
            {
                // When only the kill award is left visible, it is moved to (0, -120) so it does
                // not sit alone at its default offset.
                if (!bestHuman.activeSelf && !bestDoun.activeSelf && !bestRelive.activeSelf && !bestCure.activeSelf)
                    bestKill.transform.localPosition = new Vector2(0, -120);
            }

            lastMvp.SetActive(false);
            RuleTitle = ObjectUtility.FindComponent<Image>("RuleTitle");
            RuleText = ObjectUtility.FindComponent<Text>("RuleText");
            RuleTitle.gameObject.SetActive(false);

            #endregion

            changeWeaponPanel = ObjectUtility.FindObject("ChangeWeaponPanel");
			changeWeaponName = ObjectUtility.FindObject("ChangeWeaponName");
            changeWeaponSprite = ObjectUtility.FindComponent<Image>("ChangeWeaponSprite");
            changeWeaponPanel.SetActive(false);
            loadingMask = ObjectUtility.FindObject("Mask");
            if (loadingMask != null)
                loadingMask.SetActive(false);

            //屏幕效果
            GameObject screenEffect = Instantiate(BattleUtility.LoadAsset("FX/fx_asset", "ScreenEffect"), Vector3.zero, Quaternion.identity) as GameObject;
            RectTransform screenEffectRect = screenEffect.transform as RectTransform;
            // SetParent with worldPositionStays false keeps the prefab's local layout.
            // SetAsFirstSibling makes the effect render behind every other child of this HUD.
            screenEffectRect.SetParent(this.transform, false);
            screenEffectRect.name = "ScreenEffect";
            screenEffectRect.SetAsFirstSibling();
            ScreenEffect = screenEffect.GetComponent<Image>();
            // Starts fully transparent and inactive; OnScreenEffect turns it on and
            // HideSceneEffect turns it off again.
            ScreenEffect.color = Color.clear;
            ScreenEffect.setActive( false );

            ChangeToObserver = GameObject.Find("ChangeToObserver");
            ChangeToObserver.gameObject.SetActive(false);

            // Clears player-input modes and the relive-time override left over from a previous
            // battle, so the new battle starts from defaults.
            ScoreSettingUI.IsShow = false;
            MyPlayerManager.Instance.AutoSquatMode = false;
            MyPlayerManager.Instance.isInCollisionTrigger = false;
            BattleGameManager.Instance.reliveTime = 0;
            BattleConfig.SmoothOn = false;

            // With the sky box setting off, the sky box mesh renderers are disabled once here.
            if (!BattleConfig.SkyBoxOn)
            {
                ControlSkyBox();
            }
		}

		/// <summary>
		/// startTime is the reference for the 30-second FPS verdict and the timed statistics
		/// events. A stored 26 means an earlier battle already lowered quality, so it is lowered
		/// again by raising ConfigureQuality.
		/// </summary>
		public void Start()
		{
            startTime = DateTime.Now;
            if (RunTimeAvg30_FPS == 26) EventManager.Instance.RaiseEvent("ConfigureQuality", null, null, true);
		}

        /// <summary>
		/// 提取表示战斗规则的标题名称
		/// </summary>
		/// <returns>The rule title.</returns>
		/// <param name="type">规则类型.</param>
		/// <param name="subType">规则子类型.</param>
		/// <param name="team">Team.</param>
		public string GetRuleTitle( int type, int subType, int team )
		{
            // Maps race type, sub type and team to a localized banner text; an empty string tells
            // ShowRuleTitle to show nothing. Types 13, 2 and 8 choose their text by the team
            // argument. Type 23 instead reads the local player's team, so MyEntity must be set.
            // Types 4 and 5 choose by subType; an unlisted subType falls back to a generic text
            // for 4 and to "" for 5.
            switch( type )
            {
                case 19:
                    return LanguageManager.GetString( 1665 );
                case 6:
                    return LanguageManager.GetString( 1666 );
                case 15:
                    return LanguageManager.GetString( 1667 );
                case 13:
                    if ( team == (int)PlayerTeamConstant.Terrorist )
                        return LanguageManager.GetString( 1668 );
                    else
                        return LanguageManager.GetString( 1669 );
                case 12:
                    return LanguageManager.GetString( 1670 );
                case 2:
                    if ( team == (int)PlayerTeamConstant.Terrorist )
                        return LanguageManager.GetString( 1671 );
                    else
                        return LanguageManager.GetString( 1672 );
                case 8:
                    if ( team == (int)PlayerTeamConstant.Terrorist )
                        return LanguageManager.GetString( 1673 );
                    else
                        return LanguageManager.GetString( 1674 );
                case 3:
                    return LanguageManager.GetString( 1675 );
                case 32:
                    return LanguageManager.GetString( 1676 );
                case 4:
                {
                    if ( subType == 42 )
                        return LanguageManager.GetString( 1677 );
                    else if ( subType == 43 )
                        return LanguageManager.GetString( 1678 );
                    else if ( subType == 44 )
                        return LanguageManager.GetString( 1679 );
                    else if ( subType == 41 )
                        return LanguageManager.GetString( 1680 );
                    else
                        return LanguageManager.GetString( 1681 );
                }
                case 5:
                    if ( subType == 51 )
                        return LanguageManager.GetString( 1682 );
                    else if ( subType == 53 )
                        return LanguageManager.GetString( 1683 );
                    else if ( subType == 55 )
                        return LanguageManager.GetString( 1684 );
                    else if ( subType == 52 )
                        return LanguageManager.GetString( 1685 );
                    else if ( subType == 54 )
                        return LanguageManager.GetString( 1686 );
                    else if ( subType == 57 )
                        return LanguageManager.GetString( 1687 );
                    else if ( subType == 9 )
                        return LanguageManager.GetString( 1688 );
                    else
                        return "";
                case 14:
                    return LanguageManager.GetString( 82 );
                case 10:
                    return LanguageManager.GetString( 83 );
                case 23:
                    if ( MyPlayerManager.Instance.MyEntity.Team == (int)PlayerTeamConstant.Terrorist )
                    {
                        return LanguageManager.GetString( 1690 );
                    }
                    else
                        return LanguageManager.GetString( 1691 );
                case 27:
                    return LanguageManager.GetString( 2295 );
                case 26:
                    return LanguageManager.GetString( 2511 );
                case 29:
                    return LanguageManager.GetString(2692);
                case 34:
                    return LanguageManager.GetString(3530);                
                default:
                    return "";
            }
		}

        /// <summary>
        /// 注册相应的事件.
        /// </summary>
        public void OnEnable()
		{
            // Binds every GenEventable-tagged method of this class to its event key; OnDisable
            // must clear the same bindings, or handlers would run on a disabled HUD.
            EventBehavior.GenEvent<BattleSceneUI>(this);
            LogManager.Instance.LogEvent += onLog;
        }

        /// <summary>
        /// 事件相应撤消
        /// </summary>
        public void OnDisable()
		{
            EventBehavior.ClearEvent<BattleSceneUI>(this);
            LogManager.Instance.LogEvent -= onLog;
        }

		#region 事件处理
        [GenEventable( EventKey.HideChangeWeaponPanel )]
        public void HideChangeWeaponPanel( object args )
        {
            changeWeaponPanel.SetActive(false);
		}

        [GenEventable(EventKey.ShowChangeWeaponPanel)]
        public void ShowChangeWeaponPanel( object args )
        {
			changeWeaponPanel.SetActive(true);

            // args is taken as a weapon name. If no icon exists under that name, the default
            // weapon name for it is tried, and the name label then also uses that fallback name.
            string weapon = args.ToString();
            Sprite sp = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + weapon, "icon_" + weapon);
            if (sp == null)
            {
                weapon = WeaponConstant.getDefaultWeaponName(weapon);
                sp = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + weapon, "icon_" + weapon);
            }
            if (sp != null)
            {
                changeWeaponSprite.gameObject.SetActive(true);
                changeWeaponSprite.sprite = sp;
                // Fits the icon into a 199x68 box.
                SpriteProvider.setImageSize(changeWeaponSprite, new Vector2(199, 68), true);
            }
            else
            {
                changeWeaponSprite.gameObject.SetActive(false);
            }

            WeaponNameColor.SetColorName(changeWeaponName, weapon);
        }

        [GenEventable( EventKey.ThrowWeapon )]
        public void ThrowWeapon( object args )
        {
            changeWeaponPanel.SetActive(false);
		}

        /// <summary>
        /// One of two handlers for clearForNewSection; this one stops the countdown by clearing
        /// GameStart, and OnclearForNewSection resets game-end state.
        /// </summary>
        [GenEventable(EventKey.clearForNewSection)]
        public void clearForNewSection( object args )
        {
            GameStart = false;
        }

        [GenEventable( EventKey.StartNewSection )]
        public void StartNewSection( object args )
        {
            GameStart = true;
            // Seeds the countdown with whole seconds already elapsed since the section started,
            // truncated by the int cast. For example, 1.7 s gives 1, so the countdown starts at
            // its second stage. A late joiner with 10 s elapsed is clamped to 3 and goes straight
            // to the final image.
            GameStartTimer = (int)((DateTime.Now - TimeManager.Instance.SectionStartTime).TotalMilliseconds / 1000);

            reliveTimer = 0;
            reliveProgress = false;
            progress.gameObject.SetActive(false);
            Relived.gameObject.SetActive(false);
            Reliving.SetActive(false);

			// Resets the local player's auto modes at each new section.
			MyPlayerManager.Instance.AutoFireMode = true;
			MyPlayerManager.Instance.AutoReliveMode = false;
			MyPlayerManager.Instance.AutoSecondFireMode = false;
			MyPlayerManager.Instance.AutoSquatMode = false;
            MyPlayerManager.Instance.isInCollisionTrigger = false;

            // Shown 1 s later through Invoke by method name; renaming ShowRuleTitle would silently
            // break this.
            if (!hasShowRuleTitle)
                Invoke("ShowRuleTitle", 1f);

            ThirdPlayerManager.Instance.RestPlayerState();

            // For explode, death and mech rules, input stays disabled until UpdateGameStart
            // finishes the countdown. Clearing hasPlaySectionSound lets the section sound play
            // once more.
            if ( Rule.isExploade( BattleGameManager.Instance.RaceType ) || Rule.isDeathRule( BattleGameManager.Instance.RaceType ) || Rule.isMechRule( BattleGameManager.Instance.RaceType ) )
            {
                hasPlaySectionSound = false;
                ControlManager.Instance.ControlEnabled = false;
            }
        }

        [GenEventable(EventKey.clearForNewSection)]
        public void OnclearForNewSection( object args )
        {
            BattleGameManager.Instance.IsGameEnd = false;
            ThirdPlayerManager.Instance.RestPlayerState();
        }

        [GenEventable( EventKey.MissionSuccess )]
        public void MissionSuccess( object args )
        {
            // A human-career local player gets the ChangeKnife flag at mission end; success and
            // failure run the same steps.
            if (MyPlayerManager.Instance.MyEntity != null && PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career))
            {
                BattleGameManager.Instance.ChangeKnife = true;
            }
            BattleGameManager.Instance.IsGameEnd = false;
            ThirdPlayerManager.Instance.RestPlayerState();
        }

        [GenEventable( EventKey.MissionFailed )]
        public void MissionFailed( object args )
        {
            if (MyPlayerManager.Instance.MyEntity!=null&&PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career))
            {
                BattleGameManager.Instance.ChangeKnife = true;
            }
            BattleGameManager.Instance.IsGameEnd = false;
            ThirdPlayerManager.Instance.RestPlayerState();
        }

        [GenEventable(EventKey.BioBest)]
        public void BioBest(object args)
        {
            // The panel opens when either the best-human or best-zombie name is non-empty and
            // closes 4 s later through DisMissLastMvp. A zero count is shown as blank rather than
            // "0".
            BiochemicalBestData data = args as BiochemicalBestData;
            if (data.BestHuman != string.Empty || data.BestZombie != string.Empty)
            {
                lastMvp.gameObject.SetActive(true);            
                Invoke("DisMissLastMvp", 4f);
                BestHumanName.text = data.BestHuman;
                if (data.Damage != 0)
                    BestHumanNum.text = data.Damage.ToString();
                else
                    BestHumanNum.text = "";

                BestDounName.text = data.BestZombie;
                if (data.InfectionNum != 0)
                    BestDounNum.text = data.InfectionNum.ToString();
                else
                    BestDounNum.text = "";
            }
        }

        [GenEventable(EventKey.LastMvpData)]
        public void LastMvpData(object args)
        {
            // In bio mode this handler does nothing; BioBest fills the bio awards instead.
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
            }
            else
            {
                // Opens when any of the kill, relive or damage names is non-empty. Each
                // rule-specific panel is filled only when its rule applies, matching the panels
                // Awake left visible.
                LastMvpData data = args as LastMvpData;
                if (data.KillPlayerName != string.Empty || data.RelivePlayerName != string.Empty || data.DamagePlayerName != string.Empty)
                {
                    lastMvp.gameObject.SetActive(true);
                    Invoke("DisMissLastMvp", 4f);
                    BestKillName.text = data.KillPlayerName;
                    if (data.KillData != 0)
                        BestKillNum.text = data.KillData.ToString();
                    else
                        BestKillNum.text = "";

                    if (Rule.isDeathRule(BattleGameManager.Instance.RaceType))
                    {
                        BestReliveName.text = data.RelivePlayerName;
                        if (data.ReliveData != 0)
                            BestReliveNum.text = data.ReliveData.ToString();
                        else
                            BestReliveNum.text = "";
                    }
                    // Big-head mode reuses the relive fields of the data for its cure award.
                    if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
                    {
                        BestCureName.text = data.RelivePlayerName;
                        if (data.ReliveData != 0)
                            BestCureNum.text = data.ReliveData.ToString();
                        else
                            BestCureNum.text = "";
                    }
                    if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType))
                    {
                        BestDamageName.text = data.DamagePlayerName;
                        if (data.DamageData != 0)
                            BestDamageNum.text = data.DamageData.ToString();
                        else
                            BestDamageNum.text = "";
                    }
                }
            }                     
        }

        [GenEventable(EventKey.ScreenEffect)]
        public void OnScreenEffect( object args )
        {
            // args is an effect name. "none" requests a hide; any other name loads sprite
            // "<name>_tex" from the FX bundle and pulses its alpha.
            if ( ScreenEffect != null )
            {
                string img = (string)args;
                if ( img != "none" )
                {
                    SceneEffectStartTime = Time.realtimeSinceStartup;
                    StopCoroutine( HideSceneEffect( SceneEffectShowTime ) );
                    // Existing tweens on the image are killed without completing, so a new effect
                    // restarts from full white instead of stacking fades.
                    ScreenEffect.DOKill(false);
                    ScreenEffect.color = Color.white;
                    ScreenEffect.setActive( true );
                    ScreenEffect.sprite = BattleUtility.LoadAsset<Sprite>("FX/fx_asset", img + "_tex");
                    // Fades to 0 in 0.5 s and back, looping forever (-1 loops, Yoyo), until a
                    // later DOKill stops it.
                    ScreenEffect.DOFade( 0, 0.5f ).SetLoops( -1, LoopType.Yoyo ).SetId(ScreenEffect);
                }
                else
                {
                    // A hide that arrives within 0.5 s of the effect starting is delayed by
                    // SceneEffectShowTime (2 s), so a brief effect stays visible. Later requests
                    // hide it at once.
                    if (Time.realtimeSinceStartup - SceneEffectStartTime < 0.5f)
                    {
                        StartCoroutine(HideSceneEffect(SceneEffectShowTime));
                    }
                    else
                    {
                        ScreenEffect.DOKill(false);
                        ScreenEffect.color = Color.clear;
                        ScreenEffect.setActive(false);
                    }
                }
            }
        }

        [GenEventable(EventKey.BeKill)]
        public void BeKilled(object args)
        {
            // Only a dead, non-observer local player starts the relive countdown.
            if (MyPlayerManager.Instance.isObserver)
                return;

            if (!MyPlayerManager.Instance.MyEntity.IsDead)
                return;

            // The listed race types, or sub race 9, use the timed relive bar; any other mode shows
            // nothing here.
            if( BattleGameManager.Instance.RaceType == 3 
                || BattleGameManager.Instance.RaceType == 19
                || BattleGameManager.Instance.RaceType == 35
                || BattleGameManager.Instance.RaceType == 34 
                || BattleGameManager.Instance.RaceType == 36
                || BattleGameManager.Instance.RaceType == 8 
                || BattleGameManager.Instance.RaceType == 5
                || BattleGameManager.Instance.RaceType == 4
                || BattleGameManager.Instance.RaceType == 10
                || BattleGameManager.Instance.SubRaceType == 9
                || BattleGameManager.Instance.RaceType == 2003
                || BattleGameManager.Instance.RaceType == 29 )
            {
                // A non-zero battle-manager override wins over the room's relive time, and both
                // are divided by 1000 to give seconds. For example, 5000 gives 5.
                // UpdateReliveProgress resets the override to 0 after each wait.
                if (BattleGameManager.Instance.reliveTime == 0)
                    reliveTime = BattleGameManager.Instance.RoomData.ReLiveTime / 1000;
                else
                {
                    reliveTime = BattleGameManager.Instance.reliveTime / 1000;
                }
                // A zero wait, or a death after the game has ended, shows no bar.
                if (reliveTime > 0 && !BattleGameManager.Instance.IsGameEnd)
                {
                    reliveProgress = true;
                    reliveTimer = 0;
                }
            }
        }

        [GenEventable(EventKey.INVINCIBLEBLINK)]
        public void INVINCIBLEBLINK(object args)
        {
            // args is the player id as a string. The bar starts only when the id matches the local
            // player and that player currently carries the Invincible flag bit.
            int playId = int.Parse(args as string);
            if ((MyPlayerManager.Instance.MyEntity.PlayerStateFlag & ((uint)PlayerStateFlagConstant.Invincible)) > 0 && playId.Equals(MyPlayerManager.Instance.MyEntity.ID))
            {
                invincibleProgress = true;
                invincibleTimer = 0;
            }
        }

		/// <summary>
		/// 退出UI.
		/// </summary>
		/// <param name="args">Arguments.</param>
		[GenEventable( EventKey.ExitBattle )]
		public void ExitBattle( object args )
		{
			// LoginManager.QuitBattle makes this run at most once; repeated exit events do nothing
			// after the first.
			if ( !LoginManager.QuitBattle )
			{
                LoginManager.isInGameing = false;
				LoginManager.QuitBattle = true;
                ControlManager.Instance.ControlEnabled = true;

                BattleGameManager.Instance.Server.Disconnect();
                BattleScene.ClearCache();

                // Test logins go back to the Map scene with the login bundles; all others return
                // to the Lobby.
                if (LoginManager.IsTestLogin)
                    StartCoroutine( SceneManager.LoadingToScene( "Map", SceneResource.LoginSceneBundleList, this, "Loading" ) );
                else
                    StartCoroutine( SceneManager.LoadingToScene( "Lobby", SceneResource.LobbySceneBundleList, this, "Loading" ) );
            }
		}

        [GenEventable( EventKey.ConfigureQuality )]
        public void ConfigureQuality( object args )
        {
            ConfigureQuality();
        }

        [GenEventable(EventKey.ChangeToObserver)]
        public void OnChangeToObserver(object args)
        {
            ChangeToObserver.gameObject.SetActive( true );
        }

        [GenEventable(EventKey.DisMissChangeToObserver)]
        public void DisMissChangeToObserver(object args)
        {
            ChangeToObserver.gameObject.SetActive( false );
        }

        [GenEventable(EventKey.onGetStringInfo)]
        public void onGetStringInfo(object args)
        {
            // Routes strings by prefix: "[speed:" and "[spread:" must start the text, while
            // "[Distance:" may appear anywhere in it. Everything else replaces masteryString.
            if (args.ToString().StartsWith("[speed:"))
            {
                masterySpeed = args.ToString();
            }
            else if (args.ToString().StartsWith("[spread:"))
            {
                masterySpread = args.ToString();
            }
            else if (args.ToString().Contains("[Distance:"))
            {
                masteryDistance = args.ToString();
            }
            else
            {
                masteryString = args.ToString();
            }
        }

        [GenEventable(EventKey.SetObserverText)]
        public void SetObserverText(object args)
        {
            SetObserverText(args.ToString());
        }
        [GenEventable(EventKey.GameMessageDataChange)]
        public void GameMessageDataChange(object args)
        {
            // args must be a boxed int. 1 hides the waiting text and shows the start text for 2 s;
            // 3 shows the waiting text until type 1 arrives; 2 shows the team-change text for 2 s.
            // Other values are ignored.
            int type = (int)args;
            if (type == 1)
            {
                Debug.LogError("GAMESTART");
                WaitPlayersText.enabled = false;
                GameStartText.enabled = true;
                float waittime = 2.0f;
                StartCoroutine(WaitToDo(waittime, () => { GameStartText.enabled = false; }));
            }
            else if (type == 3)
            {
                WaitPlayersText.enabled = true;
            }
            else if (type == 2)
            {
                ChangeTeam.enabled = true;
                float waittime = 2.0f;
                StartCoroutine(WaitToDo(waittime, () => { ChangeTeam.enabled = false; }));
            }
        }

        [GenEventable(EventKey.modelchangetip)]
        public void ChangeModelTip(object args)
        {
            bool Specialmode = (bool)args;
            showChangeModelTip(Specialmode);
        }
        /// <summary>
        /// The flag picks which localized tip to show. The tip is enabled after the hide is
        /// scheduled; this is fine because the coroutine first runs its 0.5 s wait.
        /// </summary>
        private void showChangeModelTip(bool specialMode)
        {
            if (specialMode)
            {
                ModeChangeTip.text = LanguageManager.GetString(3743);
                float waittime = 0.5f;
                StartCoroutine(WaitToDo(waittime, () => { ModeChangeTip.enabled = false; }));
            }
            else
            {
                ModeChangeTip.text = LanguageManager.GetString(3742);
                float waittime = 0.5f;
                StartCoroutine(WaitToDo(waittime, () => { ModeChangeTip.enabled = false; }));
            }
            ModeChangeTip.enabled = true;
            
        }

        [GenEventable("HeroWeaponChange")]
        public void HeroWeaponChange(object args)
        {
            FriendlyData data = args as FriendlyData;
            PrepareHeroWeaponEnterRoom(data);
        }
        #endregion

        /// <summary>
        /// Runs action after scd seconds of scaled game time; used for the timed text hides above.
        /// </summary>
        private IEnumerator WaitToDo( float scd, Action action )
        {
            yield return new WaitForSeconds( scd );
            action();
        }

        /// <summary>
        /// DisMissRelive and DisMissLastMvp are called through Invoke by name, and DisMissStart and
        /// DisMissRuleTitle as tween OnComplete callbacks.
        /// </summary>
        private void DisMissChangeToObserver()
        {
            ChangeToObserver.gameObject.SetActive( false );
        }

        private void DisMissLastMvp()
        {
            lastMvp.SetActive( false );
        }

        private void DisMissRuleTitle()
        {
            RuleTitle.gameObject.SetActive( false );
        }

        private void DisMissStart()
        {
            start1.gameObject.SetActive( false );
            start2.gameObject.SetActive( false );
            start3.gameObject.SetActive( false );
            start.gameObject.SetActive( false );
        }

        private void DisMissRelive()
        {
            Relived.gameObject.SetActive( false );
        }

        /// <summary>
        /// Delayed hide for the screen effect; it rechecks ScreenEffect because the image may be
        /// gone after the wait.
        /// </summary>
        private IEnumerator HideSceneEffect( float delay )
        {
            yield return new WaitForSeconds( delay );
            if ( ScreenEffect != null )
            {
                ScreenEffect.DOKill(false);
                ScreenEffect.color = Color.clear;
                ScreenEffect.setActive( false );
            }
        }

        private void updateFPS()
        {
            // Adds each frame's instantaneous rate, timeScale / deltaTime. Example: 30 frames of
            // 1/60 s at timeScale 1 give accum 1800 and frames 30, so fps 60 when the 0.5 s
            // interval ends.
            timeLeft -= Time.deltaTime;
            accum += Time.timeScale / Time.deltaTime;
            ++frames;

            // Interval ended - update GUI text and start new interval
            if (timeLeft <= 0.0)
            {
                this.fps = accum / frames;
                timeLeft = updateInterval;
                accum = 0.0f;
                frames = 0.0f;
                addFPS(fps);
                checkFPS();
            }
        }

        /// <summary>
        /// Mean of the stored samples, or 0 when none have been collected yet.
        /// </summary>
        private float aveFPS { get { float f = 0; for (int i = 0; i < fpsList.Count; i++) { f += fpsList[i]; } if (fpsList.Count == 0) return 0; return f / fpsList.Count; } }

        void checkFPS()
        {
            TimeSpan ts = DateTime.Now - startTime;
            // After 30 s without a verdict, the recent average is taken. At 25 or above, the value
            // goes back to -1 and the check repeats on the next interval.
            if (RunTimeAvg30_FPS == -1 && ts.TotalSeconds >= 30)
            {
                RunTimeAvg30_FPS = aveFPS;
                if ( RunTimeAvg30_FPS >= TargetQualityFPS) RunTimeAvg30_FPS = -1;
            }
            // Below 25 (for example, an average of 20), the value becomes 26 and quality drops one
            // level. Because 26 is neither -1 nor below 25, neither branch runs again for the rest
            // of the process.
            if (RunTimeAvg30_FPS != -1 && RunTimeAvg30_FPS < TargetQualityFPS)
            {
                RunTimeAvg30_FPS = 26;
                ConfigureQuality();
            }
        }


        /// <summary>
        /// Turns off the small radar map; when the scene has one, the head-panel anchors are reset
        /// to fill the space. It then drops one quality level.
        /// </summary>
        private void ConfigureQuality()    //降低画质
        {
            BaseRaderUI.showSmallMap = false;            
            if(BattleScene.hasSmallMap()==true)
                EventManager.Instance.RaiseEvent("ResetHeadPanelUIAnchorPosition", null, null, true);
            ChangeScreenResolution();

        }

        private void ChangeScreenResolution()
        {
            int currentQualityLevel = QualityManager.CurrentLevel;

            // Levels 1 and below are the floor. For example, level 3 becomes 2. On success, the
            // clock for the timed statistics restarts and a notice pops up.
            if (currentQualityLevel > 1)
            {
                if( QualityManager.SetQuality(currentQualityLevel - 1))
                {
                    startTime = DateTime.Now;
                    CommonManager.Instance.popWordY(LanguageManager.GetString(3963), -100);

                }
                
            }
        }
        private void ControlSkyBox()
        {
             // Disables every MeshRenderer directly under the first child of "Skybox"; a scene
             // without that object is left unchanged.
             var skyBox = GameObject.Find("Skybox");
             if (skyBox != null)
             {
                 var skyboxChild = skyBox.transform.GetChild(0);
                 var skyboxChildCount = skyboxChild.childCount;
                 for (var i = 0; i < skyboxChildCount; i ++)
                 {
                     var skyboxChildChild = skyboxChild.GetChild(i);
                     if (skyboxChildChild != null)
                     {
                         var render = skyboxChildChild.GetComponent<MeshRenderer>();
                         if (render != null)
                         {
                             render.enabled = false;
                         }
                     }
                 }
             }
        }

        private void sendStat(int id, string args)
        {
            // Skips ids already recorded in persistent user data. Per component, each id is sent
            // at most 3 times and at least 5 s apart. The initial DateTime.MinValue lets the first
            // send pass the 5-s check.
            if (UserDataManager.UserDataExist("stat", "event_" + id)) return;
            int c = 0;
            if (statLog.Contains(id)) c=(int)statLog[id];
            if (c >= 3) return;
            DateTime dt = DateTime.MinValue;
            if (statTime.Contains(id)) dt=(DateTime)statTime[id];
            if ((DateTime.Now - dt).TotalSeconds <= 5) return;
            AnalyzeManager.SendStatEvent(id, args, false);
            statLog[id] = c + 1;
            statTime[id] = DateTime.Now;
        }

        private void addFPS(float fps)
        {
            int id = 0;
            // Drops the oldest sample once 120 are held, so aveFPS covers about the last 60 s.
            if (fpsList.Count >= 120) fpsList.RemoveAt(0);
            bool hasAllSend = false;
            // PvE race types use statistics ids 110-113 and the others use 120-123. hasAllSend is
            // true once all four are recorded in user data.
            if (Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                if (UserDataManager.UserDataExist("stat", "event_110") && UserDataManager.UserDataExist("stat", "event_111") && UserDataManager.UserDataExist("stat", "event_112") && UserDataManager.UserDataExist("stat", "event_113"))
                    hasAllSend = true;
                id = 110;
            }
            else
            {
                if (UserDataManager.UserDataExist("stat", "event_120") && UserDataManager.UserDataExist("stat", "event_121") && UserDataManager.UserDataExist("stat", "event_122") && UserDataManager.UserDataExist("stat", "event_123"))
                    hasAllSend = true;
                id = 120;
            }
            // Samples keep being stored while no quality verdict exists or statistics are still
            // pending. Once quality was lowered and all four ids were sent, the list stops
            // growing.
            if (RunTimeAvg30_FPS == -1 || !hasAllSend)
            {
                fpsList.Add(fps);
            }
            if (hasAllSend)
                return;

            if (Rule.IsRobotMode(BattleGameManager.Instance.RaceType))
                return;

            TimeSpan ts = DateTime.Now - startTime;
            // Each id is sent once its milestone is reached: base+0 after 30 s, +1 after 60 s, +2
            // after 120 s, +3 after 300 s. Each carries the average to one decimal. Id 124 is sent
            // for non-PvE only after 60 s and at least 10 kill-info entries. Robot mode returns
            // before any of these.
            if (ts.TotalSeconds >= 30 && !UserDataManager.UserDataExist("stat", "event_" + (id + 0))) sendStat(id + 0, aveFPS.ToString("f1"));
            if (ts.TotalSeconds >= 60 && !UserDataManager.UserDataExist("stat", "event_" + (id + 1))) sendStat(id + 1, aveFPS.ToString("f1"));
            if (ts.TotalSeconds >= 120 && !UserDataManager.UserDataExist("stat", "event_" + (id + 2))) sendStat(id + 2, aveFPS.ToString("f1"));
            if (ts.TotalSeconds >= 300 && !UserDataManager.UserDataExist("stat", "event_" + (id + 3))) sendStat(id + 3, aveFPS.ToString("f1"));
            if (ts.TotalSeconds >= 60 && !Rule.isPve(BattleGameManager.Instance.RaceType) && !UserDataManager.UserDataExist("stat", "event_124") && MyPlayerManager.Instance.AllKillInfo != null && MyPlayerManager.Instance.AllKillInfo.Count >= 10) sendStat(124, aveFPS.ToString("f1"));
        }

        private void drawFPS()
        {
            // Debug text appears only in test-version builds, and not when the bundle identifier
            // contains ".uwa".
            if (!Channel.ChannelManager.IsTestVersion) return;
            if (Application.bundleIdentifier.Contains(".uwa")) return;
            PlayerEntity MyPlayer = MyPlayerManager.Instance.MyEntity;
            OneKillInfoData MyKillInfo = MyPlayerManager.Instance.MyKillInfo;
            if (MyPlayer != null)
            {
                int ping = MyKillInfo != null ? MyKillInfo.Ping : 0;
                String timeCount = "Total:" + BattleGameManager.Instance.UpdateTime + ",battle:" + BattleGameManager.Instance.BattleTime + ", my:" + BattleGameManager.Instance.MyUpdateTime + ", render:" + BattleGameManager.Instance.RenderTime + ", snap:" + BattleGameManager.Instance.Server.PassSnapTime;
                timeCount += "\r\n" + "render first :" + BattleGameManager.Instance.RenderFirst + ", third:" + BattleGameManager.Instance.RenderThird + ", bullet:" + BattleGameManager.Instance.RenderBullet + ", weapon :" + BattleGameManager.Instance.RenderWeapon + ", buff:" + BattleGameManager.Instance.RenderBuff + ", entity:" + BattleGameManager.Instance.RenderEntity + "\r\n";
                timeCount += "rt1:" + BattleGameManager.Instance.RT1 + ",rt2:" + BattleGameManager.Instance.RT2 + ",rt3:" + BattleGameManager.Instance.RT3 + ",rt31:" + BattleGameManager.Instance.RT31 + ",rt32:" + BattleGameManager.Instance.RT32+ ",rt4:" + BattleGameManager.Instance.RT4 + ",rt5:" + BattleGameManager.Instance.RT5 + ",rt6:" + BattleGameManager.Instance.RT6 + "\r\n";
                timeCount += "bm1:" + BattleGameManager.Instance.BM1 + ",bm2:" + BattleGameManager.Instance.BM2 + ",bm3:" + BattleGameManager.Instance.BM3 + ",bm4:" + BattleGameManager.Instance.BM4 + ",bm5:" + BattleGameManager.Instance.BM5 + ",bm6:" + BattleGameManager.Instance.BM6 + ",bm7:" + BattleGameManager.Instance.BM7 + "\r\n";
                timeCount += "rt32_1:" + BattleGameManager.Instance.RT32_1 + ",rt32_2:" + BattleGameManager.Instance.RT32_2 + ",rt32_3:" + BattleGameManager.Instance.RT32_3 + ",rt32_4:" + BattleGameManager.Instance.RT32_4 + ",rt32_5:" + BattleGameManager.Instance.RT32_5 + ",rt32_6:" + BattleGameManager.Instance.RT32_6 + ",rt32_7:" + BattleGameManager.Instance.RT32_7 + "\r\n";
                string str;
                str = "Mastery:" + masteryString + "\r\n Speed:" + masterySpeed + " Spread=" + masterySpread + "\r\n Distance:" + masteryDistance + "\r\n" +
                    MyPlayer.PlayerName + ", FPS:" + fps.ToString("f0") + ", Ping : " + ping + ", time " + timeCount + "\r\n";
                // Assigns only on change, so an unchanged string does not rebuild the text mesh
                // every frame.
                if (FPSText.text != str) FPSText.text = str;
            }
        }

		private void onLog( string l)
        {
            // Keeps the newest 35 lines and rebuilds the whole joined string on each call.
            logs.Add(l);
            if (logs.Count > 35)
                logs.RemoveAt(0);
            log = "";
            foreach (string ll in logs)
                log += ll + "\r\n";

            lastLogTime = DateTime.Now;
		}

        public float PastTime
        {
            get
            {
                // Seconds since the last log line; before any line arrives lastLogTime is
                // DateTime.MinValue, so this is very large and Update clears the log.
                return (float)(DateTime.Now - lastLogTime).TotalSeconds;
			}
		}

        /// <summary>
        /// Ping display hysteresis: lastping is the value last shown. Starting at -100 makes the
        /// first real reading differ by 15 or more, so it is shown at once.
        /// </summary>
        private int lastping = -100;
        private int pingcount = 0;

        private void DrawPingInfo()//显示ping信息
        {
            int ping = MyPlayerManager.Instance.MyPing;
            // The shown ping is kept while readings stay within 15 ms of it, for up to 60 frames.
            // For example, 45 against a shown 40 only counts a frame. A jump to 60, or the 61st
            // frame, refreshes the display.
            if(pingcount<60 && Mathf.Abs(ping-lastping) < 15)
            {
                pingcount++;
            }
            else
            {
                pingcount = 0;
                lastping = ping;
                // Tiers: up to 20 ms gives the full icon in green, 21-60 green, 61-100 and 101-150
                // yellow, and above 150 a white icon with red text. A negative ping is shown as 0
                // ms.
                wifiImage.color = Color.green;
                pingText.color = Color.green;
                if(ping <= 20 )
                {
                    wifiImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset","WIFI4");
                    if(ping <0)
                    {
                        ping = 0;
                    }
                }
                else if(ping<=60 && ping > 20 )
                {
                    wifiImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset","WIFI3");
                }
                else if(ping <= 100 && ping > 60)
                {
                    wifiImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset","WIFI2");
                    wifiImage.color = Color.yellow;
                    pingText.color = Color.yellow;
                }
                else if(ping <= 150 && ping > 100)
                {
                    wifiImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset","WIFI1");
                    wifiImage.color = Color.yellow;
                    pingText.color = Color.yellow;
                }
                else
                {
                    wifiImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset","WIFI1");
                    wifiImage.color = Color.white;
                    pingText.color = Color.red;
                } 
                pingText.text = ping.ToString()+"ms";
            }            
        }


        public void Update()
        { 
            
            // The log is cleared after 10 s without new lines.
            if (PastTime > 10)
            {
                log = "";
                logs.Clear();
            }
            LogText.text = log;
            updateFPS();
            drawFPS();
            DrawPingInfo();

            // The per-frame updaters only read flags that the event handlers set, so their order
            // here has no effect on one another.
            UpdateObserver();
            UpdateGameStart();
            UpdateReliveProgress();
            UpdateInvincibleProgress();
			UpdateBowProcess();
        }

			
		private void PrepareHeroWeaponEnterRoom(FriendlyData data)
		{
			// Only hero-weapon entries are queued. The display coroutine still starts when none is
			// showing, and it ends at once if the queue is empty.
			if (WeaponConstant.IsHeroWeapon(data.heroWeapon))
			{
				HeroWeaponBroadcastShowList.Add(data) ;
			}
			if (IsShowNow == false)
			{
				IsShowNow = true;
				HeroWeaponBoradcast.SetActive(IsShowNow);
				StartCoroutine(StartShowHeroWeapon());
			}
		}
			
		private IEnumerator StartShowHeroWeapon()
		{
			// i never advances; each pass shows entry 0, waits 2 s and removes it, so the loop
			// ends when the queue empties. Entries added during the wait are shown by this same
			// run.
			for (int i = 0; i < HeroWeaponBroadcastShowList.Count; )
			{
				var heroweaponPlayer = HeroWeaponBroadcastShowList[0];
				string strMsg = "";
				// The login flag picks between the joined and left message templates; %s1 becomes
				// the player name and %s2 the weapon's display name.
				if (heroweaponPlayer.login)
					strMsg = "%s1携带英雄武器%s2参战！";
				else
					strMsg = "%s1携带英雄武器%s2退出了战场。";

				strMsg = strMsg.Replace("%s1" , heroweaponPlayer.playerName);
				strMsg = strMsg.Replace("%s2" , WeaponConstant.getWeaponUsedName(heroweaponPlayer.heroWeapon));
				HeroWeaponBoradcastContent.text = strMsg;


                // Terrorist-team entries get the red background and all other teams the blue one.
                string BoradcastBg = heroweaponPlayer.team == (int)PlayerTeamConstant.Terrorist ?"redHeroWeapon":"blueHeroWeapon";
                HeroWeaponBroadcastBg.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", BoradcastBg);
		
                yield return new WaitForSeconds(2);

				HeroWeaponBroadcastShowList.Remove(heroweaponPlayer);
            }
            // Clearing IsShowNow lets the next PrepareHeroWeaponEnterRoom call start a new display
            // run.
            IsShowNow = false;
			HeroWeaponBoradcast.SetActive(IsShowNow);
            yield return null;

		}

        private void UpdateGameStart()
        {
            // Runs only while GameStart is set and the rule is explode, death or mech, the same
            // set for which StartNewSection disabled input.
            if (GameStart && ( Rule.isExploade( BattleGameManager.Instance.RaceType ) || Rule.isDeathRule( BattleGameManager.Instance.RaceType ) || Rule.isMechRule( BattleGameManager.Instance.RaceType )))
            {
                GameStartTimer += Time.deltaTime;
                GameStartTimer = Mathf.Clamp(GameStartTimer, 0, 3);
                // The section sound plays once per section, 1 s after the countdown begins,
                // through Invoke by method name.
                if (!hasPlaySectionSound)
                {
                    hasPlaySectionSound = true;
                    Invoke("NewSectionSound", 1f);
                }
                // Stage images: under 1 s start3, under 2 s start2, under 3 s start1. Each is set
                // to white and faded out over 1 s.
                if (GameStartTimer < 1)
                {
                    start3.color = Color.white;
                    start.gameObject.SetActive(false);
                    start3.gameObject.SetActive(true);
                    start2.gameObject.SetActive(false);
                    start3.DOFade(0, 1);
                }
                else if (GameStartTimer < 2)
                {
                    start2.color = Color.white;
                    start1.gameObject.SetActive(false);
                    start3.gameObject.SetActive(false);
                    start2.gameObject.SetActive(true);
                    start2.DOFade(0, 1);
                }
                else if (GameStartTimer < 3)
                {
                    start1.color = Color.white;
                    start3.gameObject.SetActive(false);
                    start2.gameObject.SetActive(false);
                    start1.gameObject.SetActive(true);
                    start1.DOFade(0, 1);
                }
                else 
                {
                    // At 3 s the final image fades out and is hidden through DisMissStart. The
                    // countdown stops, input is re-enabled and the score settings panel is asked
                    // to hide.
                    start.color = Color.white;
                    GameStartTimer = 0;
                    GameStart = false;
                    start1.gameObject.SetActive(false);
                    start2.gameObject.SetActive(false);
                    start3.gameObject.SetActive(false);
                    start.gameObject.SetActive(true);
                    start.DOFade(0, 1).OnComplete(DisMissStart);
                    ControlManager.Instance.ControlEnabled = true;
                    EventDispatcher.TriggerEvent("ScoreSettingUI_Hide");
                    
                }
            }
        }

        private float getInvincibleTime()
        {
            // Invincibility lasts 1 s under the rob-chicken rule and 3 s otherwise.
            if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
                return 1;
            else
                return 3;
        }

        private void UpdateInvincibleProgress()
        {
            if (MyPlayerManager.Instance.MyEntity == null)
                return;

            if (invincibleProgress)
            {
                invincibleTimer += Time.deltaTime;
                // The bar ends as soon as the Invincible flag bit clears or the duration is
                // exceeded, whichever comes first.
                if ((MyPlayerManager.Instance.MyEntity.PlayerStateFlag & ((uint)PlayerStateFlagConstant.Invincible)) == 0 || invincibleTimer > getInvincibleTime())
                {
                    invincibleTimer = 0;
                    invincibleProgress = false;
                    if (invincibleprogress != null)
                        invincibleprogress.gameObject.SetActive(false);
                }
                else
                {
                    if (invincibleprogress != null)
                        invincibleprogress.gameObject.SetActive(true);
                    if (invincibleTimeText != null)
                        invincibleTimeText.text = "无敌时间 " + Mathf.RoundToInt(getInvincibleTime() - invincibleTimer);
                    if (invincibleprogress != null)
                        invincibleprogress.value = (invincibleTimer / (getInvincibleTime() * 0.95f)) * 1;
                }
            }
        }

        private void UpdateReliveProgress()
        {
            if (reliveProgress)
            {
                reliveTimer += Time.deltaTime;
                // When the wait is over, the bar hides. Both gun-king variants skip the "relived"
                // notice; other modes show it for 3 s.
                if (reliveTimer > reliveTime)
                {
                    reliveTimer = 0;
                    reliveProgress = false;
                    progress.gameObject.SetActive(false);
                    if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
                    {
                        Relived.gameObject.SetActive(false);
                    }
                    else if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                    {
                        Relived.gameObject.SetActive(false);
                    }
                    else
                    {
                        Relived.gameObject.SetActive(true);
                        Invoke("DisMissRelive", 3f);
                    }
                    Reliving.SetActive(false);
                    // Clears the per-death override so the next BeKilled falls back to the room's
                    // relive time unless a new override is set.
                    BattleGameManager.Instance.reliveTime = 0;
                }
                else
                {
                    Relived.SetActive(false);
                    Reliving.SetActive(true);
                    progress.gameObject.SetActive(true);
                    // Example with a 5 s wait at 2.3 s: the text shows round(2.7) = 3 and the
                    // slider 0.46.
                    reliveTimeText.text = Mathf.RoundToInt((float)reliveTime - reliveTimer).ToString();
                    progress.value = (float)reliveTimer / (float)reliveTime;
                }
            }
        }



        private void UpdateObserver()
        {

            // Only in modes that allow switching to observer: the prompt is shown while the local
            // player is dead and not yet observing. SetActive is called only when the state
            // changes.
            if (Rule.IsEnterObserverMode(BattleGameManager.Instance.RaceType) && MyPlayerManager.Instance.MyEntity != null)
            {
                bool flag = MyPlayerManager.Instance.MyEntity.IsDead && !MyPlayerManager.Instance.isObserver;
                if (ChangeToObserver.activeSelf != flag)
                {
                    ChangeToObserver.SetActive(flag);

                }
            }
        }

        private void SetObserverText(string str)
        {
            // Puts the name, in red rich-text color, into the prompt's first child Text; a null
            // name becomes empty.
            ChangeToObserver.GetComponentInChildren<Text>().text = string.Format("您不幸被<color=#FF0000FF>{0}</color>击败", (str ?? ""));
        }

        private void NewSectionSound()
        {
            if (MyPlayerManager.Instance.MyEntity == null)
                return;

            // A player holding C4 also fires the C4 flag animation on this object's Animator.
            if (MyPlayerManager.Instance.MyEntity.HasC4)
            {
                this.GetComponent<Animator>().SetTrigger("Trigger_C4FLAG");
            }

            // Team 1 hears one start sound and every other team the other.
            if (MyPlayerManager.Instance.MyEntity.Team == 1)
            {
                SoundManager.PlaySound("gamestartt", 1F, true);
            }
            else
            {
                SoundManager.PlaySound("gamestartct", 1F, true);

            }

        }

        private void ShowRuleTitle()
        {
            // Without a player entity, this returns before setting hasShowRuleTitle, so the next
            // section tries again.
            if (MyPlayerManager.Instance.MyEntity == null)
                return;

            hasShowRuleTitle = true;

            String ruleTitle = GetRuleTitle(BattleGameManager.Instance.RaceType, BattleGameManager.Instance.SubRaceType, MyPlayerManager.Instance.MyEntity.Team);
            if (!string.IsNullOrEmpty(ruleTitle))
            {
                RuleText.text = ruleTitle;
                RuleTitle.gameObject.SetActive(true);
                // The banner, its text and the text's outline wait 3 s and then fade over 1 s; the
                // text fade's completion hides the banner.
                RuleText.GetComponent<Outline>().DOFade(0, 1).SetDelay(3);
                RuleTitle.DOFade(0, 1).SetDelay(3);
                RuleText.DOFade(0, 1).SetDelay(3).OnComplete(DisMissRuleTitle);
            }

        }

        //显示battle页面弓箭的蓄力度
		private void UpdateBowProcess()
	    {
            if (MyPlayerManager.Instance.CurrentWeapon!=null&&WeaponConstant.IsBowWeapon(MyPlayerManager.Instance.CurrentWeapon.WeaponName))
            {
                if(MyPlayerManager.Instance.CurrentWeapon.ShotsFired>0)
                {
                    // Charge fraction = time since the weapon's NextAttackTimer divided by
                    // maxChargeTime. The bar shows only while this is positive.
                    float process = ( MyPlayerManager.Instance.MyEntity.ClientTime- MyPlayerManager.Instance.CurrentWeapon.NextAttackTimer)/ MyPlayerManager.Instance.CurrentWeapon.maxChargeTime;

                    if(process > 0)
                        BowPower.SetActive(true);
                    else
                        BowPower.SetActive(false);

                    // The fill follows the charge up to 0.75 and then jumps to full. For example,
                    // with a 2 s charge time, 1 s gives 0.5 and 1.6 s gives 1.
                    if (process <= 0.75f)
                        BowProgressIcon.fillAmount = process;
                    else
                        BowProgressIcon.fillAmount = 1;
                }
                else
                {
                    BowPower.SetActive(false);
                }
            }
            else
            {
                BowPower.SetActive(false);
            }
	    }
    }
}
