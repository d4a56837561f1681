/*
 * Runs the heads-up display for a mech-warrior battle mode in Unity. Awake finds every widget by
 * name and hides most of them. Update then redraws the energy labels, the live mech counts, the
 * mech-only controls and the decisive countdown once per frame. The handlers registered through
 * EventBehavior.GenEvent take incoming messages and merge them into the small holder classes at
 * the end of the file (level, energy, gift and rank data), then post text to one shared message
 * box. That box is hidden by a single DelayHide coroutine guarded by startHide and timed from the
 * shared showTime, so later messages reuse whatever timer is already running.
 */
using UnityEngine;
using System.Collections;
using Loader;
using SSJJ.Utility;
using SSJJ.Data;
using SSJJ.Event;
using UnityEngine.UI;
using SSJJ.Manager;
using System;
using System.Collections.Generic;
using SSJJ.Model;

namespace SSJJ.Battle
{
    /// <summary>
    /// Must sit on a GameObject in the battle scene: Awake resolves its widgets by scene object
    /// name, and OnDestroy unregisters the event handlers that Awake registered.
    /// </summary>
    public class BattleSceneUI_MechWarrior : MonoBehaviour
    {
        #region 变量定义
        public GameObject MechScreen;
        public GameObject WarriorMessageBg;
        public Text MsgText;
        public Button SelectNearWeapon;
        public Button SelectFarWeapon;
        public Button EnergyCharge;
        public Image EnergyFill;
        public Image Battery;
        public Button SkillButton;
        public Image SkillButtonFill;
        public Text SkillCDTime;
        /// <summary>
        /// Ten bar segments, named MechGrowUp1 to MechGrowUp10 in the scene; DrawMechGrowUp lights
        /// the first N of them to show experience progress.
        /// </summary>
        public GameObject[] MechGrowUpGroups = new GameObject[10];
        public Button FlyButton;
        public Image FlyImg;
        public Image FlyEnergyFill;
        public Text SkillText;
        public GameObject WarriorRank;
        public GameObject Player1;
        public Text PlayerName1;
        public Text Contribution1;
        public GameObject Player2;
        public Text PlayerName2;
        public Text Contribution2;
        public GameObject ChangeMechPanel;
        public GameObject DecisiveMiddlePanel;
        public Image DecisiveTime1;
        public Image DecisiveTime2;
        public Image EnemyNum1;
        public Image EnemyNum2;
        public Image FriendNum1;
        public Image FriendNum2;
        public Button ChangeMech;
        public GameObject MechGrowUp;
        public Image MechGrowUpNum;
        public Text CurrentExp;
        public Text HumanEnergyText;
        public Text MechEnergyText;
        /// <summary>
        /// Start instant of the current message, shared by HideMsgText, the gift countdown lambdas
        /// and DelayHide, which all measure elapsed time from it.
        /// </summary>
        private DateTime showTime;
        /// <summary>
        /// Seconds of far-mech cooldown counted from BeginCDTime; DrawSkillButton treats the first
        /// 10 of them as inactive and the rest as a visible countdown.
        /// </summary>
        public float FarSkillCDTime = 20;
        /// <summary>
        /// Near-mech cooldown in seconds from BeginCDTime, shown as a countdown for its whole
        /// length.
        /// </summary>
        public float NearSkillCDTime = 3;
        public MechSkillType SkillType = MechSkillType.InActive;
        /// <summary>
        /// Seconds that the gift start and end messages stay up, and the number they count down
        /// from.
        /// </summary>
        private int giftTime = 10;
        /// <summary>
        /// Seconds left on the decisive countdown; it is set from a message's Time divided by 1000
        /// and reduced by Time.deltaTime in DrawTime.
        /// </summary>
        private float decisiveTime = 0;
        /// <summary>
        /// True while a DelayHide coroutine is running; HideMsgText starts nothing new while it is
        /// set.
        /// </summary>
        private bool startHide = false;
        /// <summary>
        /// Players still awaited, taken from every MechWarriorMessage and formatted into the
        /// WAITPLAYER text.
        /// </summary>
        public int waitPlayerNum = 0;
        /// <summary>
        /// Latest merged mech state; the HUD also writes to it, integrating energy each frame and
        /// replacing a zero maxExp.
        /// </summary>
        private MechLvUpData mechLvUpData = new MechLvUpData();
        private HumanLvUpData humanLvUpData = new HumanLvUpData();
        private List<MechRankData> rankList = new List<MechRankData>();
        /// <summary>
        /// Mirrors SkillType after each DrawSkillButton pass and chooses the skill sprite.
        /// </summary>
        private MechSkillType tempType;
        /// <summary>
        /// Holds DateTime.MinValue until the first SkillEvent, so the elapsed time is huge, CD
        /// comes out negative and a full-energy skill shows as Active.
        /// </summary>
        private DateTime BeginCDTime;
        /// <summary>
        /// Remaining cooldown seconds from the last DrawSkillButton pass; it goes negative once the
        /// cooldown has run out.
        /// </summary>
        private float CD;
        #endregion

        #region 生命周期
        public void Awake()
        {
            // These lookups overwrite any inspector-assigned values, so the scene must contain
            // objects with exactly these names.
            MechScreen = ObjectUtility.FindObject("MechScreen");
            MechScreen.SetActive(false);
            WarriorMessageBg = ObjectUtility.FindObject("WarriorMessageBg");
            MsgText = UIUtility.FindText("MsgText");
            MsgText.text = "";
            WarriorMessageBg.SetActive(false);
            // Picking either weapon only closes the panel here; HideSelectMech also closes it five
            // seconds after it opens.
            SelectNearWeapon = UIUtility.FindButton("SelectNearWeapon", () =>
            {
                ChangeMechPanel.SetActive(false);
            });
            SelectFarWeapon = UIUtility.FindButton("SelectFarWeapon", () =>
            {
                ChangeMechPanel.SetActive(false);
            });
            EnergyCharge = UIUtility.FindButton("EnergyCharge");
            EnergyFill = UIUtility.FindImage("EnergyFill");
            EnergyFill.fillAmount = 0f;
            Battery = UIUtility.FindImage("Battery");
            SkillButton = UIUtility.FindButton("SkillButton");
            SkillButtonFill = UIUtility.FindImage("SkillButtonFill");
            SkillCDTime = UIUtility.FindText("SkillCDTime");
            FlyButton = UIUtility.FindButton("FlyButton");
            FlyImg = UIUtility.FindImage("FlyImg");
            FlyEnergyFill = UIUtility.FindImage("FlyEnergyFill");
            SkillText = UIUtility.FindText("SkillText");
            SkillButton.gameObject.SetActive(false);
            WarriorRank = ObjectUtility.FindObject("WarriorRank");
            Player1 = ObjectUtility.FindObject("Player1");
            PlayerName1 = UIUtility.FindText("PlayerName1");
            Contribution1 = UIUtility.FindText("Contribution1");
            Player1.SetActive(false);
            Player2 = ObjectUtility.FindObject("Player2");
            PlayerName2 = UIUtility.FindText("PlayerName2");
            Contribution2 = UIUtility.FindText("Contribution2");
            Player2.SetActive(false);
            ChangeMechPanel = ObjectUtility.FindObject("ChangeMechPanel");
            ChangeMechPanel.SetActive(false);
            DecisiveMiddlePanel = ObjectUtility.FindObject("DecisiveMiddlePanel");
            DecisiveTime1 = UIUtility.FindImage("DecisiveTime1");
            DecisiveTime2 = UIUtility.FindImage("DecisiveTime2");
            EnemyNum1 = UIUtility.FindImage("EnemyNum1");
            EnemyNum2 = UIUtility.FindImage("EnemyNum2");
            FriendNum1 = UIUtility.FindImage("FriendNum1");
            FriendNum2 = UIUtility.FindImage("FriendNum2");
            DecisiveMiddlePanel.SetActive(false);
            ChangeMech = UIUtility.FindButton("ChangeMech");
            ChangeMech.gameObject.SetActive(false);
            MechGrowUp = ObjectUtility.FindObject("MechGrowUp");
            // The bound of 10 matches the array size, and the scene names are 1-based: index 0 is
            // MechGrowUp1.
            for (int i = 0; i < 10; ++i)
            {
                MechGrowUpGroups[i] = ObjectUtility.FindObject("MechGrowUp" + (i + 1));
                MechGrowUpGroups[i].SetActive(false);
            }
            MechGrowUpNum = UIUtility.FindImage("MechGrowUpNum");
            CurrentExp = UIUtility.FindText("CurrentExp");
            MechGrowUp.SetActive(false);
            // Registers the GenEventable methods below; OnDestroy removes them again with
            // ClearEvent.
            EventBehavior.GenEvent(this);
            HumanEnergyText = UIUtility.FindText("HumanEnergyText");
            MechEnergyText = UIUtility.FindText("MechEnergyText");
        }

        /// <summary>
        /// DrawButtons also advances the mech energy each frame, so the energy label shows the
        /// value from the previous frame.
        /// </summary>
        public void Update()
        {
            HumanEnergyText.text = humanLvUpData.currentEnergy.ToString();
            // The "####" format prints nothing for zero energy and rounds fractions, so 57.6 shows
            // as "58".
            MechEnergyText.text = mechLvUpData.currentEnergy.ToString("####");
            DrawMechNum();
            DrawButtons();
            DrawTime();
        }
        #endregion

        #region 事件监听
        [GenEventable("StartNewSection", "clearForNewSection")]
        public void NewSection(object args)
        {
            ResetForNewSection();
        }

        [GenEventable("MechWarriorMessage")]
        public void MechWarriorMessage(object args)
        {
            MechWarriorMessageData messageData = args as MechWarriorMessageData;
            waitPlayerNum = messageData.WaitingPlayerNum;
            if (messageData.Time > 0)
            {
                // A message with Time 0 or less leaves any running countdown untouched; for
                // example, Time 45000 restarts it at 45 seconds.
                decisiveTime = messageData.Time/1000;
            }
            DealMsg(messageData.Type);
        }

        [GenEventable("MechWarriorLvUp")]
        public void MechWarriorLvUp(object args)
        {
            MechWarriorLvUpData mechWarriorLvUpData = args as MechWarriorLvUpData;
            // Only the fields marked Specified are overwritten, so a partial update keeps the
            // earlier level, experience and energy values.
            mechLvUpData.Copy(mechWarriorLvUpData);
            if (mechLvUpData.currentEnergy >= mechLvUpData.maxEnergy)
            {
                SkillButton.gameObject.SetActive(true);
            }
            // Only the exact case of level 4 with currentExp equal to maxExp gets the SELFLV5
            // handling, which reveals the ChangeMech button and shows its text.
            if (mechLvUpData.lv == 4 && mechLvUpData.currentExp == mechLvUpData.maxExp)
            {
                DealMsg(MechWarriorMessageType.SELFLV5);
            }
        }

        [GenEventable("MechHumanLvUp")]
        public void MechHumanLvUp(object args)
        {
            MechHumanLvUpData mechHumanLvUpData = args as MechHumanLvUpData;
            humanLvUpData.Copy(mechHumanLvUpData);
            // Energy above the maximum is never drawn; for example, 30 of 60 gives a ratio of 0.5
            // and a bar fill of 0.535.
            if (humanLvUpData.currentEnergy <= humanLvUpData.maxEnergy)
            {
                DrawChargeEnergy((float)humanLvUpData.currentEnergy/(float)humanLvUpData.maxEnergy);
            }
        }

        [GenEventable("MechWarriorChargeGift")]
        public void MechWarriorChargeGift(object args)
        {
            MechWarriorChargeGiftData data = args as MechWarriorChargeGiftData;
            GiftData giftData = new GiftData();
            // If no type is supplied, GiftData keeps NOBUFF, and the message then only clears the
            // current text.
            giftData.Copy(data);
            DealGiftMsg(giftData.type);
        }

        [GenEventable("MechWarriorMaxScore")]
        public void MechWarriorMaxScore(object args)
        {
            MechWarriorMaxScoreData MWMaxScoreData = args as MechWarriorMaxScoreData;
            // The rank list is rebuilt on every message. An empty first name moves the second
            // player into the Player1 row.
            rankList.Clear();
            if (!String.IsNullOrEmpty(MWMaxScoreData.PlayerName1))
            {
                rankList.Add(new MechRankData(MWMaxScoreData.PlayerName1, MWMaxScoreData.Score1));
            }
            if (!String.IsNullOrEmpty(MWMaxScoreData.PlayerName2))
            {
                rankList.Add(new MechRankData(MWMaxScoreData.PlayerName2, MWMaxScoreData.Score2));
            }
            DrawRank();
        }

        [GenEventable("ChangeToHero")]
        public void ChangeToHero(object args)
        {
            ChangeMech.gameObject.SetActive(false);
        }

        [GenEventable("SkillEvent")]
        public void SkillEvent(object args)
        {
            // The arguments are ignored; any SkillEvent restarts the cooldown clock for both the
            // far and the near skill.
            BeginCDTime = DateTime.Now;
        }
        #endregion

        #region 处理message
        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }

        private void DealMsg(MechWarriorMessageType type)
        {
            switch (type)
            {
                case MechWarriorMessageType.NextUserShow:
                    ChangeMechPanel.SetActive(true);
                    // Invoke calls the method by its string name, so renaming HideSelectMech would
                    // silently stop the panel from closing.
                    Invoke("HideSelectMech", 5f);
                    MsgText.text = LanguageManager.GetString(2795);
                    WarriorMessageBg.SetActive(true);
                    // If a hide timer is already running, this call does nothing, so the new text
                    // disappears when the earlier timer ends.
                    HideMsgText();
                    break;
                case MechWarriorMessageType.NoHeroUserHero:
                    MsgText.text = LanguageManager.GetString(2796);
                    WarriorMessageBg.SetActive(true);
                    HideMsgText();
                    break;
                case MechWarriorMessageType.SuccessUserHero:
                    MsgText.text = LanguageManager.GetString(2797);
                    WarriorMessageBg.SetActive(true);
                    HideMsgText();
                    break;
                case MechWarriorMessageType.SELFLV5:
                    ChangeMech.gameObject.SetActive(true);
                    MsgText.text = LanguageManager.GetString(2798);
                    WarriorMessageBg.SetActive(true);
                    HideMsgText();
                    break;
                case MechWarriorMessageType.KILLHERO:
                    // Shows no text; it only forwards a KillMech event through EventManager.
                    EventManager.Instance.RaiseEvent("KillMech");
                    break;
                case MechWarriorMessageType.DestroyingFortress:
                    MsgText.text = LanguageManager.GetString(2799);
                    WarriorMessageBg.SetActive(true);
                    HideMsgText();
                    break;
                case MechWarriorMessageType.ULTIMATETIMESTART:
                    MsgText.text = LanguageManager.GetString(2800);
                    DecisiveMiddlePanel.SetActive(true);
                    WarriorMessageBg.SetActive(true);
                    HideMsgText();
                    break;
                case MechWarriorMessageType.UserEnemySuccessUseHero:
                    break;
                case MechWarriorMessageType.UserEnemyFailUseHero:
                    break;
                case MechWarriorMessageType.WAITPLAYER:
                    // A positive count shows the box without starting a hide timer, so it stays up
                    // until a later timer or a WAITPLAYER message with zero players closes it.
                    if (waitPlayerNum > 0)
                    {
                        MsgText.text = String.Format(LanguageManager.GetString(2801), waitPlayerNum);
                        WarriorMessageBg.SetActive(true);
                    }
                    else
                    {
                        WarriorMessageBg.SetActive(false);
                    }
                    break;
                case MechWarriorMessageType.EnergyFull:
                    break;
            }
        }

        private void DealGiftMsg(MechWarriorChargeGiftType type)
        {
            switch (type)
            {
                case MechWarriorChargeGiftType.Start:
                    // The countdown lambda recomputes the remaining time every frame. For example,
                    // 3.4 s after showTime it shows 10 - 3.4 = 6.6, truncated to 6.
                    MsgText.text = LanguageManager.GetString(2802) + giftTime;
                    WarriorMessageBg.SetActive(true);
                    showTime = DateTime.Now;
                    // If a timer is already running, the lambda is never attached and the text
                    // stays frozen at the starting count.
                    HideMsgText(giftTime, () =>
                    {
                        MsgText.text = LanguageManager.GetString(2802) + (int)(giftTime - (DateTime.Now - showTime).TotalSeconds);
                    });
                    break;
                case MechWarriorChargeGiftType.End:
                    MsgText.text = LanguageManager.GetString(2803) + giftTime;
                    WarriorMessageBg.SetActive(true);
                    showTime = DateTime.Now;
                    HideMsgText(giftTime, () =>
                    {
                        MsgText.text = LanguageManager.GetString(2803) + (int)(giftTime - (DateTime.Now - showTime).TotalSeconds);
                    });
                    break;
                case MechWarriorChargeGiftType.GetEnergy:
                    showTime = DateTime.Now;
                    MsgText.text = LanguageManager.GetString(2804);
                    WarriorMessageBg.SetActive(true);
                    HideMsgText();
                    break;
                case MechWarriorChargeGiftType.MissGiveEnergy:
                    showTime = DateTime.Now;
                    MsgText.text = LanguageManager.GetString(2805);
                    WarriorMessageBg.SetActive(true);
                    HideMsgText();
                    break;
                case MechWarriorChargeGiftType.NOBUFF:
                    // With zero seconds, StartCoroutine runs DelayHide up to its end at once, so
                    // the box is cleared synchronously.
                    HideMsgText(0);
                    break;
            }
            // This runs after every case. It does nothing while a timer is running, but after
            // NOBUFF, or a type not listed, it starts a fresh 3-second timer.
            HideMsgText();
        }
        #endregion

        #region UI绘制
        /// <summary>
        /// Nothing happens until MyEntity exists. Mech careers get the mech controls and their
        /// per-frame updates; other careers get only the charge button, while controls are enabled.
        /// </summary>
        void DrawButtons()
        {
            if (MyPlayerManager.Instance.MyEntity != null)
            {
                if (PlayerCareerConstant.isMech(MyPlayerManager.Instance.MyEntity.Career))
                {
                    MechScreen.SetActive(true);
                    MechGrowUp.SetActive(true);
                    FlyButton.gameObject.SetActive(true);
                    // Forcing this on every frame for mechs makes the skill button visible
                    // whatever the energy level; the sprite alone shows readiness.
                    SkillButton.gameObject.SetActive(true);
                    EnergyCharge.gameObject.SetActive(false);
                    DrawSkillButton();
                    UpdateMechEnergy();
                    DrawMechGrowUp();
                }
                else
                {
                    MechScreen.SetActive(false);
                    MechGrowUp.SetActive(false);
                    FlyButton.gameObject.SetActive(false);
                    SkillButton.gameObject.SetActive(false);
                    EnergyCharge.gameObject.SetActive(ControlManager.Instance.ControlEnabled);
                }
            }
        }

        /// <summary>
        /// 绘制技能按钮
        /// </summary>
        private void DrawSkillButton()
        {
            // The far skill needs at least 100 energy, a fixed threshold independent of maxEnergy.
            // For example, 4 s after use CD is 16 (inactive), and 12 s after use CD is 8 (shown as
            // "8" with a fill of 0.4).
            if (PlayerCareerConstant.isMechFar(MyPlayerManager.Instance.MyEntity.Career))
            {
                SkillText.text = LanguageManager.GetString(2732);
                if (mechLvUpData.currentEnergy < 100f)
                {
                    SkillType = MechSkillType.InActive;
                }
                else
                {
                    CD = FarSkillCDTime - (float)(DateTime.Now - BeginCDTime).TotalSeconds;
                    if (CD > 10)
                    {
                        SkillType = MechSkillType.InActive;
                    }
                    else if (CD >= 0)
                    {
                        SkillType = MechSkillType.InCD;
                    }
                    else
                    {
                        SkillType = MechSkillType.Active;
                    }
                }
            }
            else if (PlayerCareerConstant.isMechNear(MyPlayerManager.Instance.MyEntity.Career))
            {
                SkillText.text = LanguageManager.GetString(2733);
                if (mechLvUpData.currentEnergy < 100f)
                {
                    SkillType = MechSkillType.InActive;
                }
                else
                {
                    // The near skill has no inactive window. For example, 1.5 s after use CD is
                    // 1.5, which shows as "1" with a fill of 0.5.
                    CD = NearSkillCDTime - (float)(DateTime.Now - BeginCDTime).TotalSeconds;
                    SkillType = CD > 0 ? MechSkillType.InCD : MechSkillType.Active;
                }
            }

            if (SkillType == MechSkillType.InCD)
            {
                SkillCDTime.text = ((int) CD).ToString();
                if (PlayerCareerConstant.isMechFar(MyPlayerManager.Instance.MyEntity.Career))
                {
                    SkillButtonFill.fillAmount = CD/FarSkillCDTime;
                }
                else if (PlayerCareerConstant.isMechNear(MyPlayerManager.Instance.MyEntity.Career))
                {
                    SkillButtonFill.fillAmount = CD/NearSkillCDTime;
                }
                // The fill is hidden only in the Active state, so in the InActive state it keeps
                // whatever fill it last had.
                SkillButtonFill.gameObject.SetActive(true);
            }
            else
            {
                SkillCDTime.text = "";
                if (SkillType == MechSkillType.Active)
                {
                    SkillButtonFill.gameObject.SetActive(false);
                }
            }

            if (tempType != SkillType)
            {
                tempType = SkillType;
            }

            // InActive and InCD share the dimmed _Bg sprite, while Active uses the bright one:
            // MeshSkill2 for far mechs and MeshSkill1 for near mechs.
            switch (tempType)
            {
                case MechSkillType.Active:
                    if (PlayerCareerConstant.isMechFar(MyPlayerManager.Instance.MyEntity.Career))
                    {
                        SkillButton.image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "MeshSkill2");
                    }
                    else if (PlayerCareerConstant.isMechNear(MyPlayerManager.Instance.MyEntity.Career))
                    {
                        SkillButton.image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "MeshSkill1");
                    }
                    break;
                case MechSkillType.InActive:
                    if (PlayerCareerConstant.isMechFar(MyPlayerManager.Instance.MyEntity.Career))
                    {
                        SkillButton.image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "MeshSkill2_Bg");
                    }
                    else if (PlayerCareerConstant.isMechNear(MyPlayerManager.Instance.MyEntity.Career))
                    {
                        SkillButton.image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "MeshSkill1_Bg");
                    }
                    break;
                case MechSkillType.InCD:
                    if (PlayerCareerConstant.isMechFar(MyPlayerManager.Instance.MyEntity.Career))
                    {
                        SkillButton.image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "MeshSkill2_Bg");
                    }
                    else if (PlayerCareerConstant.isMechNear(MyPlayerManager.Instance.MyEntity.Career))
                    {
                        SkillButton.image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "MeshSkill1_Bg");
                    }
                    break;
            }
        }

        /// <summary>
        /// Row visibility follows the entry count, but the text of a hidden row is not cleared;
        /// entries past the second are ignored.
        /// </summary>
        private void DrawRank()
        {
            int i = rankList.Count;
            Player1.SetActive(i > 0);
            Player2.SetActive(i > 1);
            for (int j = 0; j < rankList.Count; j++)
            {
                switch (j)
                {
                    case 0:
                        PlayerName1.text = rankList[j].Name;
                        Contribution1.text = rankList[j].Score.ToString();
                        break;
                    case 1:
                        PlayerName2.text = rankList[j].Name;
                        Contribution2.text = rankList[j].Score.ToString();
                        break;
                }
            }
        }

        private void DrawTime()
        {
            // Updates stop once the time reaches zero. The last frame truncates a small negative
            // value to 0, so the display rests at a single "0".
            if (decisiveTime > 0)
            {
                decisiveTime -= Time.deltaTime;
                int i = (int)(decisiveTime)%10;
                int j = (int)(decisiveTime)/10;
                // The tens digit is clamped while the ones digit is not: 125.7 s shows as "95",
                // and 37.2 s shows as "3" and "7".
                if (j > 9)
                {
                    j = 9;
                }
                DecisiveTime2.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "RoundNumber_" + i,
                    "RoundNumber");
                DecisiveTime1.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "RoundNumber_" + j,
                    "RoundNumber");
                // Below 10 seconds the tens image is hidden, leaving a single digit.
                DecisiveTime1.gameObject.SetActive(j > 0);
            }
        }

        /// <summary>
        /// Rebuilds the friendly and enemy counts of living mechs from AllKillInfo every frame,
        /// then draws each count as a tens digit and a ones digit.
        /// </summary>
        private void DrawMechNum()
        {
            int EnemyMech = 0;
            int FriendMech = 0;
            foreach (var data in MyPlayerManager.Instance.AllKillInfo)
            {
                if (!data.IsDead && PlayerCareerConstant.isMech(data.Career) && MyPlayerManager.Instance.MyEntity != null)
                {
                    // Nothing is counted until MyEntity is set, since teams are compared to it.
                    if (data.Team == MyPlayerManager.Instance.MyEntity.Team)
                    {
                        FriendMech++;
                    }
                    else
                    {
                        EnemyMech++;
                    }
                }
            }
            //友方
            int FriendNum_t = FriendMech%10;
            // For example, 14 friendly mechs gives a tens digit of 1 and a ones digit of 4, while
            // 7 gives a tens digit of 0, which is disabled below.
            int FriendNum_h = FriendMech/10;
            FriendNum2.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "RoundNumber_" + FriendNum_t,
                "RoundNumber");
            FriendNum1.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "RoundNumber_" + FriendNum_h,
                "RoundNumber");
            FriendNum1.enabled = FriendNum_h > 0;
            //敌方
            int EnemyMech_t = EnemyMech%10;
            int EnemyMech_h = EnemyMech/10;
            EnemyNum2.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "RoundNumber_" + EnemyMech_t,
                "RoundNumber");
            EnemyNum1.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "RoundNumber_" + EnemyMech_h,
                "RoundNumber");
            EnemyNum1.enabled = EnemyMech_h > 0;
        }

        private void DrawMechGrowUp()
        {
            if (MyPlayerManager.Instance.MyEntity != null && PlayerCareerConstant.isMech(MyPlayerManager.Instance.MyEntity.Career))
            {
                MechGrowUp.SetActive(true);
                // Replacing zero with int.MaxValue avoids dividing by zero, but it is written back
                // into the shared data, so the label shows that value until a later Copy sets
                // MaxExp.
                if (mechLvUpData.maxExp == 0)
                {
                    mechLvUpData.maxExp = int.MaxValue;
                }
                // Integer division gives whole segments: 350 of 1000 experience lights 3 of the
                // 10.
                int index = (mechLvUpData.currentExp*10)/mechLvUpData.maxExp;
                for (int i = 0; i < 10; i++)
                {
                    MechGrowUpGroups[i].SetActive(i < index);
                }
                // The level sprite is picked by name suffix, so each reachable lv value needs a
                // matching variantsGrowupNum_ sprite.
                MechGrowUpNum.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "variantsGrowupNum_" + mechLvUpData.lv, "variantsGrowupNum");
                CurrentExp.text = mechLvUpData.currentExp.ToString() + "/" + mechLvUpData.maxExp.ToString();
            }
        }

        /// <summary>
        /// Advances energy on the client between server updates, by energySpeed times
        /// TimeManager.Instance.FrameInterval / 1000 per call. For example, a speed of 5 and an
        /// interval of 33 add 0.165.
        /// </summary>
        private void UpdateMechEnergy()
        {
            // Values outside 0 to maxEnergy are left as they are; a value at the maximum gains
            // energy and is clamped straight back.
            if (mechLvUpData.currentEnergy >= 0 && mechLvUpData.currentEnergy <= mechLvUpData.maxEnergy)
            {
                mechLvUpData.currentEnergy += mechLvUpData.energySpeed*TimeManager.Instance.FrameInterval/1000f;
                if (mechLvUpData.currentEnergy > mechLvUpData.maxEnergy)
                {
                    mechLvUpData.currentEnergy = mechLvUpData.maxEnergy;
                }
            }
            DrawMechEnergy();
        }

        private void DrawMechEnergy()
        {
            // Maps the 0 to 1 energy ratio onto a fill of 0.07 to 1.0, so the bar never looks
            // empty; half energy gives 0.535.
            FlyEnergyFill.fillAmount = mechLvUpData.currentEnergy/mechLvUpData.maxEnergy*0.93f + 0.07f;
            // The fly icon switches to its bright sprite from level 2 upward.
            if (mechLvUpData.lv > 1)
            {
                FlyImg.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "MeshSkill3");
            }
            else
            {
                FlyImg.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "MeshSkill3_Bg");
            }
        }

        private void DrawChargeEnergy(float f)
        {
            // Since the caller passes only values at or below the maximum, every MechHumanLvUp
            // received at full energy shows the full-energy message again.
            if (humanLvUpData.currentEnergy == humanLvUpData.maxEnergy)
            {
                MsgText.text = LanguageManager.GetString(2693);
                WarriorMessageBg.SetActive(true);
                HideMsgText();
            }
            EnergyFill.fillAmount = f*0.93f + 0.07f;
            // This compares exact floats, so only current equal to max yields exactly 1 and the
            // ChargeEnergy1 sprite.
            if (f == 1)
            {
                Battery.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "ChargeEnergy1");
            }
            else
            {
                Battery.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "ChargeEnergy2");
            }
        }
        #endregion

        #region 提示消息
        /// <summary>
        /// The default duration is 3 seconds. When no hide is running, showTime restarts here so
        /// the coroutine times from this call.
        /// </summary>
        void HideMsgText(float time = 3.0f, Action action = null)
        {
            if (!startHide)
            {
                showTime = DateTime.Now;
                StartCoroutine(DelayHide(time, action));
            }
        }
        #endregion

        #region 重置
        /// <summary>
        /// 重置UI调整用于新的小节
        /// </summary>
        private void ResetForNewSection()
        {
            // For mech careers, DrawButtons turns the fly button back on in the next frame; for
            // other careers it stays hidden.
            FlyButton.gameObject.SetActive(false);
            ChangeMech.gameObject.SetActive(false);
            DecisiveMiddlePanel.SetActive(false);
        }
        #endregion

        #region 隐藏选择职业
        /// <summary>
        /// Called only by name through Invoke in DealMsg, five seconds after the weapon panel
        /// opens.
        /// </summary>
        void HideSelectMech()
        {
            ChangeMechPanel.SetActive(false);
        }
        #endregion

        IEnumerator DelayHide(float seconds, Action action = null)
        {
            // The flag is set before the first yield, so any HideMsgText calls made during the
            // wait become no-ops.
            startHide = true;
            // The message stays for `seconds` measured from showTime, not from when this coroutine
            // starts; HideMsgText sets showTime just before starting it.
            // The action runs every frame while waiting, which is how the gift countdown text
            // refreshes.
            while ((DateTime.Now - showTime).TotalSeconds < seconds && (seconds - (DateTime.Now - showTime).TotalSeconds) > 0)
            {
                if (action != null)
                {
                    action();
                }
                yield return null;
            }
            // Clears the text and background before releasing the flag, so the next HideMsgText
            // call can start a new timer.
            MsgText.text = "";
            WarriorMessageBg.SetActive(false);
            startHide = false;
        }
    }

    /// <summary>
    /// A mutable snapshot of the mech's level, energy and experience, merged from
    /// MechWarriorLvUpData messages.
    /// </summary>
    public class MechLvUpData
    {
        public int lv;
        public float currentEnergy;
        public int maxEnergy;
        public int energySpeed;
        public int currentExp;
        public int maxExp;
        public bool getEnergy;
        public string energyPlayerName;

        /// <summary>
        /// Each field is copied only when its Specified flag is set, so the data argument is
        /// expected to be non-null.
        /// </summary>
        public void Copy(MechWarriorLvUpData data)
        {
            if (data.LvSpecified)
                lv = data.Lv;
            if (data.EnergySpecified)
                currentEnergy = data.Energy;
            if (data.MaxEnergySpecified)
                maxEnergy = data.MaxEnergy;
            if (data.EnergySpeedSpecified)
                energySpeed = data.EnergySpeed;
            if (data.ExpSpecified)
                currentExp = data.Exp;
            if (data.MaxExpSpecified)
                maxExp = data.MaxExp;
            if (data.ChargeEffectSpecified)
                getEnergy = data.ChargeEffect;
            if (data.ChargeNameSpecified)
                energyPlayerName = data.ChargeName;
        }
    }

    /// <summary>
    /// Human charge energy as integers; MechHumanLvUp casts both to float before dividing to get
    /// the bar ratio.
    /// </summary>
    public class HumanLvUpData
    {
        public int currentEnergy;
        public int maxEnergy;

        /// <summary>
        /// Same partial-merge rule as MechLvUpData.Copy: an unspecified energy or maximum keeps its
        /// previous value.
        /// </summary>
        public void Copy(MechHumanLvUpData data)
        {
            if (data.EnergySpecified)
                currentEnergy = data.Energy;
            if(data.MaxEnergySpecified)
                maxEnergy = data.MaxEnergy;
        }
    }

    public class GiftData
    {
        /// <summary>
        /// Defaults to NOBUFF, so a message without a type just clears the current text.
        /// </summary>
        public MechWarriorChargeGiftType type = MechWarriorChargeGiftType.NOBUFF;
        public int time;

        /// <summary>
        /// A fresh GiftData is made for each message, so an unspecified Type always falls back to
        /// NOBUFF.
        /// </summary>
        public void Copy(MechWarriorChargeGiftData data)
        {
            if (data.TypeSpecified)
                type = data.Type;
            if (data.TimeSpecified)
                time = data.Time;
        }
    }

    /// <summary>
    /// One row of the top-two contribution display, built from a name and score pair in
    /// MechWarriorMaxScore.
    /// </summary>
    public class MechRankData
    {
        public string Name;
        public int Score;
        
        public MechRankData(string name,int score)
        {
            this.Name = name;
            this.Score = score;
        }
    }
}
