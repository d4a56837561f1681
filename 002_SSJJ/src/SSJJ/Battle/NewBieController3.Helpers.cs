/*
 * Helper half of a tutorial battle controller. UpdateAim casts a ray from the screen centre to set
 * the aim state and remember the aimed animator, and ShowDamage, HitEffect and the blood-bar code
 * then read that animator. DrawBloodBar looks up start, end and max HP by entity id and drives an
 * iTween value tween. Its UpdateBloodBar callback resizes the bar and, when a boss reaches zero,
 * takes a life and may start later tutorial coroutines depending on Step. Other helpers build the
 * first-person weapon and camera, wait for a tap or a countdown, move Sindy and the zombies with
 * DOTween, and choose the Login or Lobby scene on exit.
 */
using DG.Tweening;
using Loader;
using SSJJ.Battle;
using SSJJ.Data;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Render.FX;
using SSJJ.Scene;
using SSJJ.Server;
using SSJJ.Sound;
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
        /// Builds a floating damage event for the aimed animator and hands it to DemageManager. The
        /// damage is currentHitNum times 111, so three hits show 333. World x feeds X and world z
        /// feeds Y. ID is bumped afterwards so the next event gets a new id.
        /// </summary>
        private void ShowDamage()
        {
            ShowDamageEventEntity entity = new ShowDamageEventEntity();
            entity.ID = ID;
            entity.Damage = currentHitNum * 111;
            entity.X = currentHitAnimator.transform.position.x;
            entity.Y = currentHitAnimator.transform.position.z;

            // Boss targets get a larger vertical lift for the number than other targets: Z ends as
            // world y plus 500 for a boss, against y plus 250 otherwise.
            if (currentHitAnimator.name.StartsWith("boss"))
            {
                entity.Z = currentHitAnimator.transform.position.x - 200;
                entity.Z = currentHitAnimator.transform.position.y + 500;
            }
            else
            {
                entity.Z = currentHitAnimator.transform.position.y + 250;
            }

            DemageManager.Instance.ProcessLocalEntity(entity);
            ID++;
        }

        /// <summary>
        /// Spawns the impact prefab at the last raycast hit point unless the jjyx hand is equipped,
        /// and destroys it after 0.6 seconds. It then fires the torso hit trigger on the tracked
        /// animator. currentHitPosition comes from UpdateAim, so it reflects the latest enemy hit.
        /// </summary>
        private void HitEffect()
        {
            if (currentHand != jjyxHand)
            {
                var go = Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio", "Death_Hit"), currentHitPosition, Quaternion.identity) as GameObject;
                Destroy(go, 0.6f);
            }

            if (currentHitAnimator != null)
            {
                currentHitAnimator.SetTrigger("TRIGGER_TORSO_HIT");
            }
        }

        /// <summary>
        /// Casts a ray from the screen centre each call to set AimState. A hit on an Enemy-layer
        /// collider gives Target and a miss gives Normal. A missing player entity or main camera,
        /// AnimSwith being false, or an inactive hand gives None. On a target hit it also records
        /// the bone name, hit point and animator used by ShowDamage, HitEffect and the blood bar.
        /// </summary>
        public void UpdateAim()
        {
            if (!updateAim)
                return;

            // Bails out with None so the crosshair is hidden while the player entity or camera is
            // not ready.
            if (MyPlayerManager.Instance.MyEntity == null || Camera.main == null || !AnimSwith)
            {
                state = AimState.None;
                UI.aim.SetAim(state, size);
                return;
            }

            var ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
            var hit1 = false;
            // The mask leaves out only the Friend layer, so friendly colliders never block the
            // ray. Trigger colliders are ignored and the range is 20000 units.
            if (Physics.Raycast(ray, out hit, 20000, ~(1 << LayerMask.NameToLayer("Friend")),
                QueryTriggerInteraction.Ignore))
            {
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
                {
                    // If the wall check reports a hit, the method returns without changing state
                    // or the crosshair, so the previous aim state stays on screen.
                    if (CollisionUtility.HasHitTheWallInIos(ray.origin, ray.direction, ref hit, 10000f))
                        return;
                    
                    state = AimState.Target;
                    hit1 = true;
                    currentHitBone = hit.collider.name;
                    currentHitPosition = hit.point;

                    // Animators are matched by the name of the first child of each collider's
                    // root, so hitting another bone of the same enemy keeps the cached animator. A
                    // root child without an Animator leaves the old one in place.
                    if ((currentHitAnimator == null) ||
                        !currentHitAnimator.transform.root.GetChild(0).name.Equals(
                            hit.collider.transform.root.GetChild(0).name))
                    {
                        var animator = hit.collider.transform.root.GetChild(0).GetComponent<Animator>();
                        if (animator != null)
                        {
                            currentHitAnimator = animator;
                        }
                    }
                }
            }

            // None is sticky here: a miss only downgrades Target to Normal, and only a later
            // Target hit moves the state away from None.
            if (!hit1 && state != AimState.None)
                state = AimState.Normal;

            // A missing or hidden hand forces None whatever the raycast found.
            if (currentHand == null || !currentHand.gameObject.activeSelf)
                state = AimState.None;


            // The jjyx gun drives its own crosshair widget; any other gun uses the shared aim
            // widget with the current size.
            if (currentGun != null && currentGun == jjyxGun)
            {
                // During step 303, once XinDi has moved (nonzero and not 100) and XiaoMing has
                // not, aiming at a target shows the attack prompt. The GuidePreciseFire check
                // stops it from retriggering while that guide is visible.
                if (Step == 303 && XinDiMoveCount != 0 && XiaoMingMoveCount == 0 && state == AimState.Target && XinDiMoveCount != 100)
                {
                    if (!UI.GuidePreciseFire.activeSelf)
                    {
                        ShowAttack(); 
                        UI.SetOperationGuildeBackground(false);
                        UI.SetRotateGuide(0, true);
                    }
                }

                UI.SetJJYXAim(state);
            }
            else
            {
                UI.aim.SetAim(state, size);
            }
        }


        /// <summary>
        /// Plays the voice line for entry id in SpeekUI and shows its text for a duration. A
        /// nonzero Time in the data sets the duration and the sound is still started. Otherwise the
        /// duration is whatever PlayNewBieSound returns. With neither a time nor a voice, the text
        /// is shown with interval 0, and action is passed on to SetVoiceText.
        /// </summary>
        public void Speek(int id, Action action = null)
        {
          
            var speekData = SpeekUI[id];
            // A missing entry is logged and the call ends, so action is not invoked in that case.
            if (speekData == null)
            {
                Debug.LogError("Voice Data is null");
                return;
            }

            var interval1 = 0f;
            if (!(speekData.Time).Equals(0))
            {
                interval1 = speekData.Time;
                SoundManager.PlayNewBieSound(speekData.Voice, 0);
            }
            else if (!string.IsNullOrEmpty(speekData.Voice))
            {
                interval1 = SoundManager.PlayNewBieSound(speekData.Voice, 0);
            }
            UI.SetVoiceText(speekData.Text, interval1, speekData.ShowMask, action);
        }

        /// <summary>
        /// Reads from, to and max HP for entityId out of the From, To and MaxHp tables, cast to
        /// int, and animates the bar. For the same entity as the last call, it continues from
        /// currentValue, the value the running tween last reached, so rapid hits chain without
        /// jumping back. For a new entity it starts at from.
        /// </summary>
        public void DrawBloodBar(string entityId)
        {
            from = (int) From[entityId];
            to = (int) To[entityId];
            maxhp = (int) MaxHp[entityId];
            
            if (lastId == entityId)
            {

                // currentValue is -1 between SetBloodBarFromAndTo and the first tween update, and
                // the stored from is used then. For example, currentValue 90, from 80 and to 50
                // restarts the tween from 90 to 50. currentValue 60 with from 80 changes nothing.
                if (currentValue == -1 || currentValue >= from)
                {
                    if (currentValue == -1)
                        currentValue = from;
                    UI.SetBloodBarPercent(UI.BloodBottom, (currentValue)*1f/maxhp);
                    // Stops the running value tween on this object first, so its callbacks no
                    // longer overwrite currentValue.
                    iTween.Stop(gameObject);
                    SetBloodBarFromAndTo(currentValue, to);
                }
            }
            else
            {
                lastId = entityId;
                SetBloodBarFromAndTo(from, to);
            }
        }

        /// <summary>
        /// Resets currentValue to the -1 marker, caches maxhp for the update callback, snaps the
        /// top bar to the target fraction and tweens the bottom bar linearly over 0.5 s. For
        /// example, from 100 to 40 with max 200 puts the top bar at 0.2 and slides the bottom bar
        /// from 0.5 to 0.2 of the width.
        /// </summary>
        private void SetBloodBarFromAndTo(int from, int to)
        {
            currentValue = -1;
            var time = 0.5f;
            lastMaxHp = maxhp;
            UI.SetBloodBarPercent(UI.BloodTop, (to)*1f/maxhp);
            // iTween finds UpdateBloodBar by name through onupdate, so renaming that method stops
            // the bar from animating without any compile error.
            iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", time, "onupdate", "UpdateBloodBar",
                "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
        }

        /// <summary>
        /// Tween callback that stores the value for DrawBloodBar and sizes the bottom bar as a
        /// share of lastMaxHp. It also sets the bar's name label from whether the aimed animator is
        /// a boss.
        /// </summary>
        private void UpdateBloodBar(int value)
        {
            currentValue = value;
            UI.BloodBottom.rectTransform.sizeDelta = new Vector2(UI.BloodBarGraphic.x * value*1f/lastMaxHp,
                UI.BloodBarGraphic.y);

            if (currentHitAnimator != null)
            {
                if (currentHitAnimator.name.StartsWith("boss"))
                    UI.BloodNameText.text = "凯洛贝勒斯";
                else UI.BloodNameText.text = "疾风体";
            }
            // At zero the bar hides. For a boss a life is taken and, unless none remain, the bar
            // is refilled to BOSSTLIFE and redrawn through SetBloodData.
            if (value == 0)
            {
                UI.BloodBar.SetActive(false);
                if (currentHitAnimator != null && currentHitAnimator.name.StartsWith("boss"))
                {
                    currentBossLife--;
                    // Some steps undo or react to a lost life. In steps 303 and 304 a drop to 4 is
                    // undone. In step 171 a drop to 3 is undone to 4, which then starts Step17_2;
                    // for example 4 becomes 3, then 4, and Step17_2 runs and the boss refills. In
                    // step 172, reaching 3 starts Step17_3.
                    if (currentBossLife == 4 && (Step == 303 || Step == 304))
                        currentBossLife ++;
                    if (currentBossLife == 3 && Step == 171)
                        currentBossLife++;
                    if (currentBossLife == 4 && Step == 171)
                    {
                        StartCoroutine(Step17_2());
                    }
                    if (currentBossLife == 3 && Step == 172)
                    {
                        StartCoroutine(Step17_3());
                    }
                    // With no lives left the bar stays hidden and nothing is refilled.
                    if (currentBossLife < 1)
                        return;
                    UI.BloodBar.SetActive(true);
                    currentValue = NewBieController3.BOSSTLIFE;
                    CurrentHp[currentHitAnimator.name] = NewBieController3.BOSSTLIFE;
                    MaxHp[currentHitAnimator.name] = NewBieController3.BOSSTLIFE;
                    SetBloodData(currentHitAnimator.name, (int)CurrentHp[currentHitAnimator.name],
                        (int)MaxHp[currentHitAnimator.name], (int)MaxHp[currentHitAnimator.name], currentHitAnimator.name);
                }
            }
        }

        /// <summary>
        /// Picks the hand-camera anchor from the screen aspect: up to 4:3 gives Camera01, up to
        /// 16:10 gives Camera03, and anything wider gives Camera02. For example, 1920x1080 is about
        /// 1.78, so it gives Camera02.
        /// </summary>
        public string CameraAnchorName
        {
            get
            {
                var ratio = (float) Screen.width/Screen.height;
                if (ratio <= 1.3333334f)
                    return "Camera01";
                else if (ratio <= 1.6f)
                    return "Camera03";
                return "Camera02";
            }
        }

        /// <summary>
        /// Builds the first-person weapon under a MyHand root and attaches a hand camera at the
        /// aspect-specific anchor in its Gun node. It outputs the Animator of a muzzle-flash prefab
        /// placed on the fire anchor, or null when no anchor is found.
        /// </summary>
        private void GenerateHand(string weapon, out Animator fire)
        {
            // Creates the MyHand root only when it is absent; later calls parent new weapons under
            // the same root.
            if (GameObject.Find("MyHand") == null)
                new GameObject("MyHand");

            var myHand = ObjectUtility.FindObject("MyHand").transform;

            var weaponBundleName = WeaponConstant.getWeaponAssetBundleName(weapon);
            var weaponAB = AssetManager.GetWeaponBundle(weaponBundleName);
            var handAB = AssetManager.GetCharacterBundle("hand");

            UnityEngine.Object weaponObj = null;
            // mechfar's asset has no _man suffix, while other weapons load first_<weapon>_man. The
            // instance gets the suffixed name in both cases.
            if (weapon.Equals("mechfar"))
                weaponObj = BattleUtility.LoadAsset("Weapons/weapon_" + weaponBundleName, "first_" + weapon.ToLower());
            else weaponObj = BattleUtility.LoadAsset("Weapons/weapon_" + weaponBundleName, "first_" + weapon.ToLower() + "_man");

            var weaponGo = Instantiate(weaponObj) as GameObject;
            weaponGo.name = "first_" + weapon.ToLower() + "_man";
            weaponGo.transform.SetParent(myHand);

            var camera = Instantiate(BattleUtility.LoadAsset("Characters/character_hand", "HandCamera")) as GameObject;

            
            
            string cam = CameraAnchorName;
            // Falls back to Camera02 when the prefab lacks the aspect-specific anchor. The prefab
            // must contain a Gun child for these lookups to work.
            if (weaponGo.transform.Find("Gun").Find(cam) == null) cam = "Camera02";

            var anchorGO = weaponGo.transform.Find("Gun").Find(cam).gameObject;

            camera.transform.SetParent(anchorGO.transform);
            camera.transform.localPosition = Vector3.zero;

            var cameracpt = camera.GetComponent<Camera>();

            // Converts the game's FOV of 75 into a Unity camera FOV for the current resolution.
            cameracpt.fieldOfView = TransformUtility.SSJJFovToUnityFov(75, Screen.width, Screen.height);

            var wt = weaponGo.transform.Find("Gun/WeaponAnchor/Fire");

            // Prefabs without the standard Gun/WeaponAnchor/Fire path get their fire anchor from
            // AnchorConstant by weapon name.
            if (wt == null)
            {
                wt = AnchorConstant.GetRightWeaponAnchorFireTransform(weaponGo.transform, weapon);
            }

            var weaponAnchor = wt != null ? wt.gameObject : null;

            fire = null;

            if (weaponAnchor != null)
            {
                // 射击特效
                var fireBundle = AssetManager.GetBundle("FX/fx_asset");
                var assetFire = BattleUtility.LoadAsset("FX/fx_asset", "Prefab_WeaponFire") as GameObject;
                var go = Instantiate(assetFire) as GameObject;
                go.transform.SetParent(weaponAnchor.transform);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(30, 30, 30);
                fire = go.GetComponent<Animator>();
            }
        }

        /// <summary>
        /// Polled each frame to wait for the player or a timeout. It returns true on a first-finger
        /// touch on mobile, a right mouse click elsewhere, or once MusicTimer has counted
        /// maxWaitTime down. Each true return cancels the timer and clears MusicDone and maxTime,
        /// so the next wait starts fresh.
        /// </summary>
        public bool UserTouchOrMusicDone()
        {
            if (PlatformManager.IsAndroid || PlatformManager.IsIOS)
            {
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
                {
                    CancelInvoke("MusicTimer");
                    MusicDone = false;
                    maxTime = 0;
                    return true;
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(1))
                {
                    CancelInvoke("MusicTimer");
                    MusicDone = false;
                    maxTime = 0;
                    return true;
                }
            }

            // A maxTime of 0 means no countdown is running, so this starts one that ticks every
            // 0.3 s. With maxWaitTime 3 it ends after about ten ticks.
            if (maxTime == 0)
            {
                maxTime = maxWaitTime;
                InvokeRepeating("MusicTimer", 0.3f, 0.3f);
            }

            if (MusicDone)
            {
                CancelInvoke("MusicTimer");
                MusicDone = false;
                maxTime = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Repeating tick started by name. It subtracts the 0.3 s interval and, once the budget is
        /// spent, sets MusicDone and cancels itself. UserTouchOrMusicDone reads and clears the
        /// flag.
        /// </summary>
        public void MusicTimer()
        {
            maxTime -= 0.3f;
            if (maxTime <= 0)
            {
                maxTime = 0;
                MusicDone = true;
                CancelInvoke("MusicTimer");
            }
            else
            {
                MusicDone = false;
            }
        }

        /// <summary>
        /// Coroutine that runs action after delay seconds of scaled time. A null action just waits.
        /// </summary>
        private IEnumerator WaitToDo(float delay, Action action)
        {
            yield return new WaitForSeconds(delay);
            if (action != null)
                action();
        }

        /// <summary>
        /// Endless coroutine that checks every frame for a three-finger touch, or a two-finger
        /// touch where either finger lifts, while Step equals step. A touch held across frames
        /// calls nextStep each frame until Step changes. It runs until it is stopped.
        /// </summary>
        private IEnumerator SkipToNextStep(int step, Action nextStep)
        {
            while (true)
            {
                if (Input.touchCount >= 3 || (Input.touchCount >= 2 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended)))
                {
                    if (Step == step)
                    {
                        if (nextStep != null) nextStep();
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// Applies the timeScale field to the whole game, which also stretches WaitForSeconds
        /// delays such as the one in WaitToDo.
        /// </summary>
        public void UpdateTimeScale()
        {
            Time.timeScale = timeScale;
        }

        /// <summary>
        /// Leaves the tutorial by resetting kill count, control, the lobby flags and the pool, and
        /// by clearing the static Instance. It then loads Login when login must continue or the
        /// server is disconnected. Otherwise it requests remote data and loads Lobby.
        /// </summary>
        private void gotoNextScene()
        {
            KillCount = 0;
            ControlManager.Instance.ControlEnabled = true;

            LobbyManager.Instance.bIsFirstLogin = false;
            LobbyManager.Instance.State = LobbyState.Idle;
            BattleUtility.CleanPool();
            Instance = null;
            bool doLogin = false;

            // In the wait queue with a connected server, an unfinished login resumes at Wait and a
            // player with an empty name goes to Create.
            if (LoginManager.isInWaitQueue && LobbyManager.Instance.Server.State == LobbyServerState.Connected)
            {
                if (!LoginManager.LoginSucceed)
                {
                    LoginManager.initState = LoginState.Wait;
                    doLogin = true;
                }
                else
                {
                    if (LobbyManager.Instance.userInfo.playerName.Length == 0)
                    {
                        LoginManager.initState = LoginState.Create;
                        doLogin = true;
                    }
                }
            }

            // A disconnected server overrides the choices above and restarts login from Idle.
            if (LobbyManager.Instance.Server.State != LobbyServerState.Connected)
            {
                LoginManager.initState = LoginState.Idle;
                doLogin = true;
            }

            if (doLogin)
                StartCoroutine(Loader.SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, this,
                    "Loading"));
            else
            {
                LobbyManager.Instance.callRemoteArray(true);

                StartCoroutine(Loader.SceneManager.LoadingToScene("Lobby", SceneResource.LobbySceneBundleList, this, "Loading"));
            }
        }

        /// <summary>
        /// Turns Sindy's parent toward SDTarget1 in 0.1 s and runs it there over 3 s, then plays
        /// Idle from fixed time 11 on layer 0.
        /// </summary>
        void SDMovePart1()
        {

            var SDTargetTransform = GameObject.Find("SDTarget1").transform;
            SindyStartRun();
            Sindy.transform.parent.DOLookAt(SDTargetTransform.position, 0.1f);
            Sindy.transform.parent.DOMove(SDTargetTransform.position, 3f).OnComplete(() =>
            {
                Sindy.PlayInFixedTime("Idle", 0, 11f);
            });
        }

        /// <summary>
        /// Sends three zombies 70% of the way to XMTarget with durations of 3, 3.3 and 3.5 s, so
        /// they arrive one after another.
        /// </summary>
        void Step8ZombieMove()
        {
            ZombiePositionChange(Scene.Zombie1, 1, "XMTarget", 0.7f, 3f);
            ZombiePositionChange(Scene.Zombie2, 2, "XMTarget", 0.7f, 3.3f);
            ZombiePositionChange(Scene.Zombie3, 3, "XMTarget", 0.7f, 3.5f);
        }

        /// <summary>
        /// Moves the zombie's parent a fraction percent of the way from its position to the named
        /// target; percent 0.7 from (0,0,0) to (100,0,0) stops at (70,0,0). On arrival it plays Run
        /// at speed 1, may face Sindy, and hides itself if show is false, unless k is 4. The tween
        /// id is the animator, so DOTween.Kill with that animator stops it.
        /// </summary>
        void ZombiePositionChange(Animator zombie, int k, string targetName, float percent ,float costTime = 3f,bool lookSindy = false,bool show = true)
        {
            var targetTransform = GameObject.Find(targetName).transform;
            var targetPos = Vector3.Lerp(zombie.transform.parent.position, targetTransform.position, percent);
            zombie.SetFloat("Speed", 0.4f);
            zombie.SetBool("IS_LEGS_RUN", true);
            zombie.transform.parent.DOLookAt(targetPos, 0.1f);
            zombie.transform.parent.DOMove(targetPos, costTime).OnComplete(() =>
            {
                zombie.SetFloat("Speed", 1);
                zombie.PlayInFixedTime("Run", 0, 0);
                if (lookSindy)
                zombie.transform.parent.DOLookAt(Sindy.transform.parent.position, 0.1f);

                if (!show && k != 4)
                {
                    zombie.transform.parent.gameObject.SetActive(false);
                }
            }).SetId(zombie);
        }

        /// <summary>
        /// Advances all five zombies 30% of the way toward ZombieAttackPos, after which each
        /// attacks.
        /// </summary>
        void Step214ZombieMove()
        {
            ZombieTransPositionChange(Scene.Step6Zombie, 0, "ZombieAttackPos", 0.3f , 3F);
            ZombieTransPositionChange(Scene.Zombie1, 1, "ZombieAttackPos", 0.3f , 3F);
            ZombieTransPositionChange(Scene.Zombie2, 2, "ZombieAttackPos", 0.3f, 3F);
            ZombieTransPositionChange(Scene.Zombie3, 3, "ZombieAttackPos", 0.3f, 3F);
            ZombieTransPositionChange(Scene.Zombie4, 4, "ZombieAttackPos", 0.3f, 3F);
        }

        /// <summary>
        /// Same start as ZombiePositionChange, but the move always lasts 6 s and then ends in an
        /// attack: the legs stop and the body attack trigger fires.
        /// </summary>
        void ZombieTransPositionChange(Animator zombie, int k, string targetName, float percent,float costTime)
        {
            var targetTransform = GameObject.Find(targetName).transform;
            var targetPos = Vector3.Lerp(zombie.transform.parent.position, targetTransform.position, percent);
            zombie.SetFloat("Speed", 0.4f);
            zombie.SetBool("IS_LEGS_RUN", true);
            zombie.transform.parent.DOLookAt(targetPos, 0.1f);
            zombie.transform.parent.DOMove(targetPos, 6f).OnComplete(() =>
            {
                zombie.SetBool("IS_LEGS_RUN", false);
                zombie.SetTrigger("TRIGGER_BODY_ATICK");
            });
        }

        /// <summary>
        /// Toggles the four fixed zombies. Zombie4 is toggled only while CurrentHp lists it with HP
        /// above zero, so a dead Zombie4 stays as it is.
        /// </summary>
        void ShowZombies(bool show)
        {
            Scene.Step6Zombie.transform.parent.gameObject.SetActive(show);
            Scene.Zombie1.transform.parent.gameObject.SetActive(show);
            Scene.Zombie2.transform.parent.gameObject.SetActive(show);
            Scene.Zombie3.transform.parent.gameObject.SetActive(show);
            if (CurrentHp.Contains("Zombie4") && (int)CurrentHp["Zombie4"] > 0)
            {
                Scene.Zombie4.transform.parent.gameObject.SetActive(show);
            }
            
        }

        /// <summary>
        /// Teleports all five zombies to their start markers and runs each fully to its paired
        /// target in 3 s, facing Sindy on arrival.
        /// </summary>
        void SetZombiesPosAndMove()
        {
            Scene.Step6Zombie.transform.parent.position = GameObject.Find("ZombieStartPos1").transform.position;
            Scene.Zombie1.transform.parent.position = GameObject.Find("ZombieStartPos2").transform.position;
            Scene.Zombie2.transform.parent.position = GameObject.Find("ZombieStartPos3").transform.position;
            Scene.Zombie3.transform.parent.position = GameObject.Find("ZombieStartPos4").transform.position;
            Scene.Zombie4.transform.parent.position = GameObject.Find("ZombieStartPos5").transform.position;
            ZombiePositionChange(Scene.Step6Zombie, 0, "ZombieTargetPos1", 1f, 3f,true);
            ZombiePositionChange(Scene.Zombie1, 1, "ZombieTargetPos2", 1f, 3f,true);
            ZombiePositionChange(Scene.Zombie2, 2, "ZombieTargetPos3", 1f, 3f,true);
            ZombiePositionChange(Scene.Zombie3, 3, "ZombieTargetPos4", 1f, 3f,true);
            ZombiePositionChange(Scene.Zombie4, 4, "ZombieTargetPos5", 1f, 3f, true);
        }

        /// <summary>
        /// Kills tweens whose id is the Sindy animator, the id SindyStartMove uses, and turns her
        /// toward Zombie2. She then runs to SDBackPos over 4 s and hides there. Four zombies chase
        /// to the same spot and hide on arrival because show is false.
        /// </summary>
        void SDProtectPlayer()
        {
            DOTween.Kill(Sindy);
            Sindy.transform.parent.DOLookAt(Scene.Zombie2.transform.parent.position, 0.1f);
            var SDTargetTransform = GameObject.Find("SDBackPos").transform;
            
            Sindy.SetFloat("Speed", 1);
            Sindy.PlayInFixedTime("Run", 0, 0);
            Sindy.transform.parent.DOMove(SDTargetTransform.position, 4f).OnComplete(()=> {
                Sindy.transform.parent.gameObject.SetActive(false);
            });
            ZombiePositionChange(Scene.Step6Zombie, 0, "SDBackPos", 1f, 4f, true, false);
            ZombiePositionChange(Scene.Zombie1, 1, "SDBackPos", 1f, 4f, true, false);
            ZombiePositionChange(Scene.Zombie2, 2, "SDBackPos", 1f, 4f, true, false);
            ZombiePositionChange(Scene.Zombie3, 3, "SDBackPos", 1f, 4f, true, false);
        }

        /// <summary>
        /// Shows Sindy and the zombies again, starts their run animations and begins the ring chase
        /// in SindyMove.
        /// </summary>
        void ZombiesStartRun()
        {
            Sindy.transform.parent.gameObject.SetActive(true);
            ShowZombies(true);
            SindyStartRun();
            ZombieStartRun(Scene.Step6Zombie);
            ZombieStartRun(Scene.Zombie1);
            ZombieStartRun(Scene.Zombie2);
            ZombieStartRun(Scene.Zombie3);

            SindyMove();
        }

        void ZombieStartRun(Animator zombie)
        {
            zombie.SetFloat("Speed", 0.4f);
            zombie.SetBool("IS_LEGS_RUN", true);
        }

        void SindyStartRun()
        {
            
            Sindy.SetFloat("Speed", 1);
            Sindy.PlayInFixedTime("Run", 0, 0);
        }

        /// <summary>
        /// Fills the five position lists, puts Sindy at point 0 and the zombies at point 9, then
        /// walks each through its list point by point. RandomPosValue appends to the lists, so the
        /// chains read indices 0 to 9, which are the first ten points added.
        /// </summary>
        void SindyMove()
        {
            RandomPosValue();
            Sindy.transform.parent.transform.position = SindyPosList[0];
            SindyStartMove(1);
            ShowZombies(true);
            Scene.Step6Zombie.transform.parent.transform.position = Zombie1PosList[9];
            Scene.Zombie1.transform.parent.transform.position = Zombie2PosList[9];
            Scene.Zombie2.transform.parent.transform.position = Zombie3PosList[9];
            Scene.Zombie3.transform.parent.transform.position = Zombie4PosList[9];
            Zombie1StartMove(0);
            Zombie2StartMove(0);
            Zombie3StartMove(0);
            Zombie4StartMove(0);
        }

        /// <summary>
        /// Generates ten points on a ring around CenterPoint at 36-degree steps starting at 36
        /// degrees, all at the centre's height. Sindy's radius r is a random int from 610 to 869.
        /// Zombie radii fall in bands just outside her (r to r+130, r+130 to r+230) and just inside
        /// (r-130 to r, r-230 to r-130). For example, at i = 0 with r 700, Sindy's point is (x +
        /// 566, y, z + 411).
        /// </summary>
        void RandomPosValue()
        {
            var centerPoint = "CenterPoint";
            var centerTransform = GameObject.Find(centerPoint).transform;
            var x = centerTransform.position.x;
            var y = centerTransform.position.y;
            var z = centerTransform.position.z;
            for (int i = 0; i < 10; i++)
            {
                var r = UnityEngine.Random.Range(610, 870);
                var r1 = UnityEngine.Random.Range((float)r, r + 130);
                var r2 = UnityEngine.Random.Range((float)(r + 130), r + 130 + 100);
                var r3 = UnityEngine.Random.Range((float)(r - 130), r);
                var r4 = UnityEngine.Random.Range((float)(r - 130 - 100), r - 130);
                float anglel = (36 * (i + 1) / 360f * (2 * Mathf.PI));
                float angle = (36 * (i + 1) / 360f * (2 * Mathf.PI));
                SindyPosList.Add(new Vector3(x + r * Mathf.Cos(anglel), y, z + r * Mathf.Sin(angle)));
                Zombie1PosList.Add(new Vector3(x + r1 * Mathf.Cos(anglel), y, z + r1 * Mathf.Sin(angle)));
                Zombie2PosList.Add(new Vector3(x + r2 * Mathf.Cos(anglel), y, z + r2 * Mathf.Sin(angle)));
                Zombie3PosList.Add(new Vector3(x + r3 * Mathf.Cos(anglel), y, z + r3 * Mathf.Sin(angle)));
                Zombie4PosList.Add(new Vector3(x + r4 * Mathf.Cos(anglel), y, z + r4 * Mathf.Sin(angle)));
            }
        }

        /// <summary>
        /// Moves Sindy to point startIndex in 2 s and recurses on completion until index 9, so
        /// starting at 1 the walk covers points 1 to 9 in about 18 s. The tween id is the Sindy
        /// animator.
        /// </summary>
        void SindyStartMove(int startIndex)
        {
            Sindy.transform.parent.DOMove(SindyPosList[startIndex], 2).OnComplete(()=> {
                if (startIndex + 1 > 9)
                    return;
                SindyStartMove(startIndex + 1);
            }).SetId(Sindy);
        }

        /// <summary>
        /// Same chain for Step6Zombie along Zombie1PosList. The list names are offset from the
        /// zombie names: Zombie2PosList drives Zombie1, and so on.
        /// </summary>
        void Zombie1StartMove(int startIndex)
        {
            Scene.Step6Zombie.transform.parent.DOMove(Zombie1PosList[startIndex], 2).OnComplete(() => {
                if (startIndex + 1 > 9)
                    return;
                Zombie1StartMove(startIndex + 1);
            }).SetId(Scene.Step6Zombie);
        }

        /// <summary>
        /// Chains Zombie1 through Zombie2PosList with its own animator as tween id.
        /// </summary>
        void Zombie2StartMove(int startIndex)
        {
            Scene.Zombie1.transform.parent.DOMove(Zombie2PosList[startIndex], 2).OnComplete(() => {
                if (startIndex + 1 > 9)
                    return;
                Zombie2StartMove(startIndex + 1);
            }).SetId(Scene.Zombie1);
        }

        /// <summary>
        /// Chains Zombie2 through Zombie3PosList with its own animator as tween id.
        /// </summary>
        void Zombie3StartMove(int startIndex)
        {
            Scene.Zombie2.transform.parent.DOMove(Zombie3PosList[startIndex], 2).OnComplete(() => {
                if (startIndex + 1 > 9)
                    return;
                Zombie3StartMove(startIndex + 1);
            }).SetId(Scene.Zombie2);
        }

        /// <summary>
        /// Chains Zombie3 through Zombie4PosList with its own animator as tween id.
        /// </summary>
        void Zombie4StartMove(int startIndex)
        {
            Scene.Zombie3.transform.parent.DOMove(Zombie4PosList[startIndex], 2).OnComplete(() => {
                if (startIndex + 1 > 9)
                    return;
                Zombie4StartMove(startIndex + 1);
            }).SetId(Scene.Zombie3);
        }

        /// <summary>
        /// Step4, Step5 and Step6 behave the same: wait delay seconds of scaled time, then invoke
        /// action if one was given.
        /// </summary>
        public IEnumerator Step4(float delay = 0, UnityEngine.Events.UnityAction action = null)
        {
            yield return new WaitForSeconds(delay);
            if (action != null)
                action();
        }

        public IEnumerator Step5(float delay = 0, UnityEngine.Events.UnityAction action = null)
        {
            yield return new WaitForSeconds(delay);
            if (action != null)
                action();
        }

        public IEnumerator Step6(float delay = 0, UnityEngine.Events.UnityAction action = null)
        {
            yield return new WaitForSeconds(delay);
            if (action != null)
                action();
        }
    }
}
