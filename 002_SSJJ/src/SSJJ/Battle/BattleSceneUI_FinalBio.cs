/*
 * Drives one battle mode's overlay: a round-end countdown and a two-digit decisive-time countdown,
 * both worked out from wall-clock time each frame, plus an antidote cooldown dial, two
 * alive-player counters, a queen weapon toggle and an energy bar. Update polls the time and the
 * local player every frame. Event handlers fed by the game's event system start coroutines for the
 * cooldown dial and the energy animation. Shared fields such as milScd, to and isChange let those
 * handlers steer or stop a coroutine that is already running. OnNewSection resets that state
 * between sections.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Loader;
using UnityEngine.EventSystems;

using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Data;

namespace SSJJ.Battle
{
    public class BattleSceneUI_FinalBio : MonoBehaviour
    {
        //按钮底层
        public GameObject BtnUI;

        //解药图标和标记
        public Image AntidoteSelect;
        public Image AntidoteMark;
        //解药冷却倒计时
        public Text AntidoteCD_Text;

        public GameObject countDownPanel;
        //回合末倒数
        public Image countDown;

        public GameObject dicisivePanel;
        //决胜时刻
        public Image dicisiveCD1;
        public Image dicisiveCD2;
        public Image dicisiveMsgImg;

        //计数器
        public Image HeroNum_Unit;
        public Image HeroNum_Decade;
        public Image DounNum_Unit;
        public Image DounNum_Decade;

        //皇后变身界面
        public Image Queen_Change_Bg;
        public GameObject queenSelect;
        public Image queen1;
        public Image queen2;
        public Image QueenSelectBg;
        public Text QueenWepnText;

        //能量
        public GameObject Energy;
        public Text Energy_Text;
        public Image EnergyProgress;
        public Image EnergyDone_Img;
        public Animator Animator;

        /// <summary>
        /// Current fill of the energy bar, from 0 to 1; ChangeEnergy moves it toward to, and the
        /// handlers reset it to 0.
        /// </summary>
        float energyValue = 0f;
        bool beHit = false;
        bool ChargeDone = false;

        Sprite inProgSprite;
        Sprite progDoneSprite;
        int curHP;

        /// <summary>
        /// Seconds before section end at which the round-end countdown appears and then hands over
        /// to the decisive countdown. With a 180 s section they give timeMin 125 and timeMax 135.
        /// </summary>
        int beginShowTime = 55;
        int hideShowTime = 45;
        bool isDecisiveTime = false;
        /// <summary>
        /// Being static, its value is shared by every instance and outlives this object; in this
        /// class it is only ever set, in BioMessage.
        /// </summary>
        public static bool isAutoBecomeHero = false;
        /// <summary>
        /// Keeps FinalBioMessage from starting a second ShowAntidote while one runs; the running
        /// loop picks up the new Now and milScd instead.
        /// </summary>
        bool isShowAntidote = false;
        /// <summary>
        /// True while ChangeEnergy runs, so the handlers know energyCo refers to a live coroutine
        /// that must be stopped first.
        /// </summary>
        bool isChange = false;
        Coroutine energyCo;

        /// <summary>
        /// Alive counts rebuilt by CheckCareer from the kill-info list.
        /// </summary>
        int heroNum;
        int dounNum;

        
        /// <summary>
        /// Wall-clock moment the latest antidote or drug cooldown began; together with milScd, its
        /// length in milliseconds, it gives the remaining time ShowAntidote draws.
        /// </summary>
        System.DateTime Now;
        int milScd;
        int unit;
        int decade;

        /// <summary>
        /// timeMin to timeMax, in whole seconds since the section start, is the round-end countdown
        /// window; both are computed once in Awake.
        /// </summary>
        int timeMin;
        int timeMax;
        int pastTime;
        /// <summary>
        /// Last seconds value drawn on a countdown sprite, so sprites are reloaded only when the
        /// whole second changes; both countdown phases share it.
        /// </summary>
        int tempTime;

        /// <summary>
        /// Career that Check saw last; null forces Check to rebuild the queen and energy widgets.
        /// </summary>
        string career;

        /// <summary>
        /// Energy animation parameters: ChangeEnergy moves the bar by (to - from) / by per second,
        /// so by is the number of seconds a full sweep from from to to takes.
        /// </summary>
        float from;
        float to;
        float by;

        public void Awake()
        {
            AntidoteSelect = ObjectUtility.FindComponent<Image>("AntidoteSelect");
            AntidoteMark = ObjectUtility.FindComponent<Image>("AntidoteMark");
            AntidoteCD_Text = ObjectUtility.FindComponent<Text>("AntidoteCD_Text");
            countDownPanel = ObjectUtility.FindObject("CountDownPanel");
            countDown = ObjectUtility.FindComponent<Image>("CountDown");

            dicisivePanel = ObjectUtility.FindObject("DicisivePanel");
            dicisiveCD1 = ObjectUtility.FindComponent<Image>("DicisiveCountDown_1");
            dicisiveCD2 = ObjectUtility.FindComponent<Image>("DicisiveCountDown_2");
            dicisiveMsgImg = ObjectUtility.FindComponent<Image>("DicisiveMsgImg");

            Queen_Change_Bg = ObjectUtility.FindComponent<Image>("Queen_Change_Bg");

            HeroNum_Unit = ObjectUtility.FindComponent<Image>("HeroNum_Unit");
            HeroNum_Decade = ObjectUtility.FindComponent<Image>("HeroNum_Decade");
            DounNum_Unit = ObjectUtility.FindComponent<Image>("DounNum_Unit");
            DounNum_Decade = ObjectUtility.FindComponent<Image>("DounNum_Decade");

            queenSelect = ObjectUtility.FindObject("QueenSelect");
            queen1 = ObjectUtility.FindComponent<Image>("SelectQueen1");
            queen2 = ObjectUtility.FindComponent<Image>("SelectQueen2");
            BtnUI = GameObject.Find("ButtonUI");
            QueenWepnText = ObjectUtility.FindComponent<Text>("QueenWepn_Text");
            QueenSelectBg = ObjectUtility.FindComponent<Image>("QueenWepn_Bg");
            // The queen buttons sit on the reload button's spot, with the label background 34
            // units below it; ButtonEvent_UpdateButtonPosition repeats this whenever that spot
            // moves.
            queen1.transform.localPosition = BattleConfig.ButtonReloadPosition;
            queen2.transform.localPosition = BattleConfig.ButtonReloadPosition;
            QueenSelectBg.transform.localPosition = new Vector2(BattleConfig.ButtonReloadPosition.x, BattleConfig.ButtonReloadPosition.y-34);

            Energy = ObjectUtility.FindObject("Energy");
            Energy_Text = ObjectUtility.FindComponent<Text>("Energy_Text");
            EnergyProgress = ObjectUtility.FindComponent<Image>("EnergyProgress");
            EnergyDone_Img = ObjectUtility.FindComponent<Image>("EnergyDone_Img");
            // Animator on or under the ready image; its Blink bool is set when a charge completes
            // and cleared on interrupt.
            Animator = EnergyDone_Img.GetComponentInChildren<Animator>();

            // Hides every panel before the first Update, so nothing shows until time or events
            // call for it.
            Disable();

            // Hooks this instance's GenEventable handlers to their event names; OnDestroy undoes
            // this with ClearEvent.
            EventBehavior.GenEvent<BattleSceneUI_FinalBio>(this);

            // SectionTime is divided by 1000, so it is read as milliseconds. The bounds are fixed
            // here, so a later change to SectionTime does not move them.
            timeMin = BattleGameManager.Instance.RoomData.SectionTime / 1000 - beginShowTime;
            timeMax = BattleGameManager.Instance.RoomData.SectionTime / 1000 - hideShowTime;
        }

        /// <summary>
        /// Runs the time countdowns first, then the per-frame queen toggle, then Check, whose
        /// career-change pass can overwrite the queen widgets in the same frame.
        /// </summary>
        public void Update()
        {
            TimeCount();
            UpdateQueenWeapon();
            Check();
        }

        #region 模块->Private_Function
        /// <summary>
        /// Runs until milScd milliseconds have passed since Now. Both fields are read again every
        /// frame, so a new cooldown event restarts the dial without a new coroutine, and
        /// OnNewSection ends the dial by zeroing milScd.
        /// </summary>
        private IEnumerator ShowAntidote()
        {
            isShowAntidote = true;
            AntidoteSelect.gameObject.SetActive(true);
            var timeSpan = milScd - (DateTime.Now - Now).TotalMilliseconds;
            while (timeSpan > 0)
            {
                timeSpan = milScd - (DateTime.Now - Now).TotalMilliseconds;
                // The fill grows from 0 to 1 as time passes. With milScd 10000 and 2500 ms gone,
                // timeSpan is 7500, the fill is 0.25 and the text reads 7. Integer division
                // truncates, so the last second shows 0.
                AntidoteMark.fillAmount = 1 - (float)timeSpan / milScd;
                AntidoteCD_Text.text = ((int)timeSpan / 1000).ToString();
                yield return null;
            }
            isShowAntidote = false;
            AntidoteSelect.gameObject.SetActive(false);
        }

        private void TimeCount()
        {
            //开始时间计时
            pastTime = (int)((DateTime.Now - TimeManager.Instance.SectionStartTime).TotalMilliseconds) / 1000;

            BioMessageData msgData;

            // Nothing happens before timeMin. Take a 180000 ms section, so timeMin is 125 and
            // timeMax 135. At 125 s tempTime is 180 - 125 - 45 = 10 and sprite BioNumber_9 shows.
            // At 134 s tempTime is 1 and BioNumber_0 shows. At 135 s the panel closes and the
            // decisive phase starts.
            if (pastTime >= timeMin)
            {
                if (pastTime < timeMax)
                {
                    if (tempTime != BattleGameManager.Instance.RoomData.SectionTime / 1000 - pastTime - hideShowTime)
                    {
                        tempTime = BattleGameManager.Instance.RoomData.SectionTime / 1000 - pastTime - hideShowTime;
                        countDown.sprite = AssetManager.GetSprite(
                             "Scenes/scene_battle_asset_bio",
                             "BioNumber_" +
                             (tempTime - 1),
                             "BioNumber");
                    }
                    //第一秒时，显示倒计时界面
                    if (!countDownPanel.activeSelf)
                    {
                        countDownPanel.SetActive(true);
                    }
                }
                else
                {
                    //关闭倒计时界面
                    if (countDownPanel.activeSelf)
                    {
                        countDownPanel.SetActive(false);
                    }
                }
                //决胜时刻提示
                if (pastTime >= timeMax && pastTime < BattleGameManager.Instance.RoomData.SectionTime / 1000)
                {
                    isDecisiveTime = true;

                    if (tempTime != BattleGameManager.Instance.RoomData.SectionTime / 1000 - pastTime)
                    {
                        tempTime = BattleGameManager.Instance.RoomData.SectionTime / 1000 - pastTime;
                        // The number shown is the remaining seconds minus one, split into digits.
                        // At 135 s of a 180 s section tempTime is 45, giving unit 4 and decade 4;
                        // at 179 s tempTime is 1, giving 0 and 0.
                        unit = (tempTime - 1) % 10;
                        decade = (tempTime - 1) / 10;
                        dicisiveCD1.sprite = AssetManager.GetSprite(
                             "Scenes/scene_battle_asset_bio",
                             "RoundNumber_" +
                             unit,
                             "BioNumber");
                        dicisiveCD2.sprite = AssetManager.GetSprite(
                             "Scenes/scene_battle_asset_bio",
                             "RoundNumber_" +
                             decade,
                             "BioNumber");
                    }
                    // The DecisiveTime message is raised only on a frame where this panel goes
                    // from hidden to shown; BioMessage in this class handles that message type.
                    if (!dicisivePanel.activeSelf)
                    {
                        dicisivePanel.SetActive(true);
                        msgData = new BioMessageData();
                        msgData.Type = SSJJ.Data.BioMessageType.DecisiveTime;
                        EventManager.Instance.RaiseEvent("BioMessage", msgData, null, true);
                    }
                }
                else
                {
                    if (dicisivePanel.activeSelf)
                    {
                        dicisivePanel.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs every frame, but does real work only when the local player is dead or observing, or
        /// has a new career.
        /// </summary>
        private void Check()
        {
            // There is nothing to show without a local entity, and the cached career is left as it
            // is.
            PlayerEntity player = MyPlayerManager.Instance.MyEntity;
            if (player == null)
            {
                return;
            }

            // Dead or observing players see none of the personal widgets; clearing career makes
            // the first live frame afterward rebuild them.
            if (player.IsDead || ClientEntityManager.Instance.isObserver)
            {
                AntidoteSelect.gameObject.SetActive(false);
                Queen_Change_Bg.gameObject.SetActive(false);
                QueenSelectBg.gameObject.SetActive(false);
                queen1.enabled = false;
                queen2.enabled = false;
                Energy.gameObject.SetActive(false);
                career = null;

                return;
            }
            // Everything below runs only when the career string changes since the last frame. A
            // death or observer frame clears career, so on revival with the same career the
            // hidden queen and energy widgets are restored here. UpdateQueenWeapon covers
            // only the queen part.
            if (career == player.Career)
            {
                return;
            }

            career = player.Career;
            // A career change hides the queen change prompt that BioMessage may have shown.
            Queen_Change_Bg.gameObject.SetActive(false);

            if (PlayerCareerConstant.isQueen(player.Career))
            {
                QueenSelectBg.gameObject.SetActive(true);
                // A weapon named "queen" lights queen2 and its label, and any other weapon lights
                // queen1; UpdateQueenWeapon applies the same mapping every frame.
                if (MyPlayerManager.Instance.CurrentWeapon.WeaponName == "queen")
                {
                    queen1.enabled = false;
                    queen2.enabled = true;
                    QueenWepnText.text = "女王利爪";
                }
                else
                {
                    queen1.enabled = true;
                    queen2.enabled = false;
                    QueenWepnText.text = "死亡射线";
                }
            }
            else//不是皇后
            {
                QueenSelectBg.gameObject.SetActive(false);
                queen1.enabled = false;
                queen2.enabled = false;
                QueenWepnText.text = "";
            }

            // The energy bar shows only for careers that isDoun accepts, and not during decisive
            // time; a later DecisiveTime message hides it again.
            if (PlayerCareerConstant.isDoun(player.Career))
            {
                if (isDecisiveTime)
                {
                    Energy.SetActive(false);
                }
                else
                {
                    Energy.SetActive(true);
                }
            }
            else
            {
                Energy.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds both counters only when the manager's allKillInfoChanged flag is set; this
        /// method does not clear that flag.
        /// </summary>
        private void CheckCareer()
        {
            if (MyPlayerManager.Instance.allKillInfoChanged)
            {
                heroNum = 0;
                dounNum = 0;

                int num;

                // Alive hero careers count as heroes, and humanity careers are skipped. Alive doun
                // or empress careers go on the second counter. Dead players of any career are not
                // counted.
                foreach (OneKillInfoData data in MyPlayerManager.Instance.AllKillInfo)
                {
                    if (PlayerCareerConstant.isHero(data.Career) && !data.IsDead)
                    {
                        heroNum++;
                    }
                    else if (PlayerCareerConstant.isHumanity(data.Career))
                    {
                        continue;
                    }
                    else if ((PlayerCareerConstant.isDoun(data.Career) || PlayerCareerConstant.isEmpress(data.Career)) && !data.IsDead)
                    {
                        dounNum++;
                    }
                }

                // Each count is drawn as a units sprite plus a tens sprite that shows only when it
                // is nonzero. A heroNum of 23 gives RoundNumber_3 and RoundNumber_2; a heroNum of
                // 7 gives RoundNumber_7 with the tens image hidden.
                num = heroNum % 10;
                var i = heroNum / 10;
                HeroNum_Unit.sprite = AssetManager.GetSprite(
                    "Scenes/scene_battle_asset_bio",
                    "RoundNumber_" +
                    num,
                    "BioNumber");
                if (i > 0)
                {
                    HeroNum_Decade.gameObject.SetActive(true);
                    HeroNum_Decade.sprite = AssetManager.GetSprite(
                         "Scenes/scene_battle_asset_bio",
                         "RoundNumber_" +
                         i,
                         "BioNumber");
                }
                else
                {
                    HeroNum_Decade.gameObject.SetActive(false);
                }

                num = dounNum % 10;
                i = dounNum / 10;

                DounNum_Unit.sprite = AssetManager.GetSprite(
                    "Scenes/scene_battle_asset_bio",
                    "RoundNumber_" +
                    num,
                    "BioNumber");
                if (i > 0)
                {
                    DounNum_Decade.gameObject.SetActive(true);
                    DounNum_Decade.sprite = AssetManager.GetSprite(
                         "Scenes/scene_battle_asset_bio",
                         "RoundNumber_" +
                         i,
                         "BioNumber");
                }
                else
                {
                    DounNum_Decade.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Acts only for a queen career with a known entity and weapon. It shows the toggle only
        /// while controls are enabled and the player is alive and not observing, and leaves
        /// non-queen players to Check.
        /// </summary>
        private void UpdateQueenWeapon()
        {
            if (MyPlayerManager.Instance != null && 
                MyPlayerManager.Instance.MyEntity != null && 
                MyPlayerManager.Instance.CurrentWeapon != null &&
                PlayerCareerConstant.isQueen(MyPlayerManager.Instance.MyEntity.Career))
            {
                if (ControlManager.Instance.ControlEnabled && !MyPlayerManager.Instance.MyEntity.IsDead && !ClientEntityManager.Instance.isObserver)
                {
                    QueenSelectBg.gameObject.SetActive(true);
                    if (MyPlayerManager.Instance.CurrentWeapon.WeaponName == "queen")
                    {
                        queen1.enabled = false;
                        queen2.enabled = true;
                        QueenWepnText.text = "女王利爪";
                    }
                    else
                    {
                        queen1.enabled = true;
                        queen2.enabled = false;
                        QueenWepnText.text = "死亡射线";
                    }
                }
                else
                {
                    QueenSelectBg.gameObject.SetActive(false);
                    queen1.enabled = false;
                    queen2.enabled = false;
                }
            }
        }

        private void OnDestroy()
        {
            EventBehavior.ClearEvent<BattleSceneUI_FinalBio>(this);
        }

        /// <summary>
        /// Steps energyValue each frame at (to - from) / by per second and stops once it is within
        /// 0.01 of to. With from 0, to 1 and by 12, an empty bar fills in about 12 s, about 0.0014
        /// per frame at 60 fps. With from 1, to 0 and by 1.5, a full bar drains in 1.5 s. The clamp
        /// keeps an overshoot on a long frame inside 0 to 1.
        /// </summary>
        private IEnumerator ChangeEnergy(Action ondone = null)
        {
            isChange = true;
            // If to changes while this runs, the same loop carries on toward the new target with
            // the new rate. Callers stop a running loop before starting another, so only the
            // ondone of the latest request runs at the end.
            while (Mathf.Abs(to - energyValue) > 0.01f)
            {
                energyValue += (to - from) * Time.deltaTime / by;
                energyValue = Mathf.Clamp(energyValue, 0, 1f);
                EnergyProgress.fillAmount = energyValue;
                yield return null;
            }
            isChange = false;
            if(ondone != null)
            {
                ondone();
            }
        }
        #endregion

        #region 模块->Event_Function
        /// <summary>
        /// Fires on both StartNewSection and clearForNewSection, so the reset may run twice per
        /// section change; the second run leaves the same state.
        /// </summary>
        [GenEventable(new string[] { "StartNewSection", "clearForNewSection" })]
        public void OnNewSection(object args)
        {
            isDecisiveTime = false;
            // Zeroing milScd makes a running antidote loop end on its next frame. A running
            // energy animation is stopped and the bar is emptied.
            milScd = 0;
            to = 0;
            energyValue = 0;
            if (isChange)
            {
                StopCoroutine(energyCo);
                isChange = false;
            }
            EnergyProgress.fillAmount = 0;
            Disable();
        }

        [GenEventable(new string[] { "FinalBioMessage" })]
        public void FinalBioMessage(object args)
        {
            // data is used without a null check, so every sender must pass a FinalBioMessageData.
            FinalBioMessageData data = args as FinalBioMessageData;

            switch (data.Type)
            {
                case FinalBioMessageType.AntidoteCD:
                case FinalBioMessageType.DrugUseCD:
                    // Both cooldown kinds share the one dial, and a new message restarts the
                    // timing from now even while a dial is running.
                    Now = DateTime.Now;
                    milScd = data.Time;
                    if (!isShowAntidote)
                    {
                        StartCoroutine(ShowAntidote());
                    }
                    break;
                case FinalBioMessageType.GENERATION:
                    // Charges toward full at a rate where a complete empty-to-full sweep takes 12
                    // s; the ondone action shows the ready image and starts its blink.
                    from = 0;
                    to = 1f;
                    by = 12;
                    // A charge request during a drain stops the running coroutine and starts a
                    // new one with this ondone.
                    if (isChange)
                    {
                        StopCoroutine(energyCo);
                    }
                    {
                        Action ondone = () =>
                        {
                            EnergyDone_Img.gameObject.SetActive(true);
                            Animator.SetBool("Blink", true);
                        };
                        energyCo = StartCoroutine(ChangeEnergy(ondone));
                    }
                    break;
                case FinalBioMessageType.GENERATIONOVER:
                    break;
                case FinalBioMessageType.AccumulateSuccess:

                    break;
                case FinalBioMessageType.INTERRUPT:
                    // Clears the ready indicator at once, then drains from the current value to
                    // zero, so a full bar empties in 1.5 s.
                    Animator.SetBool("Blink", false);
                    EnergyDone_Img.gameObject.SetActive(false);
                    from = 1;
                    to=0;
                    by = 1.5f;
                    if (isChange)
                        StopCoroutine(energyCo);
                    energyCo = StartCoroutine(ChangeEnergy());

                    break;
                case FinalBioMessageType.PLAYERUSEANTIDOTE:

                    break;
                case FinalBioMessageType.Use2ResetDone:
                    // Resets only the value the next animation starts from; EnergyProgress keeps
                    // its fill until ChangeEnergy writes it again.
                    energyValue = 0;
                    break;
                default:
                    break;
            }
        }

        [GenEventable(new string[] { "BioMessage" })]
        public void BioMessage(object args)
        {
            // player may be null and is checked only in the DecisiveTime branch.
            BioMessageData data = args as BioMessageData;

            PlayerEntity player = MyPlayerManager.Instance.MyEntity;

            switch (data.Type)
            {
                case (SSJJ.Data.BioMessageType.DecisiveTime):
                    // Sets the same flag TimeCount sets, and hides the energy bar right away,
                    // which Check would do only on a career change.
                    isDecisiveTime = true;
                    Energy.SetActive(false);
                    // Without a local entity there is no career to check.
                    if (player == null)
                    {
                        break;
                    }
                    if (PlayerCareerConstant.isDoun(player.Career))
                    {
                        dicisiveMsgImg.gameObject.SetActive(true);
                        // For doun careers the message image hides itself after 3000 ms of
                        // wall-clock time.
                        StartCoroutine(Hide(dicisiveMsgImg.gameObject,3000));
                    }
                    else if (PlayerCareerConstant.isEmpress(player.Career))
                    {
                        // Both branches show the queen change prompt; BecomeHero decides only
                        // whether the static isAutoBecomeHero is set.
                        if (BattleConfig.BecomeHero)
                        {
                            isAutoBecomeHero = true;
                            Queen_Change_Bg.gameObject.SetActive(true);
                        }
                        else
                        {
                            Queen_Change_Bg.gameObject.SetActive(true);
                        }
                    }
                    break;
                case (SSJJ.Data.BioMessageType.ToMopherCooldown):
                case (SSJJ.Data.BioMessageType.AccumulateCanceled):
                case (SSJJ.Data.BioMessageType.BonusBigStrikeReadyFailed):
                case (SSJJ.Data.BioMessageType.BonusSpecialAtk):
                case (SSJJ.Data.BioMessageType.ReDoAntidote):
                case (SSJJ.Data.BioMessageType.ReDoQueenEnergy):
                default:
                    break;
            }
        }

        [GenEventable(new string[] { "ChangeToMother" })]
        public void ChangeToMother(object args)
        {
            // Hides the queen change prompt that the decisive time showed.
            Queen_Change_Bg.gameObject.SetActive(false);
        }

        [GenEventable(new string[] { "SelectQueen" })]
        public void SelectQueen(object args)
        {
        }

        [GenEventable(new string[] { "SelectDeath_Ray" })]
        public void SelectDeath_Ray(object args)
        {
        }

        [GenEventable(new string[] { "OnPacket_AllKillInfo" })]
        public void OnPacket_AllKillInfo(object args)
        {
            // The counters are refreshed only when this packet arrives, not every frame.
            CheckCareer();
        }

        [GenEventable(new string[] { "ButtonEvent_UpdateButtonPosition" })]
        public void ButtonEvent_UpdateButtonPosition(object args)
        {
            // Same placement as in Awake, keeping the queen buttons on the reload button's spot.
            queen1.transform.localPosition = BattleConfig.ButtonReloadPosition;
            queen2.transform.localPosition = BattleConfig.ButtonReloadPosition;
            QueenSelectBg.transform.localPosition = new Vector2(BattleConfig.ButtonReloadPosition.x, BattleConfig.ButtonReloadPosition.y-34);
        }
        #endregion

        #region 公共方法
        //模块隐藏
        void Disable()
        {
            // Hides every panel and prompt the class shows; the counters and the EnergyProgress
            // fill are not touched.
            countDownPanel.SetActive(false);
            dicisivePanel.SetActive(false);

            AntidoteSelect.gameObject.SetActive(false);
            dicisiveMsgImg.gameObject.SetActive(false);
            Queen_Change_Bg.gameObject.SetActive(false);
            QueenSelectBg.gameObject.SetActive(false);
            queen1.enabled = false;
            queen2.enabled = false;
            Energy.SetActive(false);
        }

        //隐藏显示的文字
        IEnumerator Hide(GameObject go, int time)
        {
            // Waits by DateTime.Now rather than game time, so the time scale does not stretch the
            // delay. This local Now hides the antidote field of the same name.
            var Now = DateTime.Now;
            while ((DateTime.Now - Now).TotalMilliseconds < time)
            {
                yield return null;
            }
            go.SetActive(false);
        }
        #endregion
    }
}
