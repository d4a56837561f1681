/*
 * Drives the score overlay for a chicken-collecting battle mode. Awake looks up its widgets by
 * scene name, sets default texts, hides the popups and registers the instance with EventBehavior.
 * After that, BioMessage, clearForNewSection and RobChickenMessage receive events, while Update
 * polls the local player's HP, the score manager and the time manager every frame.
 * clearForNewSection and RobChickenMessage share two chicken counters that decide when the "+N"
 * popup and the pickup sound fire. OnDestroy pairs the registration with ClearEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SSJJ.Event;
using SSJJ.Model.Entity;
using SSJJ.Data;
using SSJJ.Utility;
using SSJJ.Manager;
using SSJJ.Sound;

namespace SSJJ.Battle
{
    public class BattleSceneUI_RobChicken : MonoBehaviour
    {
        public GameObject RobChickenWaitPlayerNum;
        public Text RobChickenWaitPlayerNumText;
        public Image SelfRobChickenBloodBar;
        public Text TotalRobChickenHpNum;

        public Text TotalChickenNum;
        public Text CurrentChickenNum;
        public GameObject ObtainChickenImage;
        public Text ObtainChickenNum;

        public Text CurrentSectionScore;
        public Text CurrentSectionTime;
        public Text Section20EndText;

        public GameObject BestChickenScore;
        public Text RobChickenAce1Name;
        public Text RobChickenAce1Num;
        public Text RobChickenAce2Name;
        public Text RobChickenAce2Num;
        public Text RobChickenAce3Name;
        public Text RobChickenAce3Num;

        private SSJJ.Render.FX.AimType currentAimType;

        /// <summary>
        /// GameObject.Find only returns active objects, so every named widget must exist and be
        /// active when this runs; the popups are hidden only after their references are stored.
        /// </summary>
        public void Awake()
        {
            RobChickenWaitPlayerNum = GameObject.Find("RobChickenWaitPlayerNum");
            // Child index 2 of the panel must be the number label, so reordering the panel's
            // children changes which component is found.
            RobChickenWaitPlayerNumText = RobChickenWaitPlayerNum.transform.GetChild(2).GetComponent<Text>();
            RobChickenWaitPlayerNum.gameObject.SetActive(false);
            SelfRobChickenBloodBar = GameObject.Find("SelfRobChickenBloodBar").GetComponent<Image>();
            TotalRobChickenHpNum = GameObject.Find("TotalRobChickenHpNum").GetComponent<Text>();
            TotalRobChickenHpNum.text = "30";

            TotalChickenNum = GameObject.Find("TotalChickenNum").GetComponent<Text>();
            CurrentChickenNum = GameObject.Find("CurrentChickenNum").GetComponent<Text>();
            TotalChickenNum.text = "1";
            CurrentChickenNum.text = "0";
            ObtainChickenImage = GameObject.Find("ObtainChickenImage");
            ObtainChickenNum = GameObject.Find("ObtainChickenNum").GetComponent<Text>();
            ObtainChickenImage.gameObject.SetActive(false);

            CurrentSectionScore = GameObject.Find("CurrentSectionScore").GetComponent<Text>();
            CurrentSectionTime = GameObject.Find("CurrentSectionTime").GetComponent<Text>();
            // The countdown label sits under the "Section20End" panel, and the panel is shown or
            // hidden through the label's parent.
            Section20EndText = GameObject.Find("Section20End").transform.GetChild(2).GetComponent<Text>();
            Section20EndText.transform.parent.gameObject.SetActive(false);

            BestChickenScore = GameObject.Find("BestChickenScore");
            RobChickenAce1Name = GameObject.Find("RobChickenAce1Name").GetComponent<Text>();
            RobChickenAce2Name = GameObject.Find("RobChickenAce2Name").GetComponent<Text>();
            RobChickenAce3Name = GameObject.Find("RobChickenAce3Name").GetComponent<Text>();
            RobChickenAce1Num = GameObject.Find("RobChickenAce1Num").GetComponent<Text>();
            RobChickenAce2Num = GameObject.Find("RobChickenAce2Num").GetComponent<Text>();
            RobChickenAce3Num = GameObject.Find("RobChickenAce3Num").GetComponent<Text>();
            BestChickenScore.gameObject.SetActive(false);

            // Registers this instance with EventBehavior; OnDestroy clears the same registration.
            EventBehavior.GenEvent(this);
        }

        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }

        /// <summary>
        /// Cached last-seen section time, so the clock text is rebuilt only when the value changes;
        /// because it starts at 0, a section time of 0 at start leaves the text unwritten.
        /// </summary>
        int timeRemaining = 0;
        /// <summary>
        /// Baseline for the "+N" gain popup; clearForNewSection resets it to 0 before each section.
        /// </summary>
        int currentChickenNum = 1;
        int totalSectionChickenNum = 0;
        public void Update()
        {
            PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
            if (entity != null)
            {
                // Multiplying by 1.0f forces float division, so HP 15 of 30 gives 0.5 rather than
                // integer 0.
                SelfRobChickenBloodBar.fillAmount = entity.HP * 1.0f / entity.MaxHP;
            }

            // A WinScore of 0 blanks the score label instead of showing "current/0".
            if (ScoreManager.Instance.WinScore != 0)
                CurrentSectionScore.text = ScoreManager.Instance.CurrentScore + "/" + ScoreManager.Instance.WinScore;
            else
                CurrentSectionScore.text = "";

            if(timeRemaining != TimeManager.Instance.RemainingSectionTime)
            {
                timeRemaining = TimeManager.Instance.RemainingSectionTime;
                // Splits seconds into two-digit minutes and seconds, so 125 gives m=2, s=5 and the
                // text "02:05"; 100 minutes or more give fm of 10 or more and a three-digit minute
                // field.
                int m = timeRemaining / 60;
                int s = timeRemaining % 60;
                int fm = m / 10;
                int lm = m % 10;
                int fs = s / 10;
                int ls = s % 10;
                CurrentSectionTime.text = fm.ToString() + lm + ":" + fs + ls;
                // Shows the countdown panel only when the total is 0 to 30 seconds; the s >= 0
                // check excludes negative totals, since C# % keeps the sign. When the count
                // reaches 0 the panel is shown and then immediately hidden.
                if(s <= 30 && m == 0 && s >= 0)
                {
                    Section20EndText.transform.parent.gameObject.SetActive(true);
                    Section20EndText.text = s.ToString();
                    if(s == 0)
                    {
                        Section20EndText.transform.parent.gameObject.SetActive(false);
                    }
                }
            }
        }

        [GenEventable("BioMessage")]
        public void BioMessage(object args)
        {
            // Only WAITPLAYER messages with a number set are acted on; other bio messages are
            // ignored.
            BioMessageData data = args as BioMessageData;
            if (data.TypeSpecified && data.Type == SSJJ.Data.BioMessageType.WAITPLAYER)
            {
                if (data.NumSpecified)
                {
                    // A positive count shows how many players are still awaited, and zero or less
                    // hides the panel.
                    if (data.Num > 0)
                    {
                        RobChickenWaitPlayerNum.gameObject.SetActive(true);
                        RobChickenWaitPlayerNumText.text = data.Num.ToString();
                    }
                    else
                    {
                        RobChickenWaitPlayerNum.gameObject.SetActive(false);
                    }
                }
            }
        }

        [GenEventable("clearForNewSection")]
        public void clearForNewSection(object args)
        {
            RobChickenWaitPlayerNum.gameObject.SetActive(false);
            Section20EndText.transform.parent.gameObject.SetActive(false);
            BestChickenScore.gameObject.SetActive(false);
            // Undoes the raised sorting order and hidden aim that the best-score display sets, so
            // the next section starts with the normal HUD layering.
            GetComponent<Canvas>().sortingOrder = 0;
            if(RenderManager.Instance.FirstPerson.FirstAim != null)
                RenderManager.Instance.FirstPerson.FirstAim.HideAim = false;
            // Zeroing both counters means the first update of the new section measures gains and
            // pickups from zero.
            currentChickenNum = 0;
            totalSectionChickenNum = 0;
        }

        [GenEventable("RobChickenMessage")]
        public void RobChickenMessage(object args)
        {
            RobChickenData data = args as RobChickenData;
            if (data.TypeSpecified && data.Type == RobChickenMessageType.UPDATECHECKNUM)
            {
                if (data.SectionChickenNumSpecified)
                {
                    TotalChickenNum.text = data.SectionChickenNum.ToString();
                }
                if (data.ChickenNumSpecified)
                {
                    // A reported count of 0 resets the baseline, so the next positive count is
                    // shown as a full gain.
                    if(data.ChickenNum == 0)
                        currentChickenNum = 0;
                    // The pickup sound plays only when the section total rises above the highest
                    // total seen this section.
                    if (data.SectionChickenNum > totalSectionChickenNum)
                    {
                        totalSectionChickenNum = data.SectionChickenNum;
                        SoundManager.BGAudio.PlayOneShot(SoundManager.GetNormalSound("pickupegg"));
                    }
                    // Only increases trigger the popup: a baseline of 2 and a reported 5 show "+3"
                    // and move the baseline to 5, while decreases just update the label.
                    if (data.ChickenNum > currentChickenNum)
                    {
                        ObtainChickenImage.gameObject.SetActive(true);
                        ObtainChickenNum.text = "+" + (data.ChickenNum - currentChickenNum).ToString();
                        currentChickenNum = data.ChickenNum;

                        // The three half-second tweens shrink the image from its preset 1.3 scale
                        // to 1, fade it out and lift the number 50 units from where it is.
                        ObtainChickenImage.transform.DOScale(Vector3.one, 0.5f);
                        ObtainChickenImage.GetComponent<Image>().DOFade(0, 0.5f);
                        ObtainChickenNum.transform.DOLocalMoveY(50, 0.5f).SetRelative();

                        // The callback, queued with a 0.5 delay to match the tweens, restores
                        // white colour, 1.3 scale and the number's y of 128, then hides the image
                        // so the next popup starts from the same state.
                        Loom.QueueOnMainThread(() =>
                        {
                            ObtainChickenImage.GetComponent<Image>().color = Color.white;
                            ObtainChickenImage.transform.localScale = Vector3.one * 1.3f;
                            ObtainChickenNum.transform.localPosition = new Vector3(0, 128, 0);
                            ObtainChickenImage.gameObject.SetActive(false);
                        }, 0.5f);
                    }

                    CurrentChickenNum.text = data.ChickenNum.ToString();
                }
                if (data.AddHpSpecified)
                {
                    TotalRobChickenHpNum.text = data.AddHp.ToString();
                }
            }
            if (data.TypeSpecified && data.Type == RobChickenMessageType.SECTIONBESTSCORE)
            {
                // Order 150 draws this canvas above canvases with a lower sorting order while the
                // best-score panel is open, and the first-person aim is hidden under it.
                GetComponent<Canvas>().sortingOrder = 150;
                if(RenderManager.Instance.FirstPerson.FirstAim != null)
                    RenderManager.Instance.FirstPerson.FirstAim.HideAim = true;
                BestChickenScore.gameObject.SetActive(true);

                List<int> bestChickenNum = data.BestChickenNum;
                List<string> bestPlayerName = data.BestPlayerName;
                // Name counts of 1, 2 or 3 fill that many slots and blank the rest; any other
                // count leaves the previous texts. Each filled slot also reads the score list at
                // the same index.
                if(bestPlayerName.Count == 1)
                {
                    RobChickenAce1Name.text = bestPlayerName[0];
                    RobChickenAce1Num.text = bestChickenNum[0].ToString();
                    RobChickenAce2Name.text = "";
                    RobChickenAce2Num.text = "";
                    RobChickenAce3Name.text = "";
                    RobChickenAce3Num.text = "";
                }
                if(bestPlayerName.Count == 2)
                {
                    RobChickenAce1Name.text = bestPlayerName[0];
                    RobChickenAce1Num.text = bestChickenNum[0].ToString();
                    RobChickenAce2Name.text = bestPlayerName[1];
                    RobChickenAce2Num.text = bestChickenNum[1].ToString();
                    RobChickenAce3Name.text = "";
                    RobChickenAce3Num.text = "";
                }
                if(bestPlayerName.Count == 3)
                {
                    RobChickenAce1Name.text = bestPlayerName[0];
                    RobChickenAce1Num.text = bestChickenNum[0].ToString();
                    RobChickenAce2Name.text = bestPlayerName[1];
                    RobChickenAce2Num.text = bestChickenNum[1].ToString();
                    RobChickenAce3Name.text = bestPlayerName[2];
                    RobChickenAce3Num.text = bestChickenNum[2].ToString();
                }
            }
        }
    }
}
