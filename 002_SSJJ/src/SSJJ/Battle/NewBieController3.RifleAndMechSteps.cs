/*
 * Drives the scripted tutorial from the rifle stage through the mech fight to the ending, as
 * coroutines that stage animators, the camera, UI guides, sounds and tweens, with fixed waits
 * between them. step4, step5, Step172 and Step17JJ each set Step and the aim and direction fields
 * that the rest of the controller reads. Control passes on through showNextItem, ShowAttack,
 * StartCoroutine and gotoNextScene. step5 swaps the current hand, gun and fire set to the jjyx
 * objects. Step172 and Step17JJ then park the parent of currentHitAnimator under named scene
 * points, and Step318 plays the final camera shots and leaves the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ.Sound;
using DG.Tweening;
using SSJJ.Render;
using SSJJ.Render.FX;
using Loader;

namespace SSJJ.Battle
{
    public partial class NewBieController3 : MonoBehaviour
    {
        /// <summary>
        /// Plays the rifle intro. It equips the ak47 set and reloads, then runs the camera through
        /// its right and left shots while XiaoMing runs to XMTarget. It pulses the aim, shows the
        /// rotate guide and sets Step to 5. The waits add up to about 9.8s.
        /// </summary>
        private IEnumerator step4()
        {
            SwitchWeapon(ak47Hand, ak47Gun, ak47Fire);
            yield return new WaitForSeconds(0.7f);
            // currentAnimationTimer takes the length of the gun's Reload clip, and both animators
            // then start Reload at time 0.
            currentAnimationTimer = GetAnimationDuartionTimer(currentGun.gameObject, "Reload");
            currentHand.PlayInFixedTime("Reload", 0, 0);
            currentGun.PlayInFixedTime("Reload", 0, 0);
            CameraAnimator.PlayInFixedTime("MoveToRight", 0, 0.0f);
            yield return new WaitForSeconds(0.9f);
            Transform t = GameObject.Find("XMTarget").transform;
            float d = Vector3.Distance(XiaoMing.transform.parent.position, t.position);
            float _t = d / 4.0f / 625.0f;
            // The parent is moved to XiaoMingMovePoint before LookAt and DOMove, so the 4s run
            // starts there. showNextItem fires when that tween completes, about 2s after Speek(5)
            // below, whatever this coroutine is doing by then.
            XiaoMing.transform.parent.position = GameObject.Find("XiaoMingMovePoint").transform.position;
            XiaoMing.PlayInFixedTime("Run", 0, 0);
            XiaoMing.transform.parent.LookAt(t.position);
            XiaoMing.transform.parent.DOMove(t.position, 4.0f).OnComplete(showNextItem);
            yield return new WaitForSeconds(2.0f);
            Speek(5);
            Sindy.PlayInFixedTime("LookAround", 0, 0);

            yield return new WaitForSeconds(0.5f);
            CameraAnimator.PlayInFixedTime("MoveToLeft", 0, 0.0f);
            yield return new WaitForSeconds(3.0f);

            CameraAnimator.PlayInFixedTime("Default", 0, 0.0f);
            yield return new WaitForSeconds(0.2f);
            // The camera animator is switched off only after Default has had 0.2s to apply.
            CameraAnimator.enabled = false;

            initPlayerEntityPositionRotation();

            state = AimState.Normal;
            UI.aim.SetAim(state, AimSize.Medium);

            // updateAim is held false across the 2.5s that cover the pulse and is set true again
            // afterwards.
            updateAim = false;
            Speek(6);
            yield return new WaitForSeconds(0.5f);
            // Six yoyo loops of 0.25s give three grow-and-shrink cycles over 1.5s. Because the
            // loop count is even, the image ends at its starting scale.
            UI.aim.AimImage.transform.DOScale(5, 0.25f).SetLoops(6, LoopType.Yoyo);
            yield return new WaitForSeconds(2.0f);

            updateAim = true;

            AnalyzeManager.SendStatEvent(201);
            Speek(7);
            UI.SetOperationGuildeBackground(true);
            UI.SetRotateGuide(12, true);
            UI.GuideRotateAim.SetActive(true);
            // The player pose is reset a second time, after the aim pulse, just before the rotate
            // guide appears.
            initPlayerEntityPositionRotation();
            currentRotateDirection = 15;
            Scene.SetAimTarget(0);
            Step = 5;
        }

        /// <summary>
        /// Clears the rotate guide. After 0.5s it plays the blast sound, calls
        /// Scene.Step6ZombieFall and shows the danger warning, then gives two Speek lines and ends
        /// in ShowAttack.
        /// </summary>
        private IEnumerator ShowNextItemWithDelay(float delay, UnityEngine.Events.UnityAction action)
        {
            UI.SetOperationGuildeBackground(false);
            UI.SetRotateGuide(0, true);
            UI.GuideRotateAim.SetActive(false);
            currentRotateDirection = 0;
            yield return new WaitForSeconds(0.5f);
            SoundManager.PlayNewBieGunSound("BlastAttack");
            AnalyzeManager.SendStatEvent(202);
            Scene.Step6ZombieFall();
            UI.Danagerous.gameObject.SetActive(true);
            // With -1 loops in Yoyo mode the warning fades out and back in without end, taking
            // 0.5s each way.
            UI.Danagerous.DOFade(0.0f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            Speek(8);
            yield return new WaitForSeconds(1.0f);
            Speek(9);
            ShowAttack();
        }

        /// <summary>
        /// Sets up the mech stage. It resets the boss to 5 lives, places the player at
        /// JiJiaLastPoint and plays the Flying cut, during which the boss turns behind a black
        /// frame. It then equips the jjyx set and enters Step 171.
        /// </summary>
        private IEnumerator step5()
        {
            currentBossLife = 5;
            Scene.Boss.transform.localScale = Vector3.one;
            CameraAnimator.enabled = false;
            cameraFade.color = Color.clear;
            UI.BloodBar.SetActive(false);
            Vector3 mp = GameObject.Find("JiJiaLastPoint").transform.position;
            // The point's height goes into the eye's local y while the player root stays at y 0.
            // For example, a point at (10, 3, 20) puts the player at (10, 0, 20) with the eye 3
            // units up.
            player.position = new Vector3(mp.x, 0, mp.z);
            eye.localPosition = new Vector3(0, mp.y, 0);
            eye.localEulerAngles = new Vector3(27.76f, 0, 0);
            body.localEulerAngles = new Vector3(0, 246.44f, 0);
            initPlayerEntityPositionRotation();

            Speek(171);

            HideAttack();
            AnimSwith = false;
            Flying.gameObject.SetActive(true);
            Flying.PlayInFixedTime("Flying", 0, 0);
            SoundManager.PlayNewBieGunSound("JJYXStartFly");
            yield return new WaitForSeconds(3.0f);
            SoundManager.PlayNewBieGunSound("JJYXFly");
            Boss.SetBool("Breath", false);
            yield return new WaitForSeconds(0.1f);
            Boss.SetTrigger("Trun");
            yield return new WaitForSeconds(1.9f);
            // Snapping to black covers the boss turning to BossLastPoint1 and Flying being hidden.
            // The 0.5s fade back matches the wait below.
            cameraFade.color = Color.black;
            Scene.Boss.transform.parent.eulerAngles = GameObject.Find("BossLastPoint1").transform.eulerAngles;
            Flying.gameObject.SetActive(false);
            cameraFade.DOFade(0, 0.5f);
            Boss.SetBool("Breath", true);
            yield return new WaitForSeconds(0.5f);
            ShowAttack();
            AnimSwith = true;
            currentMoveDirection = 0;
            Step = 171;
            MissileMove.hasDamage = true;
            // The previous hand is disabled before the jjyx set replaces it, so the earlier hand
            // model does not stay visible.
            if (currentHand != null)
            {
                currentHand.gameObject.SetActive(false);
            }
            currentHand = jjyxHand;
            currentGun = jjyxGun;
            currentFire = jjyxFire;
            currentHand.gameObject.SetActive(true);
            CameraAnimator.enabled = false;
            // The boss is placed again at BossLastPoint1 with unit scale, Breath on and
            // IS_LEGS_WALK off.
            Scene.Boss.transform.parent.position = GameObject.Find("BossLastPoint1").transform.position;
            Scene.Boss.transform.parent.eulerAngles = GameObject.Find("BossLastPoint1").transform.eulerAngles;
            Scene.Boss.transform.parent.localScale = Vector3.one;
            Scene.Boss.SetBool("Breath", true);
            Scene.Boss.SetBool("IS_LEGS_WALK", false);
            currentRotateDirection = 15;
            state = AimState.Normal;
            ButtonUI.ButtonFire.SetActive(true);
            yield return null;
        }

        /// <summary>
        /// Runs the boss Attack3 step. It slows the animation while the player is guided left, then
        /// turns the view automatically. After a wait computed from step172MoveLeftTimer, it parks
        /// the boss at BossLastPoint2 and sets step172done.
        /// </summary>
        private IEnumerator Step172()
        {
            Step = 172;
            HideAttack();
            currentHitAnimator.SetBool("Breath", false);
            currentHitAnimator.SetTrigger("Attack3");
            currentHitAnimator.speed = 0.4f;
            currentRotateDirection = 0;
            yield return new WaitForSeconds(0.5f);

            Speek(172);
            yield return new WaitForSeconds(1.2f);
            AnalyzeManager.SendStatEvent(207);
            UI.SetOperationGuildeBackground(true);
            UI.SetMoveGuide(4, true);
            currentMoveDirection = 4;
            currentHitAnimator.speed = 0.1f;
            // step172MoveLeftTimer is zeroed here and read by the two computed waits below. Each
            // wait takes the timer's value at the moment its line runs.
            step172MoveLeftTimer = 0;
            yield return new WaitForSeconds(0.7f);
            shouldMoveToLeft = true;
            // With the timer still at 0 this wait is 0.7s; at 0.3 it is 0.4s.
            yield return new WaitForSeconds(0.7f - step172MoveLeftTimer);

            shouldAutoRoate = true;
            currentHitAnimator.speed = 0.7f;
            UI.SetOperationGuildeBackground(false);
            UI.SetMoveGuide(0, true);
            currentMoveDirection = 0;
            currentRotateDirection = 0;
            // While shouldAutoRoate is set, body and eye are tweened to yaw 45.5 over 2s, and the
            // flag is cleared when the wait ends.
            body.DORotate(new Vector3(0, 45.5f, 0), 2.0f);
            eye.DORotate(new Vector3(37.2f, 45.5f, 0), 2.0f);
            yield return new WaitForSeconds(2.0f);

            shouldAutoRoate = false;
            ShowAttack();
            // With the timer at 0 this wait is 0.18 / 0.7, about 0.26s; at 0.5 it is 0.23 / 0.7,
            // about 0.33s.
            yield return new WaitForSeconds(((0.32000008f + step172MoveLeftTimer * 0.1f) - 0.14f) / 0.7f);
            currentHitAnimator.SetBool("Breath", true);
            // The animator's parent is moved under BossLastPoint2 and zeroed, so it takes that
            // point's pose before the 0.25s turn to local yaw -18.
            currentHitAnimator.transform.parent.parent = GameObject.Find("BossLastPoint2").transform;
            currentHitAnimator.transform.parent.localPosition = Vector3.zero;
            currentHitAnimator.transform.parent.localRotation = Quaternion.identity;
            currentHitAnimator.transform.parent.DOLocalRotate(new Vector3(0, -18, 0), 0.25f);
            step172done = true;
        }

        /// <summary>
        /// Runs the missile step. It lands the boss attack and shows the missile guide and button,
        /// then waits up to 3s for toNormal. It fires, shows an explosion effect, moves the boss to
        /// BossLastPoint3 and starts Step318.
        /// </summary>
        private IEnumerator Step17JJ()
        {
            Step = 173;


            HideAttack();
            currentHitAnimator.SetBool("Breath", false);
            currentHitAnimator.SetTrigger("Attack3Land");
            currentHitAnimator.speed = 0.8f;
            yield return new WaitForSeconds(1f);
            Speek(173);

            UI.GuideMissileFire.SetActive(true);
            ButtonUI.ButtonJJAttack.SetActive(true);
            // AddListener adds JJFire again each time this runs. Both the button and the direct
            // call below go to JJFire.
            ButtonUI.ButtonJJAttack.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(JJFire);



            currentHitAnimator.speed = 0.1f;
            float T = 0;
            // T grows by Time.deltaTime each pass, so the loop ends after about 3s or at the first
            // check that finds toNormal set. JJFire runs below either way.
            while (T < 3.0f && !toNormal)
            {
                T += Time.deltaTime;
                yield return new WaitForSeconds(Time.deltaTime);
            }
            JJFire();
            yield return new WaitForSeconds(0.2f);
            // The effect appears only if missile_17_3 is set by this point, and it is destroyed
            // after 0.6s.
            if (missile_17_3 != null)
            {
                SoundManager.PlayNewBieGunSound("MissileExplode");
                GameObject fx = Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio", "Death_Hit"), missile_17_3.transform.position, Quaternion.identity) as GameObject;
                GameObject.Destroy(fx, 0.6f);
            }
            currentHitAnimator.speed = 0.8f;
            // The wait shrinks with the time spent in the loop. T = 0.5 gives 1.067 / 0.8, about
            // 1.33s. Once T passes about 1.567 the length is zero or below, so the wait gives no
            // real delay.
            yield return new WaitForSeconds((1 + 0.5670002f - T) / 0.8f);
            currentHitAnimator.SetBool("Breath", true);
            currentHitAnimator.transform.parent.parent = GameObject.Find("BossLastPoint3").transform;
            currentHitAnimator.transform.parent.localPosition = Vector3.zero;
            currentHitAnimator.transform.parent.localRotation = Quaternion.identity;
            // After parking at BossLastPoint3, the boss parent turns to face the player's
            // position.
            currentHitAnimator.transform.parent.LookAt(player.position);
            StartCoroutine(Step318());
        }
        /// <summary>
        /// Plays the ending. The mech goes to JiJiaFallPoint and the boss to BossLastPoint3 in its
        /// dying pose, and the mech drops while the final camera drifts. The view then cuts to
        /// FinalCameraPoint, plays Speek(19) and leaves the scene 4s later.
        /// </summary>
        private IEnumerator Step318()
        {
            UI.BloodBar.SetActive(false);
            AnimSwith = false;

            cameraFade.color = Color.clear;

            UI.HideHeadPanel();

            Scene.MechaAnimator.SetTrigger("StandUpDone");



            Scene.Mecha.transform.position = GameObject.Find("JiJiaFallPoint").transform.position;
            Scene.Mecha.transform.rotation = GameObject.Find("JiJiaFallPoint").transform.rotation;
            Scene.FinalCamera.gameObject.SetActive(true);
            Scene.Boss.transform.parent.position = GameObject.Find("BossLastPoint3").transform.position;
            Scene.Boss.transform.parent.rotation = GameObject.Find("BossLastPoint3").transform.rotation;
            Scene.Boss.SetBool("Breath", false);
            Scene.Boss.SetBool("IS_LEGS_DIE", true);
            SoundManager.PlayNewBieGunSound("BossDie");
            // Both camera tweens carry id 199 so that DOTween.Kill(199) stops them together. The Z
            // move runs for 20s and the Y drop for 3s, so only the Z move is still running when
            // the kill comes at 3.5s.
            Scene.FinalCamera.transform.DOMoveZ((Scene.FinalCamera.transform.position + (Scene.FinalCamera.transform.forward * 100)).z, 20f).SetEase(Ease.Linear).SetId(199);

            Scene.FinalCamera.transform.DOMoveY((Scene.FinalCamera.transform.position - Scene.FinalCamera.transform.up * 400).y, 3.0f).SetEase(Ease.OutCubic).SetId(199);

            // The mech sinks 580 units along its own up axis in 2s and gets the Land trigger when
            // that tween completes, 1s after the JJYXLanded sound.
            Scene.Mecha.transform.DOMove(Scene.Mecha.transform.position - Scene.Mecha.transform.up * 580, 2.0f).SetEase(Ease.OutCubic).OnComplete(delegate ()
            {
                Scene.MechaAnimator.SetTrigger("Land");
            });
            yield return new WaitForSeconds(1.0f);
            SoundManager.PlayNewBieGunSound("JJYXLanded");
            Scene.FlyEffect.SetActive(false);
            yield return new WaitForSeconds(2.5f);

            cameraFade.color = Color.black;
            cameraFade.DOFade(0, 0.5f);
            // Killing id 199 first stops the running Z tween from writing the camera position once
            // it is moved to FinalCameraPoint. The new 10s forward move reuses id 199.
            DOTween.Kill(199);
            Scene.FinalCamera.transform.position = GameObject.Find("FinalCameraPoint").transform.position;
            Scene.FinalCamera.transform.rotation = GameObject.Find("FinalCameraPoint").transform.rotation;
            Scene.FinalCamera.transform.DOMove(Scene.FinalCamera.transform.position + (Scene.FinalCamera.transform.forward * 140), 10f).SetEase(Ease.Linear).SetId(199);
            Speek(19);
            shoudUpdate = false;
            yield return new WaitForSeconds(4.0f);
            AnalyzeManager.SendStatEvent(210);
            UserCmdManager.Instance.Reset();
            gotoNextScene();
            Debug.Log("Go To Lobby");
        }

        /// <summary>
        /// Snaps to black, resets the camera animator to Default and fades back in over 0.5s. A
        /// caller that yields on this coroutine resumes once the fade has run.
        /// </summary>
        private IEnumerator FadeInDefaultCamera()
        {
            cameraFade.color = Color.black;
            CameraAnimator.PlayInFixedTime("Default", 0, 0.0f);
            cameraFade.DOFade(0, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
