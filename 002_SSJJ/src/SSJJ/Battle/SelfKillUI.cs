/*
 * Drives the battle HUD's kill notifications: kill-type sprites, streak numbers and streak text,
 * the multi-kill board for other players' streaks, hero-weapon kill animations, assist and
 * mech-kill banners, head-shot gold pops and the mission success or fail display. GenEventable
 * handlers receive KillPlayerInfoData and other payloads and pass them to Show,
 * ShowLocalKillPlayerInfo or ShowHelpKill. Those methods stamp BeginShowTime, kill running DOTween
 * fades and rebuild the widgets. Most widgets fade out over 0.5 s after a 1.5 s delay, then
 * CleanKillInfo deactivates them 2 s after the latest stamp; HideWinInfo does the same for the
 * mission image after 3 s. The streak-count step sets isSpecialKill, which the kill-type step
 * reads afterwards, so that order must hold. Sprite names choose variants by Vietnamese language,
 * permanent weapons and gold weapons.
 */
using System;
using System.Collections;
using SSJJ.Data;
using DG.Tweening;
using SSJJ.Event;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Sound;
using SSJJ.Utility;
using UnityEngine;
using UnityEngine.UI;


namespace SSJJ.Battle
{
    /// <summary>
    /// Widget references are looked up by object name in Awake, so the scene must already contain
    /// those objects when this component wakes. All notification state lives in the fields below
    /// and is shared by every event handler.
    /// </summary>
    public class SelfKillUI : MonoBehaviour
    {
        /// <summary>
        /// Bundle path passed to AssetManager.GetSprite for kill-type, streak-number and board
        /// sprites. Bio, mech and common sprites use their own literal paths instead.
        /// </summary>
        public string AssetPath = "Scenes/scene_battle_asset";
        public string SoundPath = "Sound/sound_common";
        public Image KillTypeImage;
        public Image KillNumberImage;
        public Text KillText;
        public Image KillNum1;
        public Image KillNum2;
        public Image KillTextBg;
        public Image KillTextImage;
        public Text RevenageImage;
        /// <summary>
        /// True while a CleanKillInfo loop is polling. The show methods check it so they do not
        /// start a second loop; a newer BeginShowTime is enough to extend the running one.
        /// </summary>
        private bool KillInfoStartHide = false;

        public Image MissionImage;
        public RawImage MissionSuccessRollBg;
        /// <summary>
        /// True while HideWinInfo is polling. The mission handlers start a new loop only when it is
        /// false, and otherwise just move BeginWinImageTime forward.
        /// </summary>
        private bool WinInfoStartHide = false;
        public Animator MissionSuccess;
        public Animator MissionFail;

        /// <summary>
        /// Refreshed by every kill, local-kill and assist notification. CleanKillInfo hides the
        /// kill widgets 2 s after the latest value, so rapid kills keep them on screen.
        /// </summary>
        public DateTime BeginShowTime;
        /// <summary>
        /// Read each frame by HideWinInfo, which hides the mission image 3 s after the latest
        /// value.
        /// </summary>
        public DateTime BeginWinImageTime;
        /// <summary>
        /// Set by headShotAddGold while its gold pops are still queued. PlaySelfKillSoundNormal
        /// forces its volume to 0.1 while this is true.
        /// </summary>
        private bool lastAddGold = false;
        /// <summary>
        /// PVE count of kill events by other players whose streak is 40 or more. At 5 it lets
        /// KillPlayerInfo call Show, and Show sets it back to 0 once the PVE board is actually
        /// shown.
        /// </summary>
        private int pveAbove40Count = 0;
        /// <summary>
        /// Written by the ContinueKillCount*_KillTextImage methods (true at a streak of 5 or more,
        /// false below). Read later by ShowKillType_NormalWeapon and KillMech so the streak text is
        /// not overwritten. The value persists until the next counted kill changes it.
        /// </summary>
        private bool isSpecialKill = false; //是否是特殊杀

        /// <summary>
        /// 播放击杀音效专用
        /// </summary>
        public AudioSource Audio;

        //================================
        //区域多击杀
        public GameObject KillBoard;
        /// <summary>
        /// Board widgets found by name in Awake. ShowKillBoardPve and ShowKillBoardNormal fill
        /// them, and CleanKillInfo hides the whole KillBoard.
        /// </summary>
        private Image BoardKillTypeImage;
        private Image BoardKilNumImageBg;
        private Image BoardKillNumImage1;
        private Image BoardKillNumImage2;
        private Text BoardKillName;
        private Image ScountryIcon;
        //================================

        ////==============================
        //连杀动画
        private Animator Rpk_Hero_SelfKill;
        private Animator Awm_Hero_SelfKill;
        private Animator SanDan_Hero_SelfKill;

        //================================
        private int row = 3;
        /// <summary>
        /// Grid used by Roll: row and column count the cells of the roll sheet, and width and
        /// height are each cell's share of the texture in UV units, so 4 columns of 0.25 span the
        /// full width.
        /// </summary>
        private int column = 4;
        private float width = 0.25f;
        private float height = 0.25f;
        public Text GoldNum;

        /// <summary>
        /// True while Roll is stepping frames. OnMissionSuccess checks it so a second success does
        /// not start a parallel roll, and Roll clears it after one pass.
        /// </summary>
        public bool isRool = false;
        //================================

        //================================
        //击杀类型动画

        public GameObject KillTypeAnim;
        // RPK
        private GameObject RpkDefaultKillAnim;
        /// <summary>
        /// Hero-weapon kill animations are instantiated lazily by ShowKillType_HeroWeapon and
        /// cached here. Rest and KillAnimCtrl deactivate every one of them that is not null.
        /// </summary>
        private GameObject RpkHeadShotAnim;
        //AK47
        private GameObject AkDefaultKillAnim;
        private GameObject AkHeadShotAnim;
        private GameObject AkKnifeKillAnim;
        //M4A1
        private GameObject M4a1DefaultKillAnim;
        private GameObject M4a1HeadShotAnim;
        private GameObject M4a1KnifeKillAnim;
        //SANDAN
        private GameObject SandanDefaultKillAnim;
        private GameObject SandanAwakeKillAnim;
        private GameObject SandanHeadShotAnim;
        //AWM
        private GameObject AwmDefaultKillAnim;
        private GameObject AwmHeadShotAnim;
        private GameObject AwmSpecialKillAnim;
        //============================================
        public void Awake()
        {
            // Every lookup below is by object name. The KillTypeAnim and KillBoard objects are
            // fetched with GameObject.Find, the rest through ObjectUtility.FindComponent.
            KillTypeAnim = GameObject.Find("KillTypeAnim");
            KillTypeImage = ObjectUtility.FindComponent<Image>("KillTypeImage");
            KillNumberImage = ObjectUtility.FindComponent<Image>("KillNumberImage");
            // KillText is the child named Text under KillNumberImage, so KillNumberImage has to be
            // assigned before this line runs.
            KillText = KillNumberImage.transform.Find("Text").GetComponent<Text>();
            KillNum1 = ObjectUtility.FindComponent<Image>("KillNum1");
            KillNum2 = ObjectUtility.FindComponent<Image>("KillNum2");
            KillTextBg = ObjectUtility.FindComponent<Image>("KillTextBg");
            KillTextImage = ObjectUtility.FindComponent<Image>("KillTextImage");
            MissionImage = ObjectUtility.FindComponent<Image>("MissionImage");

            MissionSuccessRollBg = ObjectUtility.FindComponent<RawImage>("MissionSuccessRollBg");
            // The roll background is hidden at wake; Roll later changes only its uvRect.
            MissionSuccessRollBg.setActive(false);

            MissionSuccess = ObjectUtility.FindComponent<Animator>("MissionSuccess");
            MissionFail = ObjectUtility.FindComponent<Animator>("MissionFail");
            RevenageImage = ObjectUtility.FindComponent<Text>("Revenage");

            KillBoard = GameObject.Find("KillBoard");
            BoardKillTypeImage = ObjectUtility.FindComponent<Image>("BoardKillTypeImage");
            BoardKilNumImageBg = ObjectUtility.FindComponent<Image>("BoardKilNumImageBg");
            BoardKillNumImage1 = ObjectUtility.FindComponent<Image>("BoardKilNumImageNum1");
            BoardKillNumImage2 = ObjectUtility.FindComponent<Image>("BoardKilNumImageNum2");
            BoardKillName = ObjectUtility.FindComponent<Text>("BoardKillName");
            ScountryIcon = ObjectUtility.FindComponent<Image>("ScountryIcon");


            // Registers this component's GenEventable handlers. OnDestroy removes them with
            // ClearEvent, so the two calls must stay paired.
            EventBehavior.GenEvent(this);
            // Taken from this GameObject. The sound methods only test it for null; the sounds
            // themselves play through SoundManager.
            Audio = GetComponent<AudioSource>();

        }

        // Use this for initialization
        public void Start()
        {
            // Every notification widget starts hidden, and each later handler turns on only what
            // its notification needs.
            ScountryIcon.gameObject.SetActive(false);
            KillBoard.setActiveByMove(false);
            ((Image)KillTypeImage).gameObject.setActiveByMove(false);
            ((Image)KillNumberImage).gameObject.setActiveByMove(false);
            ((Image)KillTextBg).gameObject.setActiveByMove(false);
            ((Image)KillTextImage).gameObject.setActiveByMove(false);
            ((Image)MissionImage).gameObject.setActiveByMove(false);
            ((Text)RevenageImage).gameObject.setActiveByMove(false);
        }
        /// <summary>
        /// Polls once per frame instead of waiting a fixed time, so a newer BeginShowTime pushes
        /// the hide back. The 2 s window equals the 1.5 s delay plus 0.5 s fade used by the widget
        /// tweens, so widgets go inactive just after they finish fading.
        /// </summary>
        private IEnumerator CleanKillInfo()
        {
            KillInfoStartHide = true;
            while (KillInfoStartHide)
            {
                // Example: a kill at t = 0 and another at t = 1.5 re-stamp the time, so the
                // widgets hide at about t = 3.5 instead of t = 2.
                if ((DateTime.Now - BeginShowTime).TotalSeconds > 2)
                {
                    ((Text)RevenageImage).gameObject.setActiveByMove(false);
                    ((Image)KillTypeImage).gameObject.setActiveByMove(false);
                    ((Image)KillNumberImage).gameObject.setActiveByMove(false);
                    ((Image)KillTextBg).gameObject.setActiveByMove(false);
                    ((Image)KillTextImage).gameObject.setActiveByMove(false);
                    KillBoard.setActiveByMove(false);
                    // Clearing the flag ends this loop, and the next notification then starts a
                    // fresh one.
                    KillInfoStartHide = false;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Runs before a kill notification is rebuilt, so earlier fades stop partway. CleanTween
        /// also puts each image back to opaque white so the new notification is not drawn half
        /// faded.
        /// </summary>
        private void StopItween()
        {
            // The revenge text is only stopped here. Show sets its colour back to white itself
            // whenever it displays it.
            DOTween.Kill(RevenageImage);

            CleanTween(KillTypeImage);
            CleanTween(KillNumberImage);
            CleanTween(KillTextBg);
            CleanTween(KillTextImage);
            CleanTween(KillNum1);
            CleanTween(KillNum2);
        }

        /// <summary>
        /// DOTween.Kill with an object stops tweens whose target or id is that object. The fades in
        /// this class use SetId with the same image. KillText's fade uses KillNumberImage as its
        /// id, so it stops together with that image.
        /// </summary>
        private void CleanTween(Image obj)
        {
            DOTween.Kill(obj);
            obj.color = Color.white;
        }

        /// <summary>
        /// Same per-frame polling as CleanKillInfo, but with a 3 s window. When the window ends it
        /// hides MissionImage and sets the Hide trigger on the MissionSuccess animator.
        /// </summary>
        private IEnumerator HideWinInfo()
        {
            WinInfoStartHide = true;
            while (WinInfoStartHide)
            {
                // Example: a success at t = 0 followed by another at t = 2 moves the hide to about
                // t = 5, because the loop reads the field on every frame.
                if ((DateTime.Now - BeginWinImageTime).TotalSeconds > 3)
                {
                    MissionImage.gameObject.setActiveByMove(false);
                    MissionSuccess.SetTrigger("Hide");
                    WinInfoStartHide = false;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Removes the handlers registered in Awake.
        /// </summary>
        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }

        /// <summary>
        /// Kill broadcast handler. A kill counts as mine only when a local entity exists and its ID
        /// equals KillPlayerId; with no entity it is treated as someone else's.
        /// </summary>
        [GenEventable("KillPlayerInfo")]
        public void KillPlayerInfo(object args)
        {
            KillPlayerInfoData killInfo = args as KillPlayerInfoData;

            bool isMyKill = MyPlayerManager.Instance.MyEntity != null &&
                            MyPlayerManager.Instance.MyEntity.ID == killInfo.KillPlayerId;
            // In normal mode, another player's 6th straight kill is shown (Show puts it on the
            // board), but their 3rd kill is ignored. In PVE, other players' 40+ kills only add to
            // the counter. The fifth such event reaches Show, whose board reset makes the
            // following ones wait for another five.
            if (killInfo.CurKillNum >= 40 && !isMyKill && Rule.isPve(BattleGameManager.Instance.RaceType)) pveAbove40Count++;
            //显示自己的击杀情况或者+ (击杀情况是个人5连斩以上)
            if (isMyKill || (killInfo.CurKillNum >= 5 && !isMyKill && !Rule.isPve(BattleGameManager.Instance.RaceType)) ||
                (pveAbove40Count >= 5))
                Show(killInfo);

            // Statistics go out only for my own kills: one extra id in PVE, one of two ids chosen
            // by robot mode, and one id sent for every own kill.
            if (isMyKill)
            {
                if (Rule.isPve(BattleGameManager.Instance.RaceType)) 
                    AnalyzeManager.SendStatEvent(33);
                if (Rule.IsRobotMode(BattleGameManager.Instance.RaceType))
                    AnalyzeManager.SendStatEvent(31);
                else
                    AnalyzeManager.SendStatEvent(32);

                AnalyzeManager.SendStatEvent(30);
            }
        }

        /// <summary>
        /// Local kill event. It skips the ownership, board, revenge and bio-knife logic of
        /// KillPlayerInfo and Show and goes straight to ShowLocalKillPlayerInfo.
        /// </summary>
        [GenEventable("LoaclKillPlayerInfo")]
        public void LoaclKillPlayerInfo(object args)
        {
            KillPlayerInfoData killInfo = args as KillPlayerInfoData;
            ShowLocalKillPlayerInfo(killInfo);
        }
        
        [GenEventable("MissionSuccess")]
        public void OnMissionSuccess(object args)
        {
            // On success the hide timer starts in every mode, whereas OnMissionFailed starts it
            // only in bio mode.
            this.BeginWinImageTime = DateTime.Now;
            if (!WinInfoStartHide)
            {
                this.StartCoroutine(HideWinInfo());
            }

            // The sound plays before any mode check, so every mode hears it.
            SoundManager.PlaySound("success");
            // Bio mode shows a static win sprite. Other modes fire the Success animator trigger
            // and the roll through the private overload.
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                // The sprite comes from the bio bundle, and SetNativeSize sizes the image to it
                // before the image is shown.
                MissionImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "humanWin");
                MissionImage.SetNativeSize();
                MissionImage.gameObject.setActiveByMove(true);
            }
            else
            {
                OnMissionSuccess();
            }


            // Gun-king mode hides the mission image again after the branch above and raises
            // ShowMissionSuccess instead. The failure handler raises the same event name.
            if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
            {
                MissionImage.gameObject.setActiveByMove(false);
                EventManager.Instance.RaiseEvent("ShowMissionSuccess", null, null, true);
            }
        }

        [GenEventable("MissionFailed")]
        public void OnMissionFailed(object args)
        {
            // Played before the mode check, so the failure sound is heard in every mode.
            SoundManager.PlaySound("failed");
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                MissionImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "duonWin");
                MissionImage.SetNativeSize();
                MissionImage.gameObject.setActiveByMove(true);
                // In bio mode the stamp is taken and the hide loop started only after the sprite
                // is set.
                this.BeginWinImageTime = DateTime.Now;
                if (!WinInfoStartHide)
                {
                    this.StartCoroutine(HideWinInfo());
                }
            }
            else
            {
                // Outside bio mode only the Fail trigger is set, and this handler starts no hide
                // timer for it.
                OnMissionFail();
            }

            if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
            {
                MissionImage.gameObject.setActiveByMove(false);
                EventManager.Instance.RaiseEvent("ShowMissionSuccess", null, null, true);
            }
        }

        /// <summary>
        /// 助攻者数量更新的事件处理
        /// </summary>
        /// <param name="args"></param>
        [GenEventable("OnPacket_AssistsNum")]
        public void OnPacket_AssistsNum(object args)
        {
            // The payload is ignored; each assist-count update shows the assist banner once.
            ShowHelpKill();
        }

        [GenEventable("headShotAddGold")]
        public void headShotAddGold(object args)
        {
            // Spawns data.Num gold pops 0.1 s apart and keeps lastAddGold set until the last one,
            // so kill sounds in that window are quiet. Example: Num = 3 queues pops at 0.1, 0.2
            // and 0.3 s and clears the flag at 0.3 s.
            CrystalDropData data = args as CrystalDropData;
            lastAddGold = true;
            Loom.QueueOnMainThread(() =>
            {
                lastAddGold = false;
            }, data.Num * 0.1f);

            // The loop starts at 1, so even the first pop waits 0.1 s. i is read only when each
            // action is queued, not inside the lambda, so every pop gets its own delay.
            for (int i = 1; i <= data.Num; i++)
            {
                Loom.QueueOnMainThread(() =>
                {
                    SoundManager.BGAudio.PlayOneShot(SoundManager.GetNormalSound("obtaingold"));
                    // Each pop instantiates its own copy of the prefab. The visible part is child
                    // 0, which is moved and faded. Its parent root is destroyed when the fade
                    // completes, so copies do not pile up.
                    GameObject diamond = GameObject.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset", "HeadShotAddGold")) as GameObject;
                    diamond = diamond.transform.GetChild(0).gameObject;
                    // The integer Random.Range excludes its upper bound, so x falls in -20..19 and
                    // y in 35..44, scattering the pops around a point 40 units up.
                    diamond.transform.localPosition = new Vector3(UnityEngine.Random.Range(-20, 20), 40 + UnityEngine.Random.Range(-5, 5), 0);
                    // Rises 100 units from its start over 0.5 s with an OutCubic ease, after a 0.1
                    // s delay that matches the delay given to Fade.
                    diamond.transform.DOLocalMoveY(100f, 0.5f).SetRelative(true).SetEase(Ease.OutCubic).SetDelay(0.1f);
                    diamond.Fade(0, 1, 0.5f, 0.1f, () =>
                    {
                        GameObject.Destroy(diamond.transform.parent.gameObject);
                    });

                }, i * 0.1f);
            }
        }

        //威震擂台 杀死机器人
        [GenEventable("KillMech")]
        public void KillMech(object args)
        {
            // Skipped while a streak text is showing (isSpecialKill), so the mech banner never
            // replaces it. Otherwise it shows a styled text on KillTextBg and the mech sprite on
            // KillTypeImage, both fading over 0.5 s after 1.5 s.
            if (!isSpecialKill)
            {
                ((Image)KillTextBg).gameObject.setActiveByMove(true);
                // The added text is faded with KillTextBg as its tween id, so StopItween can
                // cancel it when the next kill arrives.
                KillTextBg.gameObject.AddText(new TextAttribute(42, 2729, FontStyle.BoldAndItalic, new BaseAttribute[]
                {
                    new GradientAttr(new Color().ConvetFromHtml("#faf7db"), new Color().ConvetFromHtml("#cc5b36")),
                    new OutLineAttr(Color.black)
                })).DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextBg);
                ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                // The colour is reset so a sprite left transparent by an earlier fade shows opaque
                // again.
                KillTypeImage.color = Color.white;
                KillTypeImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_mechwarriors", "KillMech");
                KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
            }
        }

        /// <summary>
        /// Assist banner. It restarts the 2 s hide window and shows the assist sprite on
        /// KillTypeImage. Outside Vietnamese it also adds a styled text on KillTextBg. It neither
        /// changes isSpecialKill nor touches the streak number.
        /// </summary>
        public void ShowHelpKill()
        {

            this.BeginShowTime = DateTime.Now;
            if (!KillInfoStartHide)
            {
                // A loop is started only when none is running; otherwise the new BeginShowTime
                // already extends the running loop.
                this.StopCoroutine(CleanKillInfo());
                this.StartCoroutine(CleanKillInfo());
            }

            ((Image)KillTypeImage).gameObject.setActiveByMove(true);
            KillTypeImage.color = new Color(255, 255, 255, 255);

            if (isVnm())
            {
                // Vietnamese uses a single sprite and adds no text on KillTextBg.
                KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "helpkill_vnm");
            }
            else
            {
                ((Image)KillTextBg).gameObject.setActiveByMove(true);
                KillTextBg.gameObject.AddText(new TextAttribute(40, 210, FontStyle.Bold, new BaseAttribute[]
                {
                    new GradientAttr(new Color().ConvetFromHtml("#60A6A6FF"), new Color().ConvetFromHtml("#EAEAE8FF")),
                    new ShadowAttr(Color.black)
                })).DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextBg);
                KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "helpkill");
            }
            // Both fades use their image as the tween id, matching the ids StopItween kills.
            KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
            SoundManager.PlaySound("helpkill");
        }

        /// <summary>
        /// Shows a kill with the normal-mode streak tiers and sounds even in PVE. It has no board,
        /// revenge text or bio-knife branch. The count step runs before ShowKillType because
        /// ShowKillType reads the isSpecialKill value that the count step sets.
        /// </summary>
        public void ShowLocalKillPlayerInfo(KillPlayerInfoData data)
        {
            this.BeginShowTime = DateTime.Now;
            if (!KillInfoStartHide)
            {
                this.StopCoroutine(CleanKillInfo());
                this.StartCoroutine(CleanKillInfo());
            }

            // Tweens are stopped after the timer restarts but before any widget is rebuilt.
            StopItween();

            ContinueKillCountNormal(data);

            ShowKillType(data);

            // Passing false means no board ever silences these sounds.
            PlaySelfKillSoundNormal(false, data);
        }

        /// <summary>
        /// Main kill display. After restarting the timer and stopping tweens it shows the revenge
        /// text for my revenge kills. Then it takes exactly one path: the kill board, a bio knife
        /// kill, or the full streak count, sound and kill type.
        /// </summary>
        public void Show(KillPlayerInfoData data)
        {
            this.BeginShowTime = DateTime.Now;
            if (!KillInfoStartHide)
            {
                this.StopCoroutine(CleanKillInfo());
                this.StartCoroutine(CleanKillInfo());
            }

            StopItween();
            // Revenge text appears only for my own kills; the null check covers the case with no
            // local entity.
            if (data.Revenge && MyPlayerManager.Instance.MyEntity != null &&
                MyPlayerManager.Instance.MyEntity.ID == data.KillPlayerId)
            {
                RevenageImage.color = Color.white;
                RevenageImage.gameObject.setActiveByMove(true);
                RevenageImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(RevenageImage);
            }
            bool showKillBoard = false;
            // PVE and normal modes use different board thresholds (40 and 5). Only the PVE path
            // zeroes pveAbove40Count, and only when its board was actually shown.
            if (Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                showKillBoard = ShowKillBoardPve(data);
                if (showKillBoard) pveAbove40Count = 0;
            }
            else
            {
                showKillBoard = ShowKillBoardNormal(data);
            }
            // When the board is shown nothing else is drawn, so another player's streak never
            // shows the personal number, streak text, kill type or sounds.
            if (showKillBoard)
            {
            }
            else if (isBioKnifeKill(data.WeaponType))
            {
                ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                // Bio knife kills show only the knife sprite. No streak count, sound or kill-type
                // step runs for them.
                if (isVnm())
                {
                    KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "knifekill_vnm");
                }
                else
                {
                    KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "knifekill");
                }
                KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
            }
            else
            {
                // The count step comes before the sound and type steps. It sets isSpecialKill,
                // which ShowKillType_NormalWeapon reads to decide whether to draw the kill-type
                // sprite.
                if (Rule.isPve(BattleGameManager.Instance.RaceType))
                {

                    ContinueKillCountPve(data);
                    // showKillBoard is always false on this path, so the sounds play whenever
                    // Audio exists.
                    PlaySelfKillSoundPve(showKillBoard, data);
                }
                else
                {
                    ContinueKillCountNormal(data);
                    PlaySelfKillSoundNormal(showKillBoard, data);
                }

                // Runs after the count step, so it sees this kill's isSpecialKill value.
                ShowKillType(data);
            }
        }

        /// <summary>
        /// PVE 枪王 连杀播报
        /// </summary>
        /// <param name="showKillBoard"></param>
        /// <param name="data"></param>
        private void PlaySelfKillSoundPve(bool showKillBoard, KillPlayerInfoData data)
        {
            #region 击杀音效播放
            // Audio is only a null guard; every sound goes through SoundManager. First blood plays
            // in addition to the streak sound.
            if (Audio != null && !showKillBoard)
            {
                if (data.FirstBlood)
                {
                    //第一滴血
                    SoundManager.PlaySound("first_blood");
                }
                // PVE buckets widen as the streak grows. Examples: 4 or 5 play kill_4, 12 plays
                // kill_5, 38 plays kill_10 and 41 plays kill_11. A streak of 1 or less plays
                // head_shot only on a headshot.
                if (data.CurKillNum <= 1)
                {
                    if (data.Headshot)
                        SoundManager.PlaySound("head_shot");
                }
                else if (data.CurKillNum <= 2)
                    SoundManager.PlaySound("kill_2");
                else if (data.CurKillNum <= 3)
                    SoundManager.PlaySound("kill_3");
                else if (data.CurKillNum <= 5)
                    SoundManager.PlaySound("kill_4");
                else if (data.CurKillNum <= 15)
                    SoundManager.PlaySound("kill_5");
                else if (data.CurKillNum <= 20)
                    SoundManager.PlaySound("kill_6");
                else if (data.CurKillNum <= 25)
                    SoundManager.PlaySound("kill_7");
                else if (data.CurKillNum <= 30)
                    SoundManager.PlaySound("kill_8");
                else if (data.CurKillNum <= 35)
                    SoundManager.PlaySound("kill_9");
                else if (data.CurKillNum <= 40)
                    SoundManager.PlaySound("kill_10");
                else
                    SoundManager.PlaySound("kill_11");

                // The generic kill sound follows every other sound in this block.
                SoundManager.PlaySound("kill");
            }
            #endregion
        }

        /// <summary>
        /// Both steps run for every kill. The hero step acts only on five exact hero weapon names,
        /// and the normal step skips names ending in hero, so at most one of them draws for any
        /// name.
        /// </summary>
        private void ShowKillType(KillPlayerInfoData data)
        {
            ShowKillType_HeroWeapon(data);
            ShowKillType_NormalWeapon(data);
        }

        /// <summary>
        /// The name check lets through names not ending in hero, plus the bare name hero. For
        /// example, ak47 passes and ak47_hero does not. The chosen KillTypeImage sprite fades over
        /// 0.5 s after 1.5 s.
        /// </summary>
        private void ShowKillType_NormalWeapon(KillPlayerInfoData data)
        {
            //英雄武器不走显示击杀类型的逻辑
            if (!data.WeaponName.EndsWith("hero") || data.WeaponName.Equals("hero"))
            {
                // During a streak, Vietnamese hides the kill type and stops. Otherwise the kill
                // type is kept only for gold weapons, or for permanent weapons that isNotGpWeapon
                // accepts, and the streak text image is hidden instead.
                if (isSpecialKill)
                {
                    if (isVnm())
                    {
                        ((Image)KillTypeImage).gameObject.setActiveByMove(false);
                        return;
                    }
                    // && binds tighter than ||, so this reads: gold, OR (permanent AND
                    // isNotGpWeapon).
                    if (WeaponConstant.isGoldWeapon(data.WeaponName) || data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        ((Image)KillTextImage).gameObject.setActiveByMove(false);
                    else
                    {
                        ((Image)KillTypeImage).gameObject.setActiveByMove(false);
                        return;
                    }
                }
                ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                // Headshots split into wall, knife (WeaponType 2) and plain; other kills into bomb
                // (WeaponType 3), wall and plain. Within each family, Vietnamese comes first, then
                // permanent gold (_g_p), permanent isNotGpWeapon (_p), gold (_g), then the bare
                // name.
                if (data.Headshot)
                {
                    if (data.Wallshot)
                    {
                        if (isVnm())
                        {
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_vnm");
                        }
                        else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_g_p");
                        else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_p");
                        else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_g");
                        else
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead");
                    }
                    else if (data.WeaponType == 2)
                    {
                        // WeaponType 2 headshots use the knife-head sprite family.
                        if (isVnm())
                        {
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_knifehead_vnm");
                        }
                        else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_knifehead_g_p");
                        else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_knifehead_p");
                        else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_knifehead_g");
                        else
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_knifehead");
                    }
                    else
                    {
                        if (isVnm())
                        {
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_vnm");
                        }
                        else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_g_p");
                        else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_p");
                        else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_g");
                        else
                            KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head");
                    }
                }
                else if (data.WeaponType == 3)
                {
                    // Bomb kills split only on language.
                    if (isVnm())
                    {
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "bombkill_vnm");
                    }
                    else
                    {
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "bombkill");
                    }
                }
                else if (data.Wallshot)
                {
                    // Wall kills have no Vietnamese variant, so Vietnamese players get the same
                    // wall sprites as everyone else.
                    if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_g");
                    else
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall");
                }
                else
                {
                    // The back-stab sprite needs a special attack with WeaponType 2 on a gold
                    // weapon. It is tested before the permanent variants, so it takes precedence
                    // over them.
                    if (isVnm())
                    {
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_vnm");
                    }
                    else if (data.SpecialAttack && data.WeaponType == 2 && WeaponConstant.isGoldWeapon(data.WeaponName))
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "backkill");
                    else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_g");
                    else
                    {
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill");
                    }
                }
                // Reached by every path that did not return above, the bomb branch included.
                KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
            }
        }

        /// <summary>
        /// 英雄武器单击杀播报，连杀类型不会出现
        /// </summary>
        /// <param name="data"></param>
        private void ShowKillType_HeroWeapon(KillPlayerInfoData data)
        {
            #region ===================================================================== REPK =====================================================================
            // Each hero weapon and kill kind has its own prefab. It is instantiated once from the
            // weapon's bundle on first use and cached in its field. Its canvas is bound to the
            // camera of the UICamera object with sorting order 1.
            if (data.WeaponName == "rpk_hero")
            {
                if (data.Headshot)
                {
                    if (RpkHeadShotAnim == null)
                    {
                        RpkHeadShotAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_rpk_hero", "ShotHead")) as GameObject;
                        RpkHeadShotAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                        RpkHeadShotAnim.GetComponent<Canvas>().sortingOrder = 1;
                    }
                    if (RpkHeadShotAnim != null)
                    {
                        // The coroutine is started by name so it can be stopped by name. Stopping
                        // it cancels the previous 2 s timer, Rest hides every hero animation, and
                        // only the chosen one is reactivated, so only one hero animation is
                        // visible at a time.
                        StopCoroutine("KillAnimCtrl");
                        Rest();
                        RpkHeadShotAnim.SetActive(true);
                        StartCoroutine("KillAnimCtrl");
                    }
                }
                else
                {
                    if (RpkDefaultKillAnim == null)
                    {
                        RpkDefaultKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_rpk_hero", "DefaultKill")) as GameObject;
                        RpkDefaultKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                        RpkDefaultKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                    }
                    if (RpkDefaultKillAnim != null)
                    {
                        StopCoroutine("KillAnimCtrl");
                        Rest();
                        RpkDefaultKillAnim.SetActive(true);
                        StartCoroutine("KillAnimCtrl");
                    }
                }

            }
            #endregion
            #region ===================================================================== AWM =====================================================================
            else if (data.WeaponName == "awm_hero")
            {
                // A headshot takes priority over the special-attack and plain AWM kinds.
                if (data.Headshot)
                {
                    if (AwmHeadShotAnim == null)
                    {
                        AwmHeadShotAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_awm_hero", "awmHeroShotHead")) as GameObject;
                        AwmHeadShotAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                        AwmHeadShotAnim.GetComponent<Canvas>().sortingOrder = 1;
                    }
                    if (AwmHeadShotAnim != null)
                    {
                        StopCoroutine("KillAnimCtrl");
                        Rest();
                        AwmHeadShotAnim.SetActive(true);
                        StartCoroutine("KillAnimCtrl");
                    }
                }
                else 
                {
                    // Non-headshot AWM kills split on SpecialAttack into the special and default
                    // animations.
                    if (data.SpecialAttack)
                    {
                        if (AwmSpecialKillAnim == null)
                        {
                            AwmSpecialKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_awm_hero", "awmHearSpecialKill")) as GameObject;
                            AwmSpecialKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                            AwmSpecialKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                        }
                        if (AwmSpecialKillAnim != null)
                        {
                            StopCoroutine("KillAnimCtrl");
                            Rest();
                            AwmSpecialKillAnim.SetActive(true);
                            StartCoroutine("KillAnimCtrl");
                        }
                    }
                    else 
                    {
                        if (AwmDefaultKillAnim == null)
                        {
                            AwmDefaultKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_awm_hero", "awmHeroDefaultKill")) as GameObject;
                            AwmDefaultKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                            AwmDefaultKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                        }
                        if (AwmDefaultKillAnim != null)
                        {
                            StopCoroutine("KillAnimCtrl");
                            Rest();
                            AwmDefaultKillAnim.SetActive(true);
                            StartCoroutine("KillAnimCtrl");
                        }
                    }
                }
                
            }
            #endregion
            #region ===================================================================== SANDAN =====================================================================
            else if (data.WeaponName == "sandan_hero")
            {
                if (data.Headshot)
                {
                    if (SandanHeadShotAnim == null)
                    {
                        SandanHeadShotAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_sandan_hero", "SandanHeroShotHead")) as GameObject;
                        SandanHeadShotAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                        SandanHeadShotAnim.GetComponent<Canvas>().sortingOrder = 1;
                    }
                    if (SandanHeadShotAnim != null)
                    {
                        StopCoroutine("KillAnimCtrl");
                        Rest();
                        SandanHeadShotAnim.SetActive(true);
                        StartCoroutine("KillAnimCtrl");
                    }
                }
                else
                {
                    // Awakened Sandan kills get their own animation; a headshot still takes
                    // priority over it.
                    if (data.IsAwakenKill)
                    {
                        if (SandanAwakeKillAnim == null)
                        {
                            SandanAwakeKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_sandan_hero", "SandanHeroAwakeEffect")) as GameObject;
                            SandanAwakeKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                            SandanAwakeKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                        }
                        if (SandanAwakeKillAnim != null)
                        {
                            StopCoroutine("KillAnimCtrl");
                            Rest();
                            SandanAwakeKillAnim.SetActive(true);
                            StartCoroutine("KillAnimCtrl");
                        }
                    }
                    else
                    {
                        if (SandanDefaultKillAnim == null)
                        {
                            SandanDefaultKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_sandan_hero", "sandanHeroDefaultKill")) as GameObject;
                            SandanDefaultKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                            SandanDefaultKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                        }
                        if (SandanDefaultKillAnim != null)
                        {
                            StopCoroutine("KillAnimCtrl");
                            Rest();
                            SandanDefaultKillAnim.SetActive(true);
                            StartCoroutine("KillAnimCtrl");
                        }
                    }
                }
            }
            #endregion
            #region ===================================================================== AK =====================================================================
            else if (data.WeaponName == "ak47_hero")
            {
                if (data.Headshot)
                {
                    if (AkHeadShotAnim == null)
                    {
                        AkHeadShotAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_ak47_hero", "akHeroShotHead")) as GameObject;
                        AkHeadShotAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                        AkHeadShotAnim.GetComponent<Canvas>().sortingOrder = 1;
                    }
                    if (AkHeadShotAnim != null)
                    {
                        StopCoroutine("KillAnimCtrl");
                        Rest();
                        AkHeadShotAnim.SetActive(true);
                        StartCoroutine("KillAnimCtrl");
                    }
                }
                else
                {
                    // IsSecondary selects the knife-kill animation for the AK hero weapon; the
                    // M4A1 branch below does the same.
                    if (data.IsSecondary)
                    {
                        if (AkKnifeKillAnim == null)
                        {
                            AkKnifeKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_ak47_hero", "akHeroKnifeKill")) as GameObject;
                            AkKnifeKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                            AkKnifeKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                        }
                        if (AkKnifeKillAnim != null)
                        {
                            StopCoroutine("KillAnimCtrl");
                            Rest();
                            AkKnifeKillAnim.SetActive(true);
                            StartCoroutine("KillAnimCtrl");
                        }
                    }
                    else
                    {
                        if (AkDefaultKillAnim == null)
                        {
                            AkDefaultKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_ak47_hero", "akHeroDefaultKill")) as GameObject;
                            AkDefaultKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                            AkDefaultKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                        }
                        if (AkDefaultKillAnim != null)
                        {
                            StopCoroutine("KillAnimCtrl");
                            Rest();
                            AkDefaultKillAnim.SetActive(true);
                            StartCoroutine("KillAnimCtrl");
                        }
                    }
                }
            }
            #endregion
            #region ===================================================================== M4A1 =====================================================================
            else if (data.WeaponName == "m4a1_hero")
            {
                if (data.Headshot)
                {
                    if (M4a1HeadShotAnim == null)
                    {
                        M4a1HeadShotAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_m4a1_hero", "m4HeroShotHead")) as GameObject;
                        M4a1HeadShotAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                        M4a1HeadShotAnim.GetComponent<Canvas>().sortingOrder = 1;
                    }
                    if (M4a1HeadShotAnim != null)
                    {
                        StopCoroutine("KillAnimCtrl");
                        Rest();
                        M4a1HeadShotAnim.SetActive(true);
                        StartCoroutine("KillAnimCtrl");
                    }
                }
                else
                {
                    if (data.IsSecondary)
                    {
                        if (M4a1KnifeKillAnim == null)
                        {
                            M4a1KnifeKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_m4a1_hero", "m4HeroKnifeKill")) as GameObject;
                            M4a1KnifeKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                            M4a1KnifeKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                        }
                        if (M4a1KnifeKillAnim != null)
                        {
                            StopCoroutine("KillAnimCtrl");
                            Rest();
                            M4a1KnifeKillAnim.SetActive(true);
                            StartCoroutine("KillAnimCtrl");
                        }
                    }
                    else
                    {
                        if (M4a1DefaultKillAnim == null)
                        {
                            M4a1DefaultKillAnim = GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_m4a1_hero", "m4HeroDefaultKill")) as GameObject;
                            M4a1DefaultKillAnim.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                            M4a1DefaultKillAnim.GetComponent<Canvas>().sortingOrder = 1;
                        }
                        if (M4a1DefaultKillAnim != null)
                        {
                            StopCoroutine("KillAnimCtrl");
                            Rest();
                            M4a1DefaultKillAnim.SetActive(true);
                            StartCoroutine("KillAnimCtrl");
                        }
                    }
                }
            }
            #endregion
        }

            /// <summary>
            /// Deactivates every cached hero animation. Fields still null were never instantiated
            /// and are skipped.
            /// </summary>
            private void Rest()
            {
                if (RpkDefaultKillAnim != null) RpkDefaultKillAnim.SetActive(false);
                if (RpkHeadShotAnim != null) RpkHeadShotAnim.SetActive(false);
                if (SandanDefaultKillAnim != null) SandanDefaultKillAnim.SetActive(false);
                if (SandanAwakeKillAnim != null) SandanAwakeKillAnim.SetActive(false);
                if (SandanHeadShotAnim != null) SandanHeadShotAnim.SetActive(false);
                if (AwmDefaultKillAnim != null) AwmDefaultKillAnim.SetActive(false);
                if (AwmSpecialKillAnim != null) AwmSpecialKillAnim.SetActive(false);
                if (AwmHeadShotAnim != null) AwmHeadShotAnim.SetActive(false);
                if (AkDefaultKillAnim != null) AkDefaultKillAnim.SetActive(false);
                if (AkHeadShotAnim != null) AkHeadShotAnim.SetActive(false);
                if (AkKnifeKillAnim != null) AkKnifeKillAnim.SetActive(false);
                if (M4a1DefaultKillAnim != null) M4a1DefaultKillAnim.SetActive(false);
                if (M4a1HeadShotAnim != null) M4a1HeadShotAnim.SetActive(false);
                if (M4a1KnifeKillAnim != null) M4a1KnifeKillAnim.SetActive(false);

            }
            /// <summary>
            /// After 2 s it hides the same set as Rest. ShowKillType_HeroWeapon stops and restarts
            /// it on each hero kill, so the latest animation always gets its full 2 s.
            /// </summary>
            private IEnumerator KillAnimCtrl()
            {
                yield return new WaitForSeconds(2);
            if (RpkDefaultKillAnim != null)
                RpkDefaultKillAnim.SetActive(false);
            if (RpkHeadShotAnim != null)
                RpkHeadShotAnim.SetActive(false);
            if (SandanDefaultKillAnim != null)
                SandanDefaultKillAnim.SetActive(false);
            if (SandanAwakeKillAnim != null)
                SandanAwakeKillAnim.SetActive(false);
            if (SandanHeadShotAnim != null)
                SandanHeadShotAnim.SetActive(false);
            if (AwmDefaultKillAnim != null)
                AwmDefaultKillAnim.SetActive(false);
            if (AwmSpecialKillAnim != null)
                AwmSpecialKillAnim.SetActive(false);
            if (AwmHeadShotAnim != null)
                AwmHeadShotAnim.SetActive(false);
            if (AkDefaultKillAnim != null)
                AkDefaultKillAnim.SetActive(false);
            if (AkHeadShotAnim != null)
                AkHeadShotAnim.SetActive(false);
            if (AkKnifeKillAnim != null)
                AkKnifeKillAnim.SetActive(false);
            if (M4a1DefaultKillAnim != null)
                M4a1DefaultKillAnim.SetActive(false);
            if (M4a1HeadShotAnim != null)
                M4a1HeadShotAnim.SetActive(false);
            if (M4a1KnifeKillAnim != null)
                M4a1KnifeKillAnim.SetActive(false);
             }

        /// <summary>
        /// volumn defaults to 1 and is forced to 0.1 while gold pops are still queued. First blood,
        /// the streak sound and the generic kill sound all use that same volume.
        /// </summary>
        private void PlaySelfKillSoundNormal(bool showKillBoard, KillPlayerInfoData data, float volumn = 1)
        {
            if (lastAddGold)
            {
                volumn = 0.1f;
            }
            #region 击杀音效播放
            if (Audio != null && !showKillBoard)
            {
                if (data.FirstBlood)
                {
                    //第一滴血
                    SoundManager.PlaySound("first_blood", volumn);
                }
                // The sound name is built from the streak for 2 to 10; for example, 7 plays
                // kill_7. A streak of 11 or more plays kill_11, and 1 or less plays head_shot only
                // on a headshot.
                if (data.CurKillNum <= 1)
                {
                    if (data.Headshot)
                        SoundManager.PlaySound("head_shot", volumn);
                }
                else if (data.CurKillNum <= 10)
                    SoundManager.PlaySound("kill_" + data.CurKillNum, volumn);
                else
                    SoundManager.PlaySound("kill_11", volumn);

                SoundManager.PlaySound("kill", volumn);
            }
            #endregion
        }

        /// <summary>
        /// PVE board for another player at 40 or more kills. Ownership is decided by comparing
        /// names, not IDs. Returns whether the board was shown, and Show then skips everything
        /// else.
        /// </summary>
        private bool ShowKillBoardPve(KillPlayerInfoData data)
        {
            //PVE击杀40杀以上就显示多击杀信息板
            bool showKillBoard = data.CurKillNum >= 40 && !data.KillPlayerName.Equals(MyPlayerManager.Instance.MyEntity.PlayerName);
            // The name is set straight from KillPlayerName, without the bracket parsing the normal
            // board does.
            if (showKillBoard)
            {
                KillBoard.setActiveByMove(true);
                BoardKillName.text = data.KillPlayerName;
            }
            if (showKillBoard)
            {
                // With the board gated at 40, this range admits only exactly 40: next = 4 and cur
                // = 0, so killicon_4 and killicon_0 are drawn. Above 40 the capped 10 icon, or the
                // Vietnamese 10kill background, is used instead.
                if (data.CurKillNum >= 5
                    && data.CurKillNum <= 40)
                {
                    //个位数
                    int cur = data.CurKillNum % 10;
                    //十位数
                    int next = data.CurKillNum / 10;
                    if (next > 0)
                    {
                        BoardKillNumImage1.sprite = AssetManager.GetSprite(AssetPath, "killicon_" + next, "killicon");
                        BoardKillNumImage1.setActive(true);
                    }
                    else
                    {
                        BoardKillNumImage1.setActive(false);
                    }
                    BoardKillNumImage2.sprite = AssetManager.GetSprite(AssetPath, "killicon_" + cur, "killicon");
                    BoardKillNumImage2.setActive(true);
                }
                else if (data.CurKillNum > 40)
                {
                    if (isVnm())
                    {
                        BoardKilNumImageBg.sprite = AssetManager.GetSprite(AssetPath, "10kill");
                        ((Image)KillNumberImage).SetNativeSize();
                        BoardKilNumImageBg.setActive(true);
                        BoardKillNumImage1.setActive(false);
                        BoardKillNumImage2.setActive(false);
                    }
                    else
                    {
                        BoardKillNumImage1.sprite = AssetManager.GetSprite(AssetPath, "killicon_10", "killicon");
                        ((Image)KillNumberImage).SetNativeSize();
                        BoardKillNumImage1.setActive(true);
                        BoardKillNumImage2.setActive(false);
                    }
                }
                // The type order differs from ShowKillType_NormalWeapon: wall headshots first,
                // then bombs, then plain headshots. There is no knife-headshot case, so a knife
                // headshot draws the plain head sprite.
                if (data.Headshot && data.Wallshot)
                {
                    if (isVnm())
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_vnm");
                    }
                    else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_g");
                    else
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead");
                }
                else if (data.WeaponType == 3)
                {
                    if (isVnm())
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "bombkill_vnm");
                    }
                    else
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "bombkill");
                    }
                }
                else if (data.Headshot)
                {
                    if (isVnm())
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_vnm");
                    }
                    else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_g");
                    else
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head");
                }
                else if (data.Wallshot)
                {
                    // Wall kills without a headshot have no Vietnamese variant here either.
                    if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_g");
                    else
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall");
                }
                else
                {
                    if (isVnm())
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_vnm");
                    }
                    else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_g");
                    else
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill");
                    }
                }
            }
            return showKillBoard;
        }

        /// <summary>
        /// The normal-mode kill board appears for another player's streak of 5 or more. Counts 5–10
        /// are drawn as digits, and counts above 10 are drawn as a capped icon. A null MyEntity
        /// counts as another player.
        /// </summary>
        private bool ShowKillBoardNormal(KillPlayerInfoData data)
        {
            //个人击杀5杀以上就显示多击杀信息板
            bool showKillBoard = data.CurKillNum >= 5 && (MyPlayerManager.Instance.MyEntity == null || !data.KillPlayerName.Equals(MyPlayerManager.Instance.MyEntity.PlayerName));
            if (showKillBoard)
            {
                // A name such as [XX]Abc splits on both brackets into "", "XX" and "Abc". The
                // middle part selects the country icon and the last part is shown as the name. A
                // name without brackets, or with an empty tag like []Abc, falls back to the full
                // name and hides the icon.
                var splitRes = data.KillPlayerName.Split('[',']');
                if (splitRes.Length > 2 && splitRes[1].Length > 0)
                {
                    ScountryIcon.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "countryIcon_"+splitRes[1]);
                    ScountryIcon.gameObject.SetActive(true);
                    BoardKillName.text = splitRes[2];
                }
                else
                {
                    BoardKillName.text = data.KillPlayerName;
                    ScountryIcon.gameObject.SetActive(false);
                }
                // The board is activated only after its name and icon are filled.
                KillBoard.setActiveByMove(true);
            }
            if (showKillBoard)
            {
                // Digits for 5 to 10. For example, 7 gives next = 0, so the tens image is hidden
                // and the units image shows killicon_7. 10 gives killicon_1 and killicon_0. Above
                // 10 the capped icon is used.
                if (data.CurKillNum >= 5
                    && data.CurKillNum <= 10)
                {
                    //个位数
                    int cur = data.CurKillNum % 10;
                    //十位数
                    int next = data.CurKillNum / 10;
                    if (next > 0)
                    {
                        BoardKillNumImage1.sprite = AssetManager.GetSprite(AssetPath, "killicon_" + next, "killicon");
                        BoardKillNumImage1.setActive(true);
                    }
                    else
                    {
                        BoardKillNumImage1.setActive(false);
                    }
                    BoardKillNumImage2.sprite = AssetManager.GetSprite(AssetPath, "killicon_" + cur, "killicon");
                    BoardKillNumImage2.setActive(true);
                }
                else if (data.CurKillNum > 10)
                {
                    if (isVnm())
                    {
                        BoardKilNumImageBg.sprite = AssetManager.GetSprite(AssetPath, "10kill");
                        ((Image)KillNumberImage).SetNativeSize();
                        BoardKilNumImageBg.setActive(true);
                        BoardKillNumImage1.setActive(false);
                        BoardKillNumImage2.setActive(false);
                    }
                    else
                    {
                        BoardKillNumImage1.sprite = AssetManager.GetSprite(AssetPath, "killicon_10", "killicon");
                        ((Image)KillNumberImage).SetNativeSize();
                        BoardKillNumImage1.setActive(true);
                        BoardKillNumImage2.setActive(false);
                    }
                }
                // Same type order as the PVE board: wall headshot, bomb, headshot, wall, then
                // plain.
                if (data.Headshot && data.Wallshot)
                {
                    if (isVnm())
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_vnm");
                    }
                    else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead_g");
                    else
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wallhead");
                }
                else if (data.WeaponType == 3)
                {
                    if (isVnm())
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "bombkill_vnm");
                    }
                    else
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "bombkill");
                    }
                }
                else if (data.Headshot)
                {
                    if (isVnm())
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_vnm");
                    }
                    else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head_g");
                    else
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_head");
                }
                else if (data.Wallshot)
                {
                    if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall_g");
                    else
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_wall");
                }
                else
                {
                    if (isVnm())
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_vnm");
                    }
                    else if (data.Permanent && WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_g_p");
                    else if (data.Permanent && WeaponConstant.isNotGpWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_p");
                    else if (WeaponConstant.isGoldWeapon(data.WeaponName))
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill_g");
                    else
                    {
                        BoardKillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_kill");
                    }
                }
            }
            return showKillBoard;
        }

        /// <summary>
        /// 累计杀敌/连杀 处理(PVE)
        /// </summary>
        private void ContinueKillCountPve(KillPlayerInfoData data)
        {
            // Number first, then streak text; the text step is the one that sets isSpecialKill.
            ContinueKillCountPve_KillNumImage(data);
            ContinueKillCountPve_KillTextImage(data);
        }

        /// <summary>
        /// 累计杀敌/连杀 处理(PVE)
        /// </summary>
        private void ContinueKillCountPve_KillNumImage(KillPlayerInfoData data)
        {

            ((Text)KillText).color = Color.white;

            // Streaks of 0 or 1 hide the number. 2 to 40 are drawn as two digits: 23 gives
            // killicon_2 and killicon_3, while 7 hides the tens image. Above 40 a capped 10 icon
            // on the kills background (or the Vietnamese 10kill sprite) is shown.
            if (data.CurKillNum <= 1)
            {
                // stopItweenImage also deactivates both digit images.
                stopItweenImage(KillNum1);
                stopItweenImage(KillNum2);
                ((Image)KillNumberImage).color = Color.white;
                ((Image)KillNumberImage).gameObject.setActiveByMove(false);
            }
            else if (data.CurKillNum <= 40)
            {
                //个位数
                int cur = data.CurKillNum % 10;
                //十位数
                int next = data.CurKillNum / 10;
                if (next > 0)
                {
                    KillNum1.sprite = AssetManager.GetSprite(AssetPath, "killicon_" + next, "killicon");
                    KillNum1.setActive(true);
                    KillNum1.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNum1);
                }
                else
                {
                    // Single-digit streaks hide the tens image.
                    stopItweenImage(KillNum1);
                }
                KillNum2.sprite = AssetManager.GetSprite(AssetPath, "killicon_" + cur, "killicon");
                ((Image)KillNumberImage).gameObject.setActiveByMove(true);
                KillNum2.setActive(true);
                KillNum2.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNum2);

                KillNumberImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
                // KillText uses KillNumberImage as its tween id, so killing that id in StopItween
                // also stops the text fade.
                KillText.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
            }
            else
            {
                stopItweenImage(KillNum2);
                if (isVnm())
                {
                    KillNumberImage.sprite = AssetManager.GetSprite(AssetPath, "10kill");
                    ((Image)KillNumberImage).SetNativeSize();
                    ((Image)KillNumberImage).gameObject.setActiveByMove(true);

                    KillNumberImage.setActive(true);
                    KillNum1.setActive(false);
                    KillNum2.setActive(false);

                    KillNumberImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
                }
                else
                {
                    #region killMe

                    stopItweenImage(KillNum2);
                    ((Image)KillNumberImage).gameObject.setActiveByMove(true);
                    // The kills background is set with SetNativeSize, and the capped 10 icon goes
                    // in the tens slot; the units slot was stopped and hidden above.
                    KillNumberImage.sprite = AssetManager.GetSprite(AssetPath, "kills");
                    KillNum1.sprite = AssetManager.GetSprite(AssetPath, "killicon_10", "killicon");
                    ((Image)KillNumberImage).SetNativeSize();
                    
                    KillNum1.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNum1);

                    KillNumberImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
                    KillText.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
                    #endregion
                }
            }
        }

        private void ContinueKillCountPve_KillTextImage(KillPlayerInfoData data)
        {
            // PVE streak-text tiers: 5 to 20 use text1, 21 to 35 text2, and 36 or more text3.
            // Vietnamese shows the tier sprite on KillTypeImage. Otherwise a styled text goes on
            // KillTextBg, plus the tier sprite on KillTextImage for non-hero weapons.
            if (data.CurKillNum >= 5)
            {
                if (data.CurKillNum <= 20)
                {
                    isSpecialKill = true;
                    if (isVnm())
                    {
                        ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                        KillTypeImage.color = new Color(255, 255, 255, 255);
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text1_vnm");
                        KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
                    }
                    else
                    {
                        ((Image)KillTextBg).gameObject.setActiveByMove(true);
                        KillTextBg.gameObject.AddText(new TextAttribute(40, 212, FontStyle.BoldAndItalic, new BaseAttribute[]
                        {
                            new GradientAttr(new Color().ConvetFromHtml("#adadad"), new Color().ConvetFromHtml("#ffffff")),
                            new OutLineAttr(Color.black)
                        })).DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextBg);
                        // Hero weapons get the background text but no tier sprite on
                        // KillTextImage.
                        if (!WeaponConstant.IsHeroWeapon(data.WeaponName))
                        {
                            ((Image)KillTextImage).gameObject.setActiveByMove(true);
                            KillTextImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text1");
                            KillTextImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextImage);
                        }
                    }
                }
                else if (data.CurKillNum <= 35)
                {
                    isSpecialKill = true;
                    if (isVnm())
                    {
                        ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                        KillTypeImage.color = new Color(255, 255, 255, 255);
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text2_vnm");
                        KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
                    }
                    else
                    {
                        ((Image)KillTextBg).gameObject.setActiveByMove(true);
                        KillTextBg.gameObject.AddText(new TextAttribute(40, 213, FontStyle.BoldAndItalic, new BaseAttribute[]
                        {
                            new GradientAttr(new Color().ConvetFromHtml("#b1bfd1"), new Color().ConvetFromHtml("#ffffff")),
                            new OutLineAttr(Color.black)
                        })).DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextBg);
                        if (!WeaponConstant.IsHeroWeapon(data.WeaponName))
                        {
                            ((Image)KillTextImage).gameObject.setActiveByMove(true);
                            KillTextImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text2");
                            KillTextImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextImage);
                        }
                    }
                }
                else
                {
                    isSpecialKill = true;

                    if (isVnm())
                    {
                        ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                        KillTypeImage.color = new Color(255, 255, 255, 255);
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text3_vnm");
                        KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
                    }
                    else
                    {
                        ((Image)KillTextBg).gameObject.setActiveByMove(true);
                        KillTextBg.gameObject.AddText(new TextAttribute(40, 214, FontStyle.BoldAndItalic, new BaseAttribute[]
                        {
                            new GradientAttr(new Color().ConvetFromHtml("#ffff98"), new Color().ConvetFromHtml("#ff663d")),
                            new OutLineAttr(Color.black)
                        })).DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextBg);
                        if (!WeaponConstant.IsHeroWeapon(data.WeaponName))
                        {
                            ((Image)KillTextImage).gameObject.setActiveByMove(true);
                            KillTextImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text3");
                            KillTextImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextImage);
                        }
                    }
                }
            }
            else
            {
                // Below a streak of 5 the flag is cleared and both text widgets are hidden, so the
                // kill type can be drawn again.
                isSpecialKill = false;
                ((Image)KillTextBg).gameObject.setActiveByMove(false);
                ((Image)KillTextImage).gameObject.setActiveByMove(false);
            }
        }

        /// <summary>
        /// 累计杀敌/连杀 处理(休闲)
        /// </summary>
        private void ContinueKillCountNormal(KillPlayerInfoData data)
        {
            #region killMe
            // Same two steps as the PVE version with lower caps: the number goes up to 10, and the
            // text tiers are 5 to 7, 8 to 9, and 10 or more.
            ContinueKillCountNormal_KillNumImage(data);
            ContinueKillCountNormal_KillTextImage(data);
            #endregion
        }

        /// <summary>
        /// 累计杀敌/连杀 处理(休闲)
        /// </summary>
        private void ContinueKillCountNormal_KillTextImage(KillPlayerInfoData data)
        {
            // Example: a streak of 8 sets isSpecialKill and picks text2, and 12 picks text3.
            if (data.CurKillNum >= 5)
            {
                if (data.CurKillNum <= 7)
                {
                    isSpecialKill = true;
                    if (isVnm())
                    {
                        ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                        KillTypeImage.color = new Color(255, 255, 255, 255);
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text1_vnm");
                        KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
                    }
                    else
                    {
                        ((Image)KillTextBg).gameObject.setActiveByMove(true);
                        KillTextBg.gameObject.AddText(new TextAttribute(40, 212, FontStyle.BoldAndItalic, new BaseAttribute[]
                        {
                            new GradientAttr(new Color().ConvetFromHtml("#ffffff"), new Color().ConvetFromHtml("#adadad")),
                            new OutLineAttr(Color.black)
                        })).DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextBg);
                        if (!WeaponConstant.IsHeroWeapon(data.WeaponName))
                        {
                            ((Image)KillTextImage).gameObject.setActiveByMove(true);
                            KillTextImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text1");
                            KillTextImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextImage);
                        }
                    }
                }
                else if (data.CurKillNum <= 9)
                {
                    isSpecialKill = true;
                    if (isVnm())
                    {
                        ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                        KillTypeImage.color = new Color(255, 255, 255, 255);
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text2_vnm");
                        KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
                    }
                    else
                    {
                        ((Image)KillTextBg).gameObject.setActiveByMove(true);
                        KillTextBg.gameObject.AddText(new TextAttribute(40, 213, FontStyle.BoldAndItalic, new BaseAttribute[]
                        {
                            new GradientAttr(new Color().ConvetFromHtml("#ffffff"), new Color().ConvetFromHtml("#adadad")),
                            new OutLineAttr(Color.black)
                        })).DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextBg);
                        if (!WeaponConstant.IsHeroWeapon(data.WeaponName))
                        {
                            ((Image)KillTextImage).gameObject.setActiveByMove(true);
                            KillTextImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text2");
                            KillTextImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextImage);
                        }
                    }
                }
                else
                {
                    isSpecialKill = true;

                    if (isVnm())
                    {
                        ((Image)KillTypeImage).gameObject.setActiveByMove(true);
                        KillTypeImage.color = new Color(255, 255, 255, 255);
                        KillTypeImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text3_vnm");
                        KillTypeImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTypeImage);
                    }
                    else
                    {
                        ((Image)KillTextBg).gameObject.setActiveByMove(true);
                        KillTextBg.gameObject.AddText(new TextAttribute(40, 214, FontStyle.BoldAndItalic, new BaseAttribute[]
                        {
                            new GradientAttr(new Color().ConvetFromHtml("#ffff98"), new Color().ConvetFromHtml("#ff663d")),
                            new OutLineAttr(Color.black)
                        })).DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextBg);
                        if (!WeaponConstant.IsHeroWeapon(data.WeaponName))
                        {
                            ((Image)KillTextImage).gameObject.setActiveByMove(true);
                            KillTextImage.sprite = AssetManager.GetSprite(AssetPath, "killinfo_text3");
                            KillTextImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillTextImage);
                        }
                    }
                }
            }
            else
            {
                isSpecialKill = false;
                ((Image)KillTextBg).gameObject.setActiveByMove(false);
                ((Image)KillTextImage).gameObject.setActiveByMove(false);
            }
        }

        /// <summary>
        /// 累计杀敌/连杀 处理(休闲)
        /// </summary>
        private void ContinueKillCountNormal_KillNumImage(KillPlayerInfoData data)
        {

            ((Text)KillText).color = Color.white;

            // Same as the PVE number step with the digit range cut to 2 to 10. 10 draws killicon_1
            // and killicon_0, and 11 or more shows the capped icon.
            if (data.CurKillNum <= 1)
            {
                stopItweenImage(KillNum1);
                stopItweenImage(KillNum2);
                ((Image)KillNumberImage).color = Color.white;
                ((Image)KillNumberImage).gameObject.setActiveByMove(false);
            }
            else if (data.CurKillNum <= 10)
            {
                //个位数
                int cur = data.CurKillNum % 10;
                //十位数
                int next = data.CurKillNum / 10;
                if (next > 0)
                {
                    KillNum1.sprite = AssetManager.GetSprite(AssetPath, "killicon_" + next, "killicon");
                    KillNum1.setActive(true);
                    KillNum1.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNum1);
                }
                else
                {
                    stopItweenImage(KillNum1);
                }
                KillNum2.sprite = AssetManager.GetSprite(AssetPath, "killicon_" + cur, "killicon");
                ((Image)KillNumberImage).gameObject.setActiveByMove(true);
                KillNum2.setActive(true);
                KillNum2.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNum2);

                KillNumberImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
                KillText.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
            }
            else
            {
                // In Vietnamese the capped streak uses the 10kill sprite alone, and both digit
                // images are hidden.
                if (isVnm())
                {
                    KillNumberImage.sprite = AssetManager.GetSprite(AssetPath, "10kill");
                    ((Image)KillNumberImage).SetNativeSize();
                    ((Image)KillNumberImage).gameObject.setActiveByMove(true);

                    KillNum1.setActive(false);
                    KillNum2.setActive(false);
                    KillNumberImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
                }
                else
                {
                    stopItweenImage(KillNum2);
                    KillNum1.sprite = AssetManager.GetSprite(AssetPath, "killicon_10", "killicon");
                    KillNumberImage.sprite = AssetManager.GetSprite(AssetPath, "kills");
                    ((Image)KillNumberImage).SetNativeSize();
                    ((Image)KillNumberImage).gameObject.setActiveByMove(true);

                    KillNum1.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNum1);
                    KillNumberImage.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
                    KillText.DOFade(0, 0.5f).SetDelay(1.5f).SetId(KillNumberImage);
                }
            }
        }

        /// <summary>
        /// Resets the image to opaque white, kills tweens keyed on its GameObject and deactivates
        /// it.
        /// </summary>
        private void stopItweenImage(Image image)
        {
            image.color = Color.white;
            DOTween.Kill(image.gameObject);
            image.setActive(false);
        }

        /// <summary>
        /// Fires the Success trigger and starts the roll unless a roll is already running.
        /// </summary>
        private void OnMissionSuccess()
        {
            MissionSuccess.SetTrigger("Success");
            if (!isRool)
            {
                this.StartCoroutine(Roll());
            }
        }

        private void OnMissionFail()
        {
            // Only the animator trigger; the roll runs for success alone.
            MissionFail.SetTrigger("Fail");
        }


        /// <summary>
        /// Moves MissionSuccessRollBg's uvRect across the row by column grid every 0.01 s, left to
        /// right and then to the next row, and stops after one pass. With row 3, column 4 and 0.25
        /// cells, rows 0, 1 and 2 get y = 0.75, 0.5 and 0.25, so the 12 frames cover the top three
        /// quarters of the texture.
        /// </summary>
        private IEnumerator Roll()
        {
            isRool = true;

            int currentRow = 0, currentColumn = 0;

            while (isRool)
            {
                // Example: row 1, column 2 gives x = 0.5 and y = (3 - 1 - 1) * 0.25 + 0.25 = 0.5.
                float x = width * currentColumn, y = (row - currentRow - 1) * height + height;

                MissionSuccessRollBg.uvRect = new Rect(x, y, width, height);
                yield return new WaitForSeconds(0.01f);

                currentColumn++;

                // After the last column the column index wraps to 0 and the row advances.
                if (currentColumn < 0 || currentColumn >= column)
                {
                    currentRow++;
                    currentColumn = 0;
                }

                // After the last row the indices reset, isRool is cleared so a later success can
                // roll again, and the loop exits.
                if (currentRow >= row)
                {
                    currentRow = currentColumn = 0;
                    isRool = false;
                    break;
                }
            }
        }

        /// <summary>
        /// 判定是否是猎杀
        /// </summary>
        /// <param name="weaponType"></param>
        /// <returns></returns>
        protected bool isBioKnifeKill(int weaponType)
        {
            // True only for WeaponType 2, in bio mode, while the local player's career is human.
            // Each failed check returns false early.
            if (weaponType != 2)
            {
                return false;
            }
            else if (!Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                return false;
            }
            else if (!PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Static language check used throughout to choose the _vnm sprite variants and the
        /// Vietnamese-only branches.
        /// </summary>
        public static bool isVnm()
        {
            return LanguageManager.currentLanguage == LanguageManager.Language.vnm;
        }
    }
}
