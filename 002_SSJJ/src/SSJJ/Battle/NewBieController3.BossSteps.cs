using System;
using System.Collections;
using DG.Tweening;
using Loader;
using SSJJ.Sound;
using UnityEngine;

namespace SSJJ.Battle
{
    public partial class NewBieController3 : MonoBehaviour
    {
        public enum ZombieState
        {
            MoveToXM,
            ToPlayer,
            Attack
        }

        /// <summary>
        /// Each frame closes half the gap between timeScale and 0.01, so 1 becomes 0.505, then
        /// 0.2575, then about 0.134, then about 0.072, and the loop stops once the value is at or
        /// below 0.1.
        /// </summary>
        private IEnumerator Step319()
        {
            while (timeScale > 0.1f)
            {
                timeScale = Mathf.Lerp(timeScale, 0.01f, 0.5f);
                yield return null;
            }
        }

        private IEnumerator Step319_1()
        {
            UI.JJYXUI.SetActive(false);
            UI.GuideFinalSkill.SetActive(false);
            CameraFade(1f);
            UnityEngine.Object.Destroy(Scene.SkillEffectGo);
            Scene.Mecha.transform.position = Scene.StandPoint5.transform.position;
            Scene.Mecha.transform.localRotation = Quaternion.Euler(0, 58.5f, 0);
            Scene.Mecha.gameObject.SetActive(true);
            UI.BloodBar.SetActive(false);
            // Resets the slow motion left by Step319 so the barrage runs at normal speed.
            timeScale = 1;
            Scene.MechaAnimator.SetTrigger("FinalSkill");
            SetThirdCamera(Scene.MechaCamera.transform);
            Scene.MechaEffect.SetTrigger("HighLight");
            UI.HideHeadPanel();
            ShowThirdCamera();
            SoundManager.PlayNewBieSound("JJYXSound3");
            yield return new WaitForSeconds(1.2f);
            Scene.FlyEffect.SetActive(true);
            Scene.GenerateMissiles();
            // currentBossLife stays 3 only while the barrage runs and is set to 0 once it ends.
            this.currentBossLife = 3;
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(0.2f);
                // The int overload of Random.Range excludes the upper bound, so randNum is 2 to 4
                // and each tick fires 4 to 8 missiles.
                int randNum = UnityEngine.Random.Range(2, 5);
                for (int j = 0; j < randNum; j++)
                {
                    this.Scene.RandomGenerateMissile();
                    this.Scene.RandomGenerateMissile();
                }

                var key = "boss";
                // Across the ten ticks, 0.2 s apart, the boss takes a hit on ticks 3 and 6 with 0
                // as the third argument, and on tick 9 with 1.
                if (i == 3)
                {
                    this.SetBloodData(key, (int)this.CurrentHp[key], 0, (int)this.MaxHp[key], key);
                    Scene.Boss.SetTrigger("TRIGGER_TORSO_HIT");
                }
                if (i == 6)
                {
                    this.SetBloodData(key, (int)this.CurrentHp[key], 0, (int)this.MaxHp[key], key);
                    Scene.Boss.SetTrigger("TRIGGER_TORSO_HIT");
                }
                if (i == 9)
                {
                    this.SetBloodData(key, (int)this.CurrentHp[key], 1, (int)this.MaxHp[key], key);
                    Scene.Boss.SetTrigger("TRIGGER_TORSO_HIT");
                }
            }
            this.currentBossLife = 0;

            AnalyzeManager.SendStatEvent(209);
            Scene.MechaAnimator.SetTrigger("SkillDone");
            Scene.Boss.SetBool("IS_LEGS_DIE", true);
            yield return new WaitForSeconds(2f);
            HideThirdCamera();
            CameraFade(.5f);
            // Step19 starts only after the boss death pose has had 2 seconds to play.
            this.StartCoroutine(this.Step19());
        }

        private IEnumerator Step17()
        {
            yield return new WaitForSeconds(3f);
            StartCoroutine(Step17_1());
        }

        private IEnumerator Step318_1()
        {
            Step = 318;
            HideAttack();
            Scene.Boss.SetBool("Breath", false);
            SoundManager.PlayNewBieSound("BossRoar");
            Scene.Boss.SetTrigger("IS_LEGS_SKILL3");
            SoundManager.PlayNewBieGunSound("BossRoar");
            yield return new WaitForSeconds(2f);
            Scene.ShowBossSkill();
            // GenarateBossSkill runs alongside this coroutine; its waits are not held up by it.
            StartCoroutine(GenarateBossSkill());
            yield return new WaitForSeconds(1f);
            UI.JJYXUI.GetComponent<Animator>().enabled = false;
            // waitTime marks when the final-skill prompt begins.
            waitTime = DateTime.Now;
            SoundManager.PlayNewBieSound("SindySound16");
            UI.SetEnergy(100);
            yield return new WaitForSeconds(0.5f);
            UI.JJYXEnergy.gameObject.SetActive(false);
            UI.FinalButton.gameObject.SetActive(true);
            UI.GuideFinalSkill.SetActive(true);
            Scene.ShowFinalSkillEffect();

            // Step319 is started by the callback handed to WaitToNextStep for step 319, not
            // directly here.
            yield return WaitToNextStep(319, new Action(() =>
            {
                StartCoroutine(Step319());
            }));
        }

        private IEnumerator Step17_2()
        {
            isXinDiMove = true;
            XinDiMoveCount++;
            // The target is 100 units behind StandPoint3, opposite the point XiaoMing heads to in
            // Step17_3.
            Vector3 xindiEndPos = Scene.StandPoint3.transform.position + Scene.StandPoint3.transform.forward * -100f;
            Vector3 xindiCurrentPos = Scene.sindy.transform.parent.position;
            DOTween.Kill(Sindy);
            SDCanAttack = false;
            XiaoMing.SetFloat("Speed", 1);

            Sindy.PlayInFixedTime("Run");

            if (!isXiaoMingMove)
                Speek(305);
            // The parent moves 10 units per frame, not scaled by time, and stops within 50 units
            // of the target. The distance test uses the position read before each frame's move.
            while (Vector3.Distance(xindiEndPos, xindiCurrentPos) > 50f)
            {
                Scene.sindy.transform.parent.LookAt(xindiEndPos);
                xindiCurrentPos = Scene.sindy.transform.parent.position;
                Scene.sindy.transform.parent.position += ((xindiEndPos - xindiCurrentPos).normalized * 10f);
                yield return null;
            }
            // Before Sindy is hidden, she is turned to face far ahead along the player's forward
            // direction.
            Sindy.transform.LookAt(player.position + player.forward * 1000);
            Sindy.PlayInFixedTime("Idle");
            Sindy.gameObject.SetActive(false);
        }

        private IEnumerator Step17_3()
        {
            isXiaoMingMove = true;
            XiaoMingMoveCount++;
            Scene.Boss.transform.parent.transform.LookAt(player.position);
            Vector3 xindiEndPos = Scene.StandPoint3.transform.position + Scene.StandPoint3.transform.forward * 100f;
            Vector3 xindiCurrentPos = Scene.xiaoming.transform.parent.position;
            DOTween.Kill(XiaoMing);
            XMCanAttack = false;
            XiaoMing.SetFloat("Speed", 1);
            XiaoMing.PlayInFixedTime("Run");
            // The boss is put in its breathing state and blocked from attacking while XiaoMing
            // runs off.
            Scene.Boss.SetBool("Breath", true);
            BossCanAttack = false;
            Speek(306);
            while (Vector3.Distance(xindiEndPos, xindiCurrentPos) > 50f)
            {
                XiaoMing.transform.parent.LookAt(xindiEndPos);
                xindiCurrentPos = Scene.xiaoming.transform.parent.position;
                Scene.xiaoming.transform.parent.position += ((xindiEndPos - xindiCurrentPos).normalized * 10f);
                yield return null;
            }
            XiaoMing.gameObject.SetActive(false);
            XiaoMing.PlayInFixedTime("Idle");
            XiaoMing.transform.LookAt(player.position + player.forward * 1000);
        }
    }
}
