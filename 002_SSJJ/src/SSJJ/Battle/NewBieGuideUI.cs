/*
 * Drives the on-screen tutorial layer of a battle scene. Awake looks up the guide panels, arrows,
 * joysticks, voice caption, blood bar and energy widgets by name and hides them, and later calls
 * switch pieces back on as the tutorial asks. Move and rotate hints take a bitmask of directions,
 * and each call rebuilds a trigger list that a looping coroutine plays on a gesture Animator.
 * Voice captions show text and can hide themselves after a delay, then run a callback. The blood
 * bar swaps sprites by the boss's remaining lives read from NewBieController3, and the energy
 * counter animates a fill mask and two digit sprites toward a target value.
 */
using DG.Tweening;
using Loader;
using SSJJ.Utility;
using SSJJ.Channel;
using SSJJ.Render.FX;
using SSJJ.Sound;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    public partial class NewBieGuideUI : MonoBehaviour
    {
        /// <summary>
        /// Direction bits for SetMoveGuide and SetRotateGuide, which can be OR-ed together; bit 1
        /// &lt;&lt; i belongs to arrow index i, so UP | LEFT = 5 selects arrows 0 and 2.
        /// </summary>
        private const int UP = 1;
        private const int DOWN = 2;
        private const int LEFT = 4;
        private const int RIGHT = 8;
        public GameObject HeadPanelUI;
        public GameObject AimAwpUI;
        public GameObject NewBieGuideUIPanel;
        public GameObject NewBieButtonUI;
        public GameObject MobileGuidePanel;
        public GameObject MobileMovePanel;
        public GameObject MobileRotatePanel;
        public GameObject GuidePanel;
        public GameObject MoveGuidePanel;
        public GameObject RotateGuidePanel;
        /// <summary>
        /// Arrow arrays are indexed 0 up, 1 down, 2 left, 3 right, which matches the bit loop in
        /// the Set*Guide methods; Awake fills them.
        /// </summary>
        private GameObject[] MobileRotateGuide = new GameObject[4];
        private GameObject[] MobileMoveGuide = new GameObject[4];
        private GameObject[] MoveGuide = new GameObject[4];
        private GameObject[] RotateGuide = new GameObject[4];
        public Animator GuesterMove;
        public Animator GuesterRotate;
        private GameObject MoveJoystick;
        private GameObject RotateJoystick;
        private GameObject MobileMoveBackground;
        private GameObject MobileRotateBackground;
        public GameObject Mask;
        /// <summary>
        /// Static fields are shared by all instances, and each Awake overwrites them with the
        /// objects it finds.
        /// </summary>
        public static Text VoiceText;
        public static Text VoiceDelayText;
        public static GameObject VoiceBg;
        public GameObject VoiceGuide;
        public GameObject GuideSkip;
        public GameObject BloodBar;
        public GameObject GuideTip;
        public GameObject GuideStart;
        public GameObject GuideAimTarget;
        public GameObject GuideRotateAimTarget;
        public GameObject GuideRotateToLeft;
        public GameObject GuideRotateToRight;
        public GameObject GuideMoveToUp;
        public GameObject GuideSlideKill;
        public GameObject GuidePreciousAimDoun;
        public GameObject GuideLookAtPrecious;
        public GameObject GuidePreciseFire;
        public GameObject GuideMissileFire;
        public GameObject GuideRotateAim;
        public GameObject GuideFinalSkill;
        public Image BloodBottom;
        public Image BloodTop;
        public Image BloodBack;
        public Image BloodNext;
        public Text BloodNameText;
        /// <summary>
        /// Full-size width and height of the fill images; SetBloodBarPercent scales only x, so a
        /// percent of 0.5 gives 200 x 15.
        /// </summary>
        public Vector2 BloodBarGraphic = new Vector2(400, 15);
        public Vector2 HomeBloodBarGraphic = new Vector2(400, 19.1f);
        /// <summary>
        /// Added to BloodBarGraphic for the back frame, which gives 422 x 22 with the defaults.
        /// </summary>
        private Vector2 BloodBarBackOffset = new Vector2(22, 7);
        public Aim aim;
        public GameObject JJYXUI;
        public Image JJYXAnim;
        public Image JJYXEnergy;
        public Image JJYXEnergyText1;
        public Image JJYXEnergyText2;
        public Image JJYXEnergyMask;
        public Button FinalButton;
        public Image Danagerous;
        /// <summary>
        /// The running caption-hide coroutine, kept so that a new caption or SpeekCancel can stop
        /// the pending hide and its callback.
        /// </summary>
        private Coroutine soundCor;
        /// <summary>
        /// Last state passed to SetJJYXAim; a repeated call with the same state returns early, so
        /// tweens are not restarted.
        /// </summary>
        private AimState tempState = AimState.None;
        /// <summary>
        /// Fields are filled by name lookup, which overwrites any Inspector values, and then almost
        /// everything is hidden so that tutorial steps can reveal pieces one at a time.
        /// </summary>
        private void Awake()
        {
            aim = new Aim();
            MobileGuidePanel = ObjectUtility.FindObject("MoblieGuidePanel");
            // On channel 9, the first two children of the mobile guide panel get the
            // mobileGuide_mi sprite; other channels keep the sprites the prefab already has.
            if (ChannelManager.CurrentChannel.ChannelID == 9)
            {
                Sprite sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "mobileGuide_mi");
                MobileGuidePanel.transform.GetChild(0).GetComponent<Image>().sprite = sprite;
                MobileGuidePanel.transform.GetChild(1).GetComponent<Image>().sprite = sprite;
            }
            MobileMovePanel = ObjectUtility.FindObject("Mobile_Move");
            MobileRotatePanel = ObjectUtility.FindObject("Mobile_Rotate");

            HeadPanelUI = ObjectUtility.FindObject("HeadPanelUI");
            AimAwpUI = ObjectUtility.FindObject("AimAwpUI");
            NewBieGuideUIPanel = ObjectUtility.FindObject("NewBieGuideUI");
            NewBieButtonUI = ObjectUtility.FindObject("NewBieButtonUI");

            MobileRotateGuide[0] = ObjectUtility.FindObject("Mobile_Rotate_ArrowUp");
            MobileRotateGuide[1] = ObjectUtility.FindObject("Mobile_Rotate_ArrowDown");
            MobileRotateGuide[2] = ObjectUtility.FindObject("Mobile_Rotate_ArrowLeft");
            MobileRotateGuide[3] = ObjectUtility.FindObject("Mobile_Rotate_ArrowRight");

            MobileMoveGuide[0] = ObjectUtility.FindObject("Mobile_Move_ArrowUp");
            MobileMoveGuide[1] = ObjectUtility.FindObject("Mobile_Move_ArrowDown");
            MobileMoveGuide[2] = ObjectUtility.FindObject("Mobile_Move_ArrowLeft");
            MobileMoveGuide[3] = ObjectUtility.FindObject("Mobile_Move_ArrowRight");

            MoveJoystick = ObjectUtility.FindObject("MoveJoystick");
            RotateJoystick = ObjectUtility.FindObject("RotateJoystick");
            MobileMoveBackground = ObjectUtility.FindObject("Mobile_Move_Background");
            MobileRotateBackground = ObjectUtility.FindObject("Mobile_Rotate_Background");
            // Joysticks and backgrounds start hidden; SetMoveGuide, SetRotateGuide and
            // SetOperationGuildeBackground turn them on later.
            MoveJoystick.SetActive(false);
            RotateJoystick.SetActive(false);
            MobileMoveBackground.SetActive(false);
            MobileRotateBackground.SetActive(false);

            GuidePanel = ObjectUtility.FindObject("GuidePanel");
            MoveGuidePanel = ObjectUtility.FindObject("MoveGuide");
            RotateGuidePanel = ObjectUtility.FindObject("RotateGuide");

            GuesterMove = ObjectUtility.FindComponent<Animator>("Guester_Move");
            GuesterRotate = ObjectUtility.FindComponent<Animator>("Guester_Rotate");

            Mask = ObjectUtility.FindObject("Mask");

            RotateGuide[0] = ObjectUtility.FindObject("Rotate_ArrowUp");
            RotateGuide[1] = ObjectUtility.FindObject("Rotate_ArrowDown");
            RotateGuide[2] = ObjectUtility.FindObject("Rotate_ArrowLeft");
            RotateGuide[3] = ObjectUtility.FindObject("Rotate_ArrowRight");

            MoveGuide[0] = ObjectUtility.FindObject("Move_ArrowUp");
            MoveGuide[1] = ObjectUtility.FindObject("Move_ArrowDown");
            MoveGuide[2] = ObjectUtility.FindObject("Move_ArrowLeft");
            MoveGuide[3] = ObjectUtility.FindObject("Move_ArrowRight");

            VoiceText = ObjectUtility.FindComponent<Text>("VoiceText");
            VoiceDelayText = ObjectUtility.FindComponent<Text>("VoiceDelayText");
            VoiceBg = ObjectUtility.FindObject("VoiceBg");
            VoiceBg.SetActive(false);
            Mask.SetActive(false);
            VoiceGuide = ObjectUtility.FindObject("VoiceGuide");
            GuideSkip = ObjectUtility.FindObject("GuideSkip");
            BloodBar = ObjectUtility.FindObject("BloodBar");
            GuideTip = ObjectUtility.FindObject("GuideTip");
            GuideStart = ObjectUtility.FindObject("GuideStart");

            JJYXUI = ObjectUtility.FindObject("JJYXUI");
            JJYXAnim = UIUtility.FindImage("JJYXAnim");
            JJYXEnergy = UIUtility.FindImage("JJYXEnergy");
            JJYXEnergyText1 = UIUtility.FindImage("JJYXEnergyText1");
            JJYXEnergyText2 = UIUtility.FindImage("JJYXEnergyText2");
            JJYXEnergyMask = UIUtility.FindImage("JJYXEnergyMask");
            // FindButton receives onFinalSkill, which sets the controller step. The button stays
            // hidden until tutorial code activates it.
            FinalButton = UIUtility.FindButton("FinalSkill", onFinalSkill);
            FinalButton.gameObject.SetActive(false);
            JJYXUI.SetActive(false);
            GuideAimTarget = ObjectUtility.FindObject("GuideAimTarget");
            GuideRotateAimTarget = ObjectUtility.FindObject("GuideRotateAimTarget");
            GuideRotateToLeft = ObjectUtility.FindObject("GuideRotateToLeft");
            GuideRotateToRight = ObjectUtility.FindObject("GuideRotateToRight");
            GuideMoveToUp = ObjectUtility.FindObject("GuideMoveToUp");
            GuideSlideKill = ObjectUtility.FindObject("GuideSlideKill");
            GuidePreciousAimDoun = ObjectUtility.FindObject("GuidePreciousAimDoun");
            GuideLookAtPrecious = ObjectUtility.FindObject("GuideLookAtPrecious");
            GuidePreciseFire = ObjectUtility.FindObject("GuidePreciseFire");
            GuideMissileFire = ObjectUtility.FindObject("GuideMissileFire");
            GuideRotateAim = ObjectUtility.FindObject("GuideRotateAim");
            GuideFinalSkill = ObjectUtility.FindObject("GuideFinalSkill");
            // GameObject.Find returns only active objects and gives null otherwise, so these
            // lookups must stay ahead of the hiding calls below; a name that is not found throws
            // on GetComponent.
            BloodNameText = GameObject.Find("BloodNameText").GetComponent<Text>();
            BloodBottom = GameObject.Find("BloodBottom").GetComponent<Image>();
            BloodTop = GameObject.Find("BloodTop").GetComponent<Image>();
            BloodBack = GameObject.Find("BloodBack").GetComponent<Image>();
            BloodNext = GameObject.Find("BloodNext").GetComponent<Image>();
            Danagerous = GameObject.Find("Danagerous").GetComponent<Image>();
            Danagerous.gameObject.SetActive(false);
            VoiceGuide.SetActive(false);
            GuideSkip.SetActive(false);
            BloodBar.SetActive(false);
            GuideTip.SetActive(false);
            GuideStart.SetActive(false);
            GuideAimTarget.SetActive(false);
            GuideRotateAimTarget.SetActive(false);
            GuideRotateToLeft.SetActive(false);
            GuideRotateToRight.SetActive(false);
            GuideMoveToUp.SetActive(false);
            GuideSlideKill.SetActive(false);
            GuidePreciousAimDoun.SetActive(false);
            GuideLookAtPrecious.SetActive(false);
            GuidePreciseFire.SetActive(false);
            GuideMissileFire.SetActive(false);
            GuideRotateAim.SetActive(false);
            GuideFinalSkill.SetActive(false);
            // Called with show false, so the direction is ignored: this hides the joysticks and
            // both hint panels without starting a gesture coroutine.
            HideAllImageGuide();
            SetMoveGuide(0, false);
            SetRotateGuide(0, false);
        }
        public void HideHeadPanel()
        {
            HeadPanelUI.SetActive(false);
        }
        public void ShowHeadPanel()
        {
            HeadPanelUI.SetActive(true);
        }
        /// <summary>
        /// Hides only the two guide containers; child arrows and joysticks keep their own active
        /// flags, so showing the containers again brings them back as they were.
        /// </summary>
        public void HideAllImageGuide()
        {
            MobileGuidePanel.SetActive(false);
            GuidePanel.SetActive(false);
        }
        /// <summary>
        /// Toggles both guide containers and the rotate background together; the move background is
        /// not touched here.
        /// </summary>
        public void SetOperationGuildeBackground(bool show = true)
        {
            if (show)
            {
                MobileGuidePanel.SetActive(true);
                GuidePanel.SetActive(true);
                MobileRotateBackground.SetActive(true);
            }
            else
            {
                MobileGuidePanel.SetActive(false);
                GuidePanel.SetActive(false);
                MobileRotateBackground.SetActive(false);
            }
        }
        /// <summary>
        /// direction is a bitmask of UP/DOWN/LEFT/RIGHT. Each set bit shows its arrow in both arrow
        /// arrays and queues its gesture trigger; for example, 12 (LEFT | RIGHT) shows arrows 2 and
        /// 3 and queues Rotate_Left then Rotate_Right. With show false only the panels and joystick
        /// are hidden, and the trigger list is left as it is.
        /// </summary>
        public void SetRotateGuide(int direction, bool show = true)
        {
            if (!show)
            {
                RotateJoystick.SetActive(false);
                RotateGuidePanel.SetActive(false);
                MobileRotatePanel.SetActive(false);
                return;
            }
            RotateJoystick.SetActive(true);
            RotateGuidePanel.SetActive(true);
            MobileRotatePanel.SetActive(true);
            // A zero mask keeps the panels visible but hides the joystick and plays the exit
            // animation; the loop below then hides every arrow and leaves the trigger list empty.
            if (direction == 0)
            {
                RotateJoystick.SetActive(false);
                GuesterRotate.SetTrigger("Rotate_Exit");
                StopCoroutine(SetGuesterRotate());
            }
            // The list is shared with any rotate coroutine already running, so that coroutine
            // picks up the new triggers after its current wait and exits once the list is empty.
            GuesterRotateList.Clear();
            for (int i = 0; i < 4; i++)
            {
                int num = 0;
                string trigger = "";
                if (i == 0)
                {
                    num = UP;
                    trigger = "Rotate_Up";
                }
                if (i == 1)
                {
                    num = DOWN;
                    trigger = "Rotate_Down";
                }
                if (i == 2)
                {
                    num = LEFT;
                    trigger = "Rotate_Left";
                }
                if (i == 3)
                {
                    num = RIGHT;
                    trigger = "Rotate_Right";
                }
                // Bit test, worked through for direction 5: i 0 (bit 1) and i 2 (bit 4) pass,
                // while i 1 and i 3 fail.
                if ((direction & num) > 0)
                {
                    GuesterRotateList.Add(trigger);
                    MobileRotateGuide[i].SetActive(true);
                    RotateGuide[i].SetActive(true);
                }
                else
                {
                    RotateGuide[i].SetActive(false);
                    MobileRotateGuide[i].SetActive(false);
                }
            }
            // Started even when direction is 0; with an empty list the coroutine ends at once.
            StartCoroutine(SetGuesterRotate());
        }
        /// <summary>
        /// Trigger names queued by the Set*Guide methods and read in turn by the matching gesture
        /// coroutine.
        /// </summary>
        private List<string> GuesterRotateList = new List<string>();
        private List<string> GuesterMoveList = new List<string>();
        /// <summary>
        /// Cycles through the queued triggers every 3 seconds until the list is empty. If the list
        /// shrinks during a wait, i wraps back to the start.
        /// </summary>
        public IEnumerator SetGuesterRotate()
        {
            int i = 0;
            while (GuesterRotateList.Count > 0)
            {
                GuesterRotate.SetTrigger(GuesterRotateList[i]);
                yield return new WaitForSeconds(3f);
                i++;
                if (i >= GuesterRotateList.Count) i = 0;
            }
        }
        /// <summary>
        /// Same cycle as SetGuesterRotate, applied to the move gesture with a 3.5 second step.
        /// </summary>
        public IEnumerator SetGuesterMove()
        {
            int i = 0;
            while (GuesterMoveList.Count > 0)
            {
                GuesterMove.SetTrigger(GuesterMoveList[i]);
                yield return new WaitForSeconds(3.5f);
                i++;
                if (i >= GuesterMoveList.Count) i = 0;
            }
        }
        /// <summary>
        /// Movement version of SetRotateGuide: it uses the same bit meanings and arrow indices,
        /// with Move_* triggers and the move panels.
        /// </summary>
        public void SetMoveGuide(int direction, bool show = true)
        {
            if (!show)
            {
                MoveJoystick.SetActive(false);
                MoveGuidePanel.SetActive(false);
                MobileMovePanel.SetActive(false);
                return;
            }
            MoveJoystick.SetActive(true);
            MoveGuidePanel.SetActive(true);
            MobileMovePanel.SetActive(true);
            // With a zero mask, the emptied list lets a running SetGuesterMove loop exit after its
            // current wait.
            if (direction == 0)
            {
                MoveJoystick.SetActive(false);
                GuesterMove.SetTrigger("Move_Exit");
            }
            GuesterMoveList.Clear();
            for (int i = 0; i < 4; i++)
            {
                int num = 0;
                string trigger = "";
                if (i == 0)
                {
                    num = UP;
                    trigger = "Move_Up";
                }
                if (i == 1)
                {
                    num = DOWN;
                    trigger = "Move_Down";
                }
                if (i == 2)
                {
                    num = LEFT;
                    trigger = "Move_Left";
                }
                if (i == 3)
                {
                    num = RIGHT;
                    trigger = "Move_Right";
                }
                if ((direction & num) > 0)
                {
                    GuesterMoveList.Add(trigger);
                    MoveGuide[i].SetActive(true);
                    MobileMoveGuide[i].SetActive(true);
                }
                else
                {
                    MoveGuide[i].SetActive(false);
                    MobileMoveGuide[i].SetActive(false);
                }
            }
            StartCoroutine(SetGuesterMove());
        }
        /// <summary>
        /// Shows a caption and hides the background when the text is null or empty. Any pending
        /// hide is cancelled first, so its action never runs. When time is 0 the caption stays
        /// until HideVoiceBg or another call; otherwise HideVoiceText clears it after time seconds
        /// and then invokes action.
        /// </summary>
        public void SetVoiceText(string soundText, float time, bool showHead, Action action = null)
        {
            Mask.SetActive(showHead);
            if (soundCor != null) StopCoroutine(soundCor);
            VoiceBg.SetActive(!string.IsNullOrEmpty(soundText));
            VoiceText.text = soundText;
            if (time != 0)
                soundCor = StartCoroutine(HideVoiceText(time, action));
        }
        /// <summary>
        /// Stops the tutorial audio and the pending hide, so the caption stays on screen and the
        /// hide callback is dropped.
        /// </summary>
        public void SpeekCancel()
        {
            SoundManager.NewBieAudio.Stop();
            if (soundCor != null) StopCoroutine(soundCor);
        }
        /// <summary>
        /// action runs only if the wait completes; stopping soundCor before then skips it.
        /// </summary>
        public IEnumerator HideVoiceText(float time, Action action = null)
        {
            yield return new WaitForSeconds(time);
            VoiceBg.SetActive(false);
            VoiceText.text = "";
            if (action != null)
                action();
        }
        public void HideVoiceBg()
        {
            VoiceBg.SetActive(false);
            VoiceText.text = "";
        }
        /// <summary>
        /// Fires a single Move_Up trigger on the move gesture Animator, outside the queued cycle.
        /// </summary>
        public void Guester_Move()
        {
            GuesterMove.SetTrigger("Move_Up");
        }
        /// <summary>
        /// Any career other than "boss" gets a red top over a yellow bottom, with no next layer.
        /// For the boss, BloodNext at n lives uses the same sprite as BloodTop at n - 1; for
        /// example, 3 lives shows red1 over yellow, and 2 lives then shows yellow. At 1 life
        /// BloodNext is hidden, and values outside 1 to 5 leave the top and next sprites unchanged.
        /// </summary>
        public void SetBloodBarType(string career)
        {
            switch (career)
            {
                case "boss":
                    BloodNext.gameObject.SetActive(true);
                    BloodBottom.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_blue");
                    switch (NewBieController3.Instance.currentBossLife)
                    {
                        case 5:
                            BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_purple");
                            BloodNext.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_green");
                            break;
                        case 4:
                            BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_green");
                            BloodNext.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_red1");
                            break;
                        case 3:
                            BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_red1");
                            BloodNext.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_yellow");
                            break;
                        case 2:
                            BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_yellow");
                            BloodNext.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_green");
                            break;
                        case 1:
                            BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_green");
                            BloodNext.gameObject.SetActive(false);
                            break;
                    }
                    break;
                default:
                    BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_red2");
                    BloodBottom.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_yellow");
                    BloodNext.gameObject.SetActive(false);
                    break;
            }
            // Widths are reset to full here, so SetBloodBarPercent must be called afterwards to
            // show partial health.
            BloodBottom.rectTransform.sizeDelta = BloodBarGraphic;
            BloodTop.rectTransform.sizeDelta = BloodBarGraphic;
            BloodBack.rectTransform.sizeDelta = BloodBarGraphic + BloodBarBackOffset;
        }
        /// <summary>
        /// percent is a fraction of the full width and the height stays fixed; the value is not
        /// clamped, so 1.2 draws 480 wide.
        /// </summary>
        public void SetBloodBarPercent(Image blood, float percent)
        {
            blood.rectTransform.sizeDelta = new Vector2(BloodBarGraphic.x * percent, BloodBarGraphic.y);
        }
        /// <summary>
        /// Click handler for the final skill button; it sets NewBieController3's Step straight to
        /// 319.
        /// </summary>
        private void onFinalSkill()
        {
            NewBieController3.Instance.Step = 319;
        }
        /// <summary>
        /// None makes the aim image fully transparent at once; Normal and Target tween its colour
        /// to white or red over 0.2 seconds through DOTween.
        /// </summary>
        public void SetJJYXAim(AimState state)
        {
            if (tempState == state) return;
            tempState = state;
            switch (state)
            {
                case AimState.None:
                    JJYXAnim.color = new Color(0, 0, 0, 0);
                    break;
                case AimState.Normal:
                    JJYXAnim.DOColor(Color.white, 0.2f);
                    break;
                case AimState.Target:
                    JJYXAnim.DOColor(Color.red, 0.2f);
                    break;
            }
        }
        /// <summary>
        /// Backing value for the energy display; AddEnergy caps it at 99, while SetEnergy stores
        /// any value.
        /// </summary>
        private int Energy = 0;
        /// <summary>
        /// Adding 30 to 80 gives 110, which is stored as 99 before the display update.
        /// </summary>
        public void AddEnergy(int amount)
        {
            Energy += amount;
            if (Energy > 99) Energy = 99;
            SetEnergy(Energy);
        }
        /// <summary>
        /// The enter animation plays only if JJYXUI carries an Animator; otherwise nothing happens.
        /// </summary>
        public void EnterJJ()
        {
            Animator anim = JJYXUI.GetComponent<Animator>();
            if (anim) anim.SetTrigger("EnterJJYX");
        }
        /// <summary>
        /// Only one EnergyChange runs at a time. A call made while it runs just updates Energy,
        /// which the running loop reads every frame.
        /// </summary>
        public void SetEnergy(int energy)
        {
            Energy = energy;
            if (!startChange)
                StartCoroutine(EnergyChange());
        }
        /// <summary>
        /// True while EnergyChange runs; it keeps SetEnergy from starting a second copy.
        /// </summary>
        bool startChange = false;
        IEnumerator EnergyChange()
        {
            startChange = true;
            float temp = JJYXEnergyMask.fillAmount;
            // Lerp moves 20% of the remaining gap each frame and never passes Energy, so temp
            // is set to Energy once it is within one unit, at most 99 for the two-digit counter
            // (SetEnergy(100) shows 99); the loop ends only when Energy drops below temp.
            while (temp <= Energy)
            {
                temp = Mathf.Lerp(temp, Energy, 0.2f);
                if (Energy - temp < 1f) temp = Mathf.Min(Energy, 99);
                JJYXEnergyMask.fillAmount = temp / 100f;
                // Splits the count into digits: 47.3 gives a = 7 and b = 4, and each picks a
                // JJYXCount sprite.
                int a = (int)(temp % 10);
                int b = (int)(temp / 10);
                JJYXEnergyText1.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "JJYXCount" + a, "JJYXCount");
                JJYXEnergyText2.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "JJYXCount" + b, "JJYXCount");
                // Advances one step per frame, so the counter eases toward its target over several
                // frames.
                yield return null;
            }
            startChange = false;
        }
    }
}
