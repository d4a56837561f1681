/*
 * Coroutines that script a timed tutorial sequence. Each step writes the shared Step field,
 * toggles guide UI and scene objects, moves the camera or player, waits fixed delays, and then
 * starts the next coroutine. Steps that wait for player input are gated by WaitToNextStep, which
 * holds until Step equals a given value. Movement and aiming are driven through the shared fields
 * currentMoveDirection, currentRotateDirection, AnimSwith and state. Whenever the body or eye
 * transform is turned by hand, the view yaw and pitch in MyPlayerManager and UserCmdManager are
 * rewritten to match.
 */
using DG.Tweening;
using Loader; 
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Render.FX;
using SSJJ.Sound;
using SSJJ.UI;
using SSJJ.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    public partial class NewBieController3 : MonoBehaviour
    {
        /// <summary>
        /// Waits one second, sets Step to 7 (not 207), shows the hand and movement guides, faces
        /// the player at a fixed heading, and then hands over to Step208 through SkipToNextStep
        /// with the value 8.
        /// </summary>
        IEnumerator Step207()
        {
            yield return new WaitForSeconds(1f);
            Step = 7;
            XiaoMing.transform.parent.eulerAngles = new Vector3(0, 320, 0);
            Speek(200);
            yield return new WaitForSeconds(0.5f);
            currentHand.gameObject.SetActive(true);
            SDMovePart1();
            yield return StartCoroutine(WaitToDo(1.5f, () =>
            {
                UI.SetOperationGuildeBackground(true);
                UI.SetMoveGuide(1, true);
                UI.SetRotateGuide(0, true);
            }));
            Speek(201);
            currentMoveDirection = 1;
            Scene.ShowArrow1();
            UI.GuideMoveToUp.SetActive(true);
            body.transform.localEulerAngles = new Vector3(0, 336, 0);
            // The Unity yaw of 336 is converted to the game's yaw convention and wrapped by
            // makeAngleInRange. That value is then copied into UserCmdManager, so the entity, the
            // command state and the body transform all hold the same heading.
            MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(336f));
            UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
            // The camera yaw in the last user command is stored scaled by 100; for example, a yaw
            // of 12.5 is written as 1250.0.
            UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100d;
            eye.transform.localEulerAngles = new Vector3(0, 0, 0);
            // Pitch is synced the same way as yaw, from a level eye rotation of 0.
            MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(0f));
            UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
            UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100d;
            yield return StartCoroutine(SkipToNextStep(8, () => StartCoroutine(Step208())));
        }

        /// <summary>
        /// Clears all movement, rotation and guide state and hides the hand, then plays the zombie
        /// fall. The waits add up to 2.2 seconds (0.7 + 0.9 + 0.1 + 0.5) before Step300 starts.
        /// </summary>
        IEnumerator BeforeStep300()
        {
            currentMoveDirection = 0;
            currentRotateDirection = 0;

            Scene.HideArrow1();
            ButtonUI.ButtonFire.SetActive(false);
            UI.SetMoveGuide(0, true);
            UI.SetOperationGuildeBackground(false);
            UI.GuideMoveToUp.SetActive(false);
            UI.GuidePreciseFire.SetActive(false);
            AnimSwith = false;
            currentHand.gameObject.SetActive(false);
            UI.HideHeadPanel();
            Speek(300);

            yield return new WaitForSeconds(0.7f);

            // Started without a yield, so the fall animation runs alongside the timer below rather
            // than blocking it.
            StartCoroutine(Scene.Step8ZombieFall());

            yield return new WaitForSeconds(0.9f);
            Step8ZombieMove();

            yield return new WaitForSeconds(0.1f);
            Speek(301);

            UI.ShowHeadPanel();
            yield return new WaitForSeconds(0.5f);

            // Started rather than yielded, so this coroutine ends at once and Step300 runs on its
            // own.
            StartCoroutine(Step300());
        }

        /// <summary>
        /// Stops player control and attacks, waits 1.5 seconds, and plays the boss landing: zombies
        /// are revived and reset, the boss arrives with a mecha shake, and then it attacks. The
        /// last step hands over to XMBeHit.
        /// </summary>
        IEnumerator Step214()
        {
            Step = 214;
            currentMoveDirection = 0;
            currentRotateDirection = 0;
            AnimSwith = false;
            HideAttack();
            yield return new WaitForSeconds(1.5f);
            currentHand.gameObject.SetActive(false);
            UI.HideHeadPanel();
            Boss.transform.localScale = Vector3.one;
            Boss.gameObject.SetActive(false);
            Sindy.gameObject.SetActive(false);
            Scene.SetBossFallActive(true);

            Speek(206);
            // Reaches the object through child indexes, so this depends on the Boss hierarchy
            // keeping that child order.
            Boss.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);

            Scene.BossLandEffect.SetActive(true);
            yield return new WaitForSeconds(0.8f);

            // Zombies are revived first, then reset, then sent to arrive; ResetZombies sits
            // between the two scene calls.
            Scene.step14ReliveZombies();
            ResetZombies();
            Scene.Step14ZombiesArrive();
            yield return new WaitForSeconds(1.233f);
            Scene.BossLandEffect.SetActive(false);
            Scene.SetBossFallActive(false);

            Step214ZombieMove();
            Scene.Step14BossArrive("BossFallPos");
            Boss.gameObject.SetActive(true);
            Boss.SetBool("Breath", true);

            // The mecha animator's parent is hidden for the 2.8 second shake and restored
            // afterwards, so only one of the two mecha objects shows at a time.
            Scene.MechaAnimator.transform.parent.gameObject.SetActive(false);
            Scene.MechaShake.SetActive(true);
            Scene.MechaShakeEffect.SetTrigger("Flash");
            yield return new WaitForSeconds(2.8f);

            Scene.MechaShake.SetActive(false);
            Scene.MechaAnimator.transform.parent.gameObject.SetActive(true);
            Boss.SetBool("Breath", false);
            Boss.SetTrigger("NEWBIE_ATTACK");
            // Not yielded, so Step214 ends while XMBeHit carries on.
            StartCoroutine(XMBeHit());
        }

        /// <summary>
        /// Swaps XiaoMing for the hit version, plays three lines with short gaps, and clears the
        /// screen after 3.3 seconds. It then restores XiaoMing, runs the XMAction camera animation
        /// for three seconds, and starts Step215 with the zombies shown and moving.
        /// </summary>
        IEnumerator XMBeHit()
        {
            XiaoMing.transform.parent.gameObject.SetActive(false);
            Scene.SetXMBeHitActive(true);

            yield return new WaitForSeconds(1.5f);
            Sindy.gameObject.SetActive(true);
            Sindy.PlayInFixedTime("Idle", 0, 0);
            Speek(205);
            yield return new WaitForSeconds(0.5f);
            Speek(207);
            yield return new WaitForSeconds(0.7f);
            Speek(208);
            Scene.SwitchElectronicScreen(-1);
            yield return new WaitForSeconds(3.3f);
            Scene.ElectronicScreen.SetActive(false);
            Scene.SetXMBeHitActive(false);
            XiaoMing.transform.parent.gameObject.SetActive(true);
            SetBossAndXMPosition();
            XMAction();

            // The camera animator stays enabled here; BeforeStep302 turns it off after its fade.
            CameraAnimator.enabled = true;
            body.transform.eulerAngles = new Vector3(0, 330, 0);
            CameraAnimator.PlayInFixedTime("XMAction", 0, 0);
            yield return new WaitForSeconds(3f);
            ShowZombies(true);
            SetZombiesPosAndMove();
            SDAction();
            StartCoroutine(Step215());
        }

        /// <summary>
        /// Sets the heading to 336 and syncs yaw as in Step207, fades, and disables the camera
        /// animator. After 3.2 seconds of waits it shows the move guides and arrow 2, then starts
        /// Step302.
        /// </summary>
        IEnumerator BeforeStep302()
        {
            body.transform.eulerAngles = new Vector3(0, 336, 0);
            MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(336f));
            UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
            UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100d;
            yield return StartCoroutine(Fade());
            CameraAnimator.enabled = false;

            yield return new WaitForSeconds(1.2f);

            Speek(204);

            yield return new WaitForSeconds(2f);

            UI.SetOperationGuildeBackground(true);
            UI.SetRotateGuide(0, true);
            UI.SetMoveGuide(1, true);
            currentMoveDirection = 1;
            UI.GuideMoveToUp.SetActive(true);
            Scene.ShowArrow2();

            UI.ShowHeadPanel();

            StartCoroutine(Step302());
        }

        /// <summary>
        /// Checks Step once per frame and calls ondone as soon as it equals nextStep. If Step
        /// already matches, ondone runs straight away. Only exact equality releases the loop, so
        /// the wait lasts until Step holds that value.
        /// </summary>
        IEnumerator WaitToNextStep(int nextStep, Action ondone)
        {
            while (Step != nextStep)
                yield return null;
            ondone();
        }

        /// <summary>
        /// Waits two seconds, runs RotateRight to completion, and then waits for Step to reach 301
        /// before starting Step301.
        /// </summary>
        IEnumerator BeforeStep301()
        {
            InitCtrl();
            yield return new WaitForSeconds(2f);
            yield return StartCoroutine(RotateRight());
            // The IEnumerator is yielded directly, without StartCoroutine, and Unity runs it as a
            // nested coroutine.
            yield return WaitToNextStep(301, () => StartCoroutine(Step301()));
        }

        /// <summary>
        /// Does all its setup in one frame and never waits; yield break is there only so it can be
        /// started as a coroutine.
        /// </summary>
        IEnumerator Step300() //协程300
        {
            Step = 300;
            AnimSwith = true;
            state = AimState.Normal;
            currentHand.gameObject.SetActive(true);
            Scene.lock1.SetActive(true);
            Scene.lock2.SetActive(true);
            Scene.lock3.SetActive(true);
            currentRotateDirection = 15;
            Speek(302);
            UI.GuideRotateAimTarget.SetActive(true);
            UI.SetOperationGuildeBackground(true);
            UI.SetRotateGuide(8, true);
            yield break;
        }

        /// <summary>
        /// Shows the fire button after 0.2 seconds, registers the three zombies as enemies, and
        /// turns on auto-absorb.
        /// </summary>
        IEnumerator Step301() //协程301
        {
            Step = 301;
            yield return new WaitForSeconds(0.2f);
            ButtonUI.ButtonFire.SetActive(true);
            HideRotateRight();
            Speek(303);
            ShowAttack();
            AddEnemy(Scene.Zombie1.transform);
            AddEnemy(Scene.Zombie2.transform);
            AddEnemy(Scene.Zombie3.transform);

            SetAutoAbsorb(true);
        }

        /// <summary>
        /// Enables movement toward StandPoint2. Everything in the lambda waits until Step equals
        /// 303.
        /// </summary>
        IEnumerator Step302() //协程302
        {
            Step = 302;
            AnimSwith = true;
            currentHand.gameObject.SetActive(true);
            currentMoveDirection = 1;
            currentRotateDirection = 0;
            Scene.StandPoint2.SetActive(true);
            // Locks and enemies are registered only at this point. The lambda then starts Step303,
            // which writes 303 to Step again.
            yield return WaitToNextStep(303, () =>
            {
                Scene.lock0.SetActive(true);
                Scene.lock1.SetActive(true);
                Scene.lock2.SetActive(true);
                Scene.lock3.SetActive(true);
                Scene.lock4.SetActive(true);
                AddEnemy(Scene.Zombie1.transform);
                AddEnemy(Scene.Zombie2.transform);
                AddEnemy(Scene.Zombie3.transform);
                AddEnemy(Scene.Zombie4.transform);
                AddEnemy(Scene.Step6Zombie.transform);
                UI.SetMoveGuide(0, true);
                UI.SetOperationGuildeBackground(false);
                Scene.Arrow1.SetActive(false);
                Scene.ShowArrow3();
                LockFirstZombe();
                StartCoroutine(Step303());
            });
        }

        /// <summary>
        /// Removes control and guides, plays the mecha stand-up through a third camera for six
        /// seconds, then sends the zombies running. After that it puts the player at StandPoint3
        /// with the mecha weapon and gives a four second rotate animation before re-registering the
        /// enemies.
        /// </summary>
        IEnumerator Step303() //协程303
        {
            Step = 303;
            Speek(304);
            CameraFade(0.5f);
            UI.SetOperationGuildeBackground(false);
            UI.SetMoveGuide(0, true);
            UI.GuidePreciseFire.SetActive(false);
            ButtonUI.ButtonFire.SetActive(false);
            UI.GuideMoveToUp.SetActive(false);
            Scene.StandPoint2.SetActive(false);
            Scene.HideArrow2();
            state = AimState.None;
            currentMoveDirection = currentRotateDirection = 0;
            SoundManager.PlayNewBieGunSound("JJYXStand");
            UI.HideHeadPanel();
            AnimSwith = false;
            SetThirdCamera(Scene.MechaCamera.transform);
            ShowThirdCamera();
            Scene.MechaAnimator.SetTrigger("StandUp");
            Scene.MechaEffect.SetTrigger("EyeBlink");
            yield return new WaitForSeconds(6f);
            ZombiesStartRun();
            AnalyzeManager.SendStatEvent(205);
            UI.JJYXUI.SetActive(true);

            state = AimState.None;
            UI.AimAwpUI.SetActive(false);
            AnimSwith = true;
            state = AimState.Normal;
            Scene.Mecha.gameObject.SetActive(false);
            player.transform.position = Scene.StandPoint3.transform.position;
            body.transform.eulerAngles = new Vector3(0f, 180, 0);
            UI.ShowHeadPanel();
            UI.EnterJJ();
            initPlayerEntityPositionRotation();
            SwitchWeapon(jjyxHand, jjyxGun, jjyxFire);
            HideThirdCamera();
            CameraAnimator.enabled = true;
            CameraAnimator.PlayInFixedTime("JJYXRotate", 0, 0);
            SoundManager.PlayNewBieGunSound("JJYXRotate");
            yield return new WaitForSeconds(4f);
            // Locks and enemies are registered again here, after the camera animation, with the
            // same five zombies as in Step302.
            Scene.lock0.SetActive(true);
            Scene.lock1.SetActive(true);
            Scene.lock2.SetActive(true);
            Scene.lock3.SetActive(true);
            Scene.lock4.SetActive(true);
            AddEnemy(Scene.Zombie1.transform);
            AddEnemy(Scene.Zombie2.transform);
            AddEnemy(Scene.Zombie3.transform);
            AddEnemy(Scene.Zombie4.transform);
            AddEnemy(Scene.Step6Zombie.transform);
            // The camera animator is turned off so player rotation can drive the view again.
            CameraAnimator.enabled = false;
            CameraFade(0.3f);

            yield return new WaitForSeconds(0.3f);
            ShowAttack();
            currentRotateDirection = 15;
            // Set after the rotate speed is restored, ahead of the wait for step 304.
            restrict303Yaw = true;
            Speek(309);
            // The precise-fire and rotate guides appear only once Step reaches 304.
            yield return WaitToNextStep(304, () =>
            {
                UI.SetOperationGuildeBackground(true);
                UI.GuidePreciseFire.SetActive(true);
                ButtonUI.ButtonFire.SetActive(true);
                UI.SetRotateGuide(8, true);
                UI.GuideMoveToUp.SetActive(true);
            });
        }
    }
}
