using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Loader;
using SSJJ.Manager;
using SSJJ.Sound;

namespace SSJJ.Battle
{
    /// <summary>
    /// Members of the newbie guide controller that its joined halves use and neither declares:
    /// the scene characters under the names the prompt-driven steps use (the zombies, the mech, the
    /// companion Qin), the dialogue state of those steps, and a few step actions.
    /// </summary>
    public partial class NewBieController3
    {
        /// <summary>Where a dialogue bubble is anchored on screen.</summary>
        public enum Position
        {
            CapBottomRight = 0
        }

        private Animator Zombie1 { get { return Scene.Zombie1; } }
        private Animator Zombie2 { get { return Scene.Zombie2; } }
        private Animator Zombie3 { get { return Scene.Zombie3; } }
        private Animator Zombie4 { get { return Scene.Zombie4; } }

        /// <summary>The companion called Qin in the dialogue steps, found in the scene by name.</summary>
        private Animator Qin { get { return ObjectUtility.FindComponent<Animator>("Qin"); } }

        /// <summary>The mech of the scene and its animator.</summary>
        private Transform MechTrans { get { return Scene.Mecha.transform; } }
        private Animator Mech { get { return Scene.MechaAnimator; } }

        /// <summary>The camera the guide moves for its cut scenes (the eye camera's animator).</summary>
        private Animator cameraController { get { return CameraAnimator; } }

        /// <summary>The z scale at which the growing mech stops, and the time it got there.</summary>
        public float mechscale = 1f;
        public float mechTime;

        /// <summary>
        /// The dialogue lines of the prompt steps, shown in order; curBubbleStep counts the lines
        /// the player has gone past.
        /// </summary>
        public List<string> CurrentDialogue = new List<string>();
        public int curBubbleStep = 0;

        /// <summary>Which of Sindy's two targets she went to last (0 or 1).</summary>
        private int curTarget = 0;
        private bool isSindyMove = false;
        private bool isXinDiIsMoving = false;
        public int XM_HP = 0;
        private bool hasAutoRotate = false;
        private bool restrict303Pitch = false;

        /// <summary>The player's state in the guide's fight: dead or not, time in it, health and lives.</summary>
        private bool dead = false;
        private float time = 0f;
        private int max_hp = 0;
        private int life = 0;

        /// <summary>
        /// Shows line id with the given voice clip instead of the line's own voice; with no clip it
        /// is the plain Speek.
        /// </summary>
        public void Speek(int id, Action action, string audio)
        {
            if (string.IsNullOrEmpty(audio))
            {
                Speek(id, action);
                return;
            }
            var speekData = SpeekUI[id];
            if (speekData == null)
            {
                Debug.LogError("Voice Data is null");
                return;
            }
            float interval = SoundManager.PlayNewBieSound(audio, 0);
            if (!(speekData.Time).Equals(0))
                interval = speekData.Time;
            UI.SetVoiceText(speekData.Text, interval, speekData.ShowMask, action);
        }

        /// <summary>Records the start or finish of guide step id in the log.</summary>
        private void SendGuideLogWithLabel(int id, LogManager.Label label)
        {
            LogManager.Instance.AddLog("NewBieGuide " + id + " " + label);
        }

        /// <summary>After the mech has grown: the guide to move left, which step 17-2 asks for.</summary>
        private void ShowGuideForStep17_2()
        {
            UI.SetOperationGuildeBackground(true);
            UI.SetMoveGuide(LEFT, true);
        }

        /// <summary>While Sindy (XinDi) moves off: the guide to move forward.</summary>
        private void ShowXinDiGuide()
        {
            UI.SetOperationGuildeBackground(true);
            UI.GuideMoveToUp.SetActive(true);
        }

        /// <summary>
        /// The boss's skill: boss effects burst at the skill points every 0.5 s for as long as the
        /// guide stays at step 318.
        /// </summary>
        private void UseSkill()
        {
            StartCoroutine(BossSkillEffects());
        }

        private IEnumerator BossSkillEffects()
        {
            while (Step == 318)
            {
                Scene.RandomGenerateBossEffect();
                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>XiaoMing has run to his target: he stops running.</summary>
        private void showNextItem()
        {
            XiaoMing.PlayInFixedTime("Idle", 0, 0);
        }

        /// <summary>The zombies have just been added as targets: auto aim locks on to them.</summary>
        private void LockFirstZombe()
        {
            SetAutoAbsorb(true);
        }
    }
}
