/*
 * Runs the third tutorial battle scene by sitting between the input layer, the local player model
 * and the scene's animators. Awake and Start look up the player, body and eye transforms, two
 * first-person weapon rigs, the UI and the scene, and subscribe to the global event bus. While
 * shoudUpdate is set, each Update copies the transforms into the player entity when there is no
 * input, reads touch or mouse and keyboard to advance the shared Step number, and runs the handler
 * for that step. It then lets MyPlayerManager move the entity, clamps yaw and pitch for some
 * steps, writes the result back to the transforms, and animates the hands. A shot arrives as a
 * "LocalAnimation" event and passes through GunAttack to GunDamage, which keeps per-enemy hit
 * points keyed by animator name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SSJJ.Data;
using SSJJ.Render.FX;
using SSJJ.Manager;
using SSJJ.Utility;
using SSJJ.Model.Entity;
using SSJJ.Model;
using SSJJ.Sound;
using SSJJ.UI;
using SSJJ.Control;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;
using System.Runtime.CompilerServices;
using SSJJ.Login;

namespace SSJJ.Battle
{
    public partial class NewBieController3 : MonoBehaviour
    {
        /// <summary>
        /// Bit flags tested against currentRotateDirection, so several turn directions can be held
        /// at once.
        /// </summary>
        private const int UP = 1 << 0;
        private const int DOWN = 1 << 1;
        private const int LEFT = 1 << 2;
        private const int RIGHT = 1 << 3;

        /// <summary>
        /// Starting hit points that GetHitNum gives an enemy on its first hit: BLASTLIFE for
        /// ordinary enemies and BOSSTLIFE for names starting with "boss".
        /// </summary>
        public const int BLASTLIFE = 50;
        public const int BOSSTLIFE = 250;

        public const int BlastZombieAttackTimer = 1500;
        public const int BlastZombieDieTimer = 1333;
        private const int ShotAttackTimer = 500;
        public const int BossAttackTimer = 1400;

        public NewBieGuideUI UI;
        public ButtonNewBieGuideUi ButtonUI;
        public NewBieScene3 Scene;
        private Func<bool> ResultDelegate;
        private int from;
        private int to;
        private int maxhp;
        private Aim aim;

        public Animator currentHand;
        public Animator currentGun;
        public Animator currentFire;
        public RaycastHit hit;


        public Transform player;
        public Transform body;
        public Transform eye;

        private Animator XiaoMing
        {
            get { return Scene.xiaoming; }
        }
        private Animator Sindy
        {
            get { return Scene.sindy; }
        }
        private Animator Boss
        {
            get { return Scene.Boss; }
        }

        private Animator CameraAnimator;

        public Animator ak47Fire;
        public Animator ak47Hand;
        public Animator ak47Gun;

        public Animator jjyxFire;
        public Animator jjyxHand;
        public Animator jjyxGun;

        private Image cameraFade;

        /// <summary>
        /// Target of the current shot. GunDamage reads it and clears it once the target dies.
        /// </summary>
        private Animator currentHitAnimator;
        private string currentHitBone;
        private int currentHitNum;

        private Animator WakeUp;
        private Animator Flying;

        private void Awake()
        {
            // The player, body and eye are separate transforms. Body carries yaw and eye carries
            // pitch, and the code below reads and writes them apart.
            player = Loader.ObjectUtility.FindObject("MyPlayer").transform;
            body = Loader.ObjectUtility.FindObject("Body").transform;
            eye = Loader.ObjectUtility.FindObject("Eye").transform;

            CameraAnimator = eye.GetComponent<Animator>();

            cameraFade = GameObject.Find("NewBieUI/CameraFade/In").GetComponent<Image>();

            // Each weapon rig has a fire animator built by GenerateHand, plus a hand and a gun
            // animator found in the scene. Both hands start hidden until SwitchWeapon activates
            // one.
            GenerateHand("ak47_glory", out ak47Fire);

            ak47Hand = Loader.ObjectUtility.FindComponent<Animator>("first_ak47_glory_man");
            ak47Gun = ak47Hand.transform.Find("Gun").GetComponent<Animator>();
            ak47Hand.gameObject.SetActive(false);

            GenerateHand("mechfar", out jjyxFire);

            jjyxHand = Loader.ObjectUtility.FindComponent<Animator>("first_mechfar_man");
            jjyxGun = jjyxHand.transform.Find("Gun").GetComponent<Animator>();
            jjyxHand.gameObject.SetActive(false);

            player.gameObject.layer = LayerMask.NameToLayer("Friend");
        }

        void Start()
        {
            Instance = this;
            // The UI, button UI and scene components are fetched through a Type resolved by name
            // from the SSJJ assembly, then cast to the concrete class.
            UI = GameObject.Find("NewBieGuideUI").GetComponent(Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.NewBieGuideUI")) as NewBieGuideUI;
            ButtonUI = GameObject.Find("NewBieButtonUI").GetComponent(Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.ButtonNewBieGuideUi")) as ButtonNewBieGuideUi;
            Scene = GameObject.Find("NewBieScene").GetComponent(Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.NewBieScene3")) as NewBieScene3;

            WakeUp = GameObject.Find("WakeUp").GetComponent<Animator>();
            WakeUp.gameObject.SetActive(false);

            Flying = GameObject.Find("Flying").GetComponent<Animator>();
            Flying.gameObject.SetActive(false);

            // The game's field of view of 80 is converted to a Unity camera value for the current
            // screen width and height.
            eye.GetComponent<Camera>().fieldOfView = TransformUtility.SSJJFovToUnityFov(80, Screen.width, Screen.height);

            ResultDelegate = UserTouchOrMusicDone;
            // Paired with the unsubscribe in OnDestroy, so a destroyed controller is not left on
            // the event bus.
            EventManager.Instance.Event += eventHandler;

            // Test logins start the Step4 coroutine at once instead of waiting for the
            // "StartRotate" event.
            if (LoginManager.IsTestLogin)
                StartCoroutine(Step4(0f, null));
        }

        void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        private GameObject missile_17_3;

        public float Delay;
        public float Duration;

        private string curPosName = "";

        private ZomBieCtrl zombie0Ctrl;
        private ZomBieCtrl zombie1Ctrl;
        private ZomBieCtrl zombie2Ctrl;
        private ZomBieCtrl zombie3Ctrl;
        private ZomBieCtrl zombie4Ctrl;

        public RaycastHit hitInfo;
        private float lastx;
        private float lasty;

        /// <summary>
        /// Order matters here. The Save methods read the transforms before UpdateLocal moves the
        /// entity, and the Restrict methods clamp the entity before SetPlayerPositionRotation
        /// writes it back to the transforms.
        /// </summary>
        void Update()
        {
            if (!shoudUpdate) return;

            InitPlayerEntity();
            TimeManager.Instance.UpdateLocalTime();
            BattleGameManager.Instance.createLocalUserCmd();
            InitPlayerEntityPositionRotation();
            SavePlayerPosition();
            SavePlayerPitch();
            SavePlayerYaw();

            OnMobileTouch();
            StepUpdate();

            MyPlayerManager.Instance.UpdateLocal(currentMoveDirection, currentRotateDirection);
            RestrictPlayerYaw();
            RestrictPlayerPitch();
            SetPlayerPositionRotation();
            RestrictPlayerPosition();
            UpdateAnimation();
            UpdateAim();
            BulletHoleManager.Instance.Update();

            LobbyManager.Instance.Update();
        }

        public void LateUpdate()
        {
            UpdateTimeScale();
        }

        /// <summary>
        /// Dispatches late-frame work for steps 172 and 173. Every other step, 215 included, does
        /// nothing.
        /// </summary>
        public void StepLateUpdate()
        {
            switch (Step)
            {
                case 172:
                    Step17_2_LateUpdate();
                    break;
                case 173:
                    Step17_3_LateUpdate();
                    break;
                case 215:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the previous hand and shows the new one. It also sets currentAnimationTimer to the
        /// Raise length, for example 495 ms for the AK47, which blocks walking animation and firing
        /// until the raise ends.
        /// </summary>
        public void SwitchWeapon(Animator hand, Animator gun, Animator fire)
        {
            if (currentHand != null)
            {
                currentHand.gameObject.SetActive(false);
            }
            currentHand = hand;
            currentGun = gun;
            currentFire = fire;

            currentHand.gameObject.SetActive(true);

            currentAnimationTimer = GetAnimationDuartionTimer(currentHand.gameObject, "Raise");
            currentHand.PlayInFixedTime("Raise", 0);
            currentGun.PlayInFixedTime("Raise", 0);
        }

        /// <summary>
        /// Creates the local player entity once, as a police career with DuckState 3, so the steps
        /// after it never see a null entity.
        /// </summary>
        private static void InitPlayerEntity()
        {
            if (MyPlayerManager.Instance.MyEntity == null)
            {
                MyPlayerManager.Instance.MyEntity = new PlayerEntity();
                MyPlayerManager.Instance.MyEntity.Career = "police";
                MyPlayerManager.Instance.MyEntity.IsDead = false;
                MyPlayerManager.Instance.MyEntity.DuckState = 3;
            }
        }

        private void InitPlayerEntityPositionRotation()
        {
            // An X of exactly zero is taken to mean the entity has not been placed yet, so it is
            // copied from the transforms.
            if (MyPlayerManager.Instance.MyEntity.X == 0)
            {
                initPlayerEntityPositionRotation();
            }
        }

        private void initPlayerEntityPositionRotation()
        {
            if (MyPlayerManager.Instance.MyEntity == null) return;
            // The entity uses a different axis order from Unity: entity Y holds Unity z and entity
            // Z holds Unity y. SetPlayerPositionRotation swaps them back.
            MyPlayerManager.Instance.MyEntity.X = player.position.x;
            MyPlayerManager.Instance.MyEntity.Y = player.position.z;
            MyPlayerManager.Instance.MyEntity.Z = player.position.y;
            MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(body.transform.localEulerAngles.y));
            MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(eye.transform.localEulerAngles.x));
            UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
            UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
            // Camera angles in the user command are stored times 100, so a pitch of 12.5 becomes
            // 1250.
            UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
            UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;
        }

        private void SavePlayerPosition()
        {
            // With no movement input the transform is the source of truth, so its position
            // overwrites the entity's.
            if (currentMoveDirection == 0)
            {
                MyPlayerManager.Instance.MyEntity.X = player.transform.position.x;
                MyPlayerManager.Instance.MyEntity.Y = player.transform.position.z;
                MyPlayerManager.Instance.MyEntity.Z = player.transform.position.y;
            }
        }

        private void SavePlayerPitch()
        {
            // Resyncs pitch from the eye transform when the command's pitch has moved toward a
            // direction that is not being pressed: above the entity's pitch without UP, or below
            // it without DOWN. Since && binds tighter than ||, each direction is tested as its own
            // pair.
            if ((currentRotateDirection & UP) <= 0 && UserCmdManager.Instance.LastUserCmd.CameraPitch > MyPlayerManager.Instance.MyEntity.ViewPitch * 100 || (currentRotateDirection & DOWN) <= 0 && UserCmdManager.Instance.LastUserCmd.CameraPitch < MyPlayerManager.Instance.MyEntity.ViewPitch * 100)
            {
                MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(eye.transform.localEulerAngles.x));
                UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;

                UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
            }
        }

        private void SavePlayerYaw()
        {
            // Both yaws are shifted into 0 to 360 before they are compared, so -90 becomes 270,
            // and the same heading is not read as "greater" on one side of the wrap and "less" on
            // the other.
            float CameraYaw = MathUtility.makeAngleInRange((float)UserCmdManager.Instance.LastUserCmd.CameraYaw / 100.0f);
            if (CameraYaw < 0)
                CameraYaw += 360;
            float entityYaw = MathUtility.makeAngleInRange((float)MyPlayerManager.Instance.MyEntity.ViewYaw);
            if (entityYaw < 0)
                entityYaw += 360;

            // Same rule as the pitch check: the yaw is resynced from the body when the command
            // drifted left without LEFT or right without RIGHT.
            if ((currentRotateDirection & LEFT) <= 0 && CameraYaw > entityYaw || (currentRotateDirection & RIGHT) <= 0 && CameraYaw < entityYaw)
            {
                MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(body.transform.localEulerAngles.y));
                UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;

                UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;
            }
        }

        private void RestrictPlayerYaw()
        {
            float nowYaw;
            // During step 172 with auto-rotation, the body is turned by something other than
            // player input, so the entity and command yaw follow the transform.
            if (Step == 172 && shouldAutoRoate)
            {
                nowYaw = body.transform.localEulerAngles.y;
                MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(nowYaw));
                UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
                UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;
            }
            if (Step == 303 && restrict303Yaw)
            {
                // At step 303 the Unity yaw is held between 140 and 200 degrees while
                // XinDiMoveCount is zero. For example -170 becomes 190 and stays, while 100 is
                // clamped to 140. The clamped value goes to the body, the entity and the command.
                if (XinDiMoveCount == 0)
                {
                    nowYaw = (float)MyPlayerManager.Instance.MyUnityYaw;
                    if (nowYaw < 0) nowYaw += 360;
                    nowYaw = Mathf.Clamp(nowYaw, 140, 200);
                    body.transform.localEulerAngles = new Vector3(0, nowYaw, 0);
                    MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(nowYaw));
                    UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
                    UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;
                }
            }
        }

        private void RestrictPlayerPitch()
        {
            float nowPitch;
            // In steps 5, 6, 7, 300 and 301 the pitch is clamped to -20..200, so -45 becomes -20.
            // The clamped value is written to the eye, the entity and the command.
            if (Step == 5 || Step == 6 || Step == 7 || (Step == 301) || Step == 300)
            {
                nowPitch = (float)MyPlayerManager.Instance.MyUnityPitch;
                nowPitch = Mathf.Clamp(nowPitch, -20, 200);
                eye.transform.localEulerAngles = new Vector3(nowPitch, 0, 0);
                MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(nowPitch));
                UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;

                UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
            }
            if (Step == 172 && shouldAutoRoate)
            {
                nowPitch = eye.transform.localEulerAngles.x;
                MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(nowPitch));
                UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
                UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
            }
        }

        private void SetPlayerPositionRotation()
        {
            float tempPitch = (float)MyPlayerManager.Instance.MyUnityPitch;
            float tempYaw = (float)MyPlayerManager.Instance.MyRenderYawUnity;

            // lastPos keeps the position from before this frame's move.
            lastPos = player.position;

            // The position is written only while there is movement input, and rotation only while
            // there is turn input. When idle, the Save methods have already copied the transforms
            // into the entity instead.
            if (currentMoveDirection != 0)
                player.position = new Vector3((float)MyPlayerManager.Instance.MyEntity.X, (float)MyPlayerManager.Instance.MyEntity.Z, (float)MyPlayerManager.Instance.MyEntity.Y);

            if (currentRotateDirection != 0)
            {
                body.transform.localEulerAngles = new Vector3(0, tempYaw, 0);
                eye.transform.localEulerAngles = new Vector3(tempPitch, 0, 0);
            }
        }

        private void RestrictPlayerPosition()
        {
        }

        /// <summary>
        /// Runs the handler for the current Step. Steps 301, 216, 302 and 303 also run
        /// AttackUpdate, and 302 shares 303's handler.
        /// </summary>
        public void StepUpdate()
        {
            switch (Step)
            {
                case 5:
                    Step5Update();
                    break;
                case 6:
                    Step6Update();
                    break;
                case 172:
                    Step17_2_Update();
                    break;
                case 300:
                    Step300Update();
                    break;
                case 301:
                    Step301Update();
                    AttackUpdate();
                    break;
                case 215:
                    Step215Update();
                    break;
                case 216:
                    AttackUpdate();
                    break;
                case 302:
                case 303:
                    Step303Update();
                    AttackUpdate();
                    break;
                case 318:
                    Step318Update();
                    break;
                default:
                    break;
            }
        }

        private void UpdateAnimation()
        {
            // The timer counts milliseconds down to zero. At 60 fps about 16.7 ms is removed per
            // frame, so the AK47's 100 ms attack clears in about six frames.
            currentAnimationTimer -= Time.deltaTime * 1000;
            if (currentAnimationTimer < 0) currentAnimationTimer = 0;
            if (UserCmdManager.Instance.LastUserCmd.MoveForward != 0 || UserCmdManager.Instance.LastUserCmd.MoveRight != 0)
            {
                // The hand switches to Walk only when no raise or attack is still playing, and the
                // aim size is set to Big.
                if (currentHand != null && currentHand.gameObject.activeSelf && currentMoveDirection != 0 && currentAnimationTimer == 0)
                {
                    // ResetFireState runs 0.03 s later and clears the muzzle trigger only if no
                    // new attack has restarted the timer by then.
                    Invoke("ResetFireState", 0.03f);

                    if (currentHand.GetBool("Walk") == false)
                    {
                        currentHand.SetBool("Walk", true);
                        currentGun.SetBool("Walk", true);
                        currentHand.PlayInFixedTime("Walk", 0);
                        currentGun.PlayInFixedTime("Walk", 0);
                    }
                    size = AimSize.Big;
                }
            }
            else
            {
                if (currentHand != null && currentHand.gameObject.activeSelf && currentAnimationTimer == 0)
                {
                    Invoke("ResetFireState", 0.03f);
                    if (currentHand.GetBool("Walk"))
                    {
                        currentHand.SetBool("Walk", false);
                        currentGun.SetBool("Walk", false);
                        currentHand.PlayInFixedTime("Stand", 0);
                        currentGun.PlayInFixedTime("Stand", 0);
                    }
                    // Standing still switches the hand back to Stand and sets the aim to Medium.
                    size = AimSize.Medium;
                }
            }
        }

        public void OnMobileTouch()
        {
            if (ControlManager.Instance.Controller is SSJJ.Control.MobileControl)
            {
                MobileControl control = (MobileControl)ControlManager.Instance.Controller;
                MobileTouch mt;

                Touch touch;

                for (int i = 0; i < Input.touchCount; i++)
                {
                    touch = Input.GetTouch(i);
                    // A finger not yet known to the controller is wrapped in a new MobileTouch
                    // marked as its first touch.
                    mt = control.touchs[touch.fingerId] as MobileTouch;
                    if (mt == null)
                    {
                        mt = new MobileTouch(touch);
                        mt.FirstTouch = true;
                    }
                    else
                    {
                        mt.FirstTouch = false;
                    }

                    if (mt.InLeftScreen || mt.InRightScreen)
                    {

                        // On touch devices, any touch in either screen half moves step 1 to 2, a
                        // left-half drag moves step 7 to 8, and the fire button moves step 5 to 6.
                        if (Step == 1)
                        {
                            Step = 2;
                        }
                    }

                    if (mt.InLeftScreen && mt.IsMoveThisFrame)
                    {
                        if (Step == 7)
                        {
                            Step = 8;
                        }
                    }

                    if (mt.IsTouchFireButton)
                    {
                        if (Step == 5)
                        {
                            Step = 6;
                        }
                    }
                }
            }
            else
            {
                if (Input.GetKey(KeyCode.W))
                {
                    if (Step == 2)
                    {
                        Step = 3;
                    }
                }

                // On desktop a left click serves both step 1 and step 5. Step 1 goes only to 2
                // here, because the second check needs Step to be 5.
                if (Input.GetMouseButtonDown(0))
                {
                    if (Step == 1)
                    {
                        Step = 2;
                    }

                    if (Step == 5)
                    {
                        Step = 6;
                    }
                }
            }

            // During steps 3 and 4 the player cannot go below x = 3100. Being pushed back to 3100
            // also puts the tutorial at step 4.
            if (Step == 3 || Step == 4)
            {
                if (player.position.x < 3100)
                {
                    player.position = new Vector3(3100, player.position.y, player.position.z);
                    Step = 4;
                }
            }
        }

        private void eventHandler(string name, object args)
        {
            if (name == "HideMask")
            {

            }
            else if (name == "LocalAnimation")
            {
                PredictNewBieUserCmd(args);
            }
            else if (name == "StartRotate")
            {
                // "StartRotate" blacks out the screen and starts the step sequence. playMovieLow
                // clears the black fade after two seconds.
                cameraFade.color = Color.black;
                StartCoroutine(playMovieLow());
                StartCoroutine(Steps());
            }
        }

        IEnumerator playMovieLow()
        {
            yield return new WaitForSeconds(2);

            cameraFade.color = Color.clear;

            yield break;
        }

        private void PredictNewBieUserCmd(object args)
        {
            UserCmd cmd = args as UserCmd;

            // Bit 6 (value 64) of the command's buttons is read as fire. A shot happens only when
            // no hand animation is still running and a weapon is equipped.
            if ((cmd.Buttons & (1 << 6)) > 0 && currentAnimationTimer == 0)
            {
                if (currentHand != null)
                {
                    GunAttack();
                }
            }
        }

        public void BeKilled(Animator animator)
        {
            // The boss is never killed through this path. Its death is left to other code.
            if (animator.name.Equals("boss") == true)
            {
                return;
            }

            animator.SetBool("IS_LEGS_RUN", false);
            animator.SetBool("IS_LEGS_DIE", true);
            RemoveEnemy(animator.transform);
        }

        private int CaculateKillInfo(int hitCount)
        {
            // A kill counts as a headshot when the struck bone's name ends with "Head".
            bool PerfectKill = currentHitBone.EndsWith("Head");
            if (currentHitAnimator.name != "boss")
            {

                // When an ordinary enemy's hit points reach zero, its hit count becomes 2,
                // KillCount goes up, and a kill notice is raised, marked as first blood on the
                // first kill. For the boss the count becomes 50 and KillCount still goes up.
                if ((int)CurrentHp[currentHitAnimator.name] <= 0)
                {
                    hitCount = 2;
                    KillPlayerInfoData data = new KillPlayerInfoData();
                    data.Headshot = PerfectKill;
                    data.CurKillNum = ++KillCount;
                    data.WeaponName = "ar15";
                    if (KillCount == 1)
                        data.FirstBlood = true;
                    EventManager.Instance.RaiseEvent("LoaclKillPlayerInfo", data);
                }
            }
            else
            {
                if ((int)CurrentHp[currentHitAnimator.name] <= 0)
                {
                    hitCount = 50;
                    KillPlayerInfoData data = new KillPlayerInfoData();
                    data.Headshot = PerfectKill;
                    data.CurKillNum = ++KillCount;
                    data.WeaponName = "ar15";
                }
            }

            return hitCount;
        }

        private void GetHitNum()
        {
            // Random.Range with int arguments excludes the upper bound, so head hits deal 100..149
            // and other hits 50..74. Any hit kills a 50-point enemy, and the boss takes four or
            // five body hits or two or three head hits.
            if (currentHitBone.EndsWith("Head") == true)
                currentHitNum = UnityEngine.Random.Range(100, 150);
            else
                currentHitNum = UnityEngine.Random.Range(50, 75);

            // Seeds the hit points on an enemy's first hit, so that GunDamage can cast the stored
            // values to int.
            if (CurrentHp[currentHitAnimator.name] == null
                || MaxHp[currentHitAnimator.name] == null)
            {
                if (currentHitAnimator.name.StartsWith("boss"))
                {
                    CurrentHp[currentHitAnimator.name] = BOSSTLIFE;
                    MaxHp[currentHitAnimator.name] = BOSSTLIFE;
                }
                else
                {
                    CurrentHp[currentHitAnimator.name] = BLASTLIFE;
                    MaxHp[currentHitAnimator.name] = BLASTLIFE;
                }
            }
        }

        /// <summary>
        /// Sets the layer on every descendant first and then on the object itself.
        /// </summary>
        public void SetLayer(GameObject obj, int layer)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                SetLayer(obj.transform.GetChild(i).gameObject, layer);
            }
            obj.layer = layer;
        }

        private void GunAttack()
        {
            // Every shot restarts the attack timer and the Attack animation, leaves one bullet
            // hole, and plays the weapon's sound. The AK47 deals damage at once, while the missile
            // weapon deals it when JJYXDamage is called.
            if (canfire == false) return;
            currentAnimationTimer = GetAnimationDuartionTimer(currentHand.gameObject, "Attack");
            currentHand.SetBool("Walk", false);
            currentGun.SetBool("Walk", false);
            currentHand.PlayInFixedTime("Attack", 0);
            currentGun.PlayInFixedTime("Attack", 0);
            if (currentFire != null) currentFire.SetBool("Trigger_Attack", true);

            if (currentHand.Equals(ak47Hand))
            {
                AK47Damage();
                SoundManager.PlayGunSound("ak47_glory", 15, 1.0f, true);
            }
            else if (currentHand.Equals(jjyxHand))
            {
                JJYXFire();
                SoundManager.PlayNewBieGunSound("MissileShoot");
            }

            GenerateBulletHole();
        }

        private void AK47Damage()
        {
            // The AK47 hits something only when the aim state is Target.
            if (state == AimState.Target)
            {
                GunDamage();
            }
        }

        private void JJYXFire()
        {
            Transform missile = InstantiateHelper.Instance.Instantiate("Scenes/scene_newbieguide_asset", "zidan").transform;
            MissileMove mm = missile.GetComponent(Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.MissileMove")) as MissileMove;
            if (mm != null)
            {
                // A temporary child of the eye, placed at the muzzle offset, turns that offset
                // into a world position for the missile. The missile then faces a point 1000 units
                // along the view and the helper object is destroyed.
                GameObject GO = new GameObject("NewGo");
                GO.transform.SetParent(eye);
                GO.transform.SetLocalTrans(new Vector3(9f, -7.9f, 43.7f), Quaternion.identity, 1.0f);
                missile.SetWorldTrans(GO.transform.position, Quaternion.identity, 0.5f);
                missile.LookAt(eye.position + (eye.forward * 1000));
                Destroy(GO);

                mm.Init(MissileType.Bullet, 0, 0);
            }
            if (missile.gameObject != null)
            {
                // The missile object is removed after five seconds whether or not it hit anything.
                Destroy(missile.gameObject, 5f);
            }
        }

        /// <summary>
        /// Damage from a missile impact also adds 3 or 4 energy to the UI before the shared damage
        /// path runs.
        /// </summary>
        public void JJYXDamage(Animator anim)
        {
            UI.AddEnergy(UnityEngine.Random.Range(3, 5));
            currentHitAnimator = anim;
            GunDamage();
        }

        public void GunDamage()
        {
            if (currentHitAnimator != null)
            {
                // A missing hit count starts at zero.
                if (HitCounts[currentHitAnimator.name] == null)
                    HitCounts[currentHitAnimator.name] = 0;

                int hitCount = (int)HitCounts[currentHitAnimator.name];

                // GetHitNum must run before the cast of CurrentHp on the next line, because it
                // creates the hit-point entry on the first hit.
                GetHitNum();

                // Hit points never drop below zero. For example, 50 minus 62 is stored as 0.
                int latest = (int)CurrentHp[currentHitAnimator.name] - currentHitNum;
                if (latest < 0)
                {
                    latest = 0;
                }
                

                // The blood bar receives the old and new values so it can draw the drop, and only
                // after that is the new value stored.
                SetBloodData(currentHitAnimator.name, (int)CurrentHp[currentHitAnimator.name], latest, (int)MaxHp[currentHitAnimator.name], currentHitAnimator.name);
                CurrentHp[currentHitAnimator.name] = latest;

                ShowDamage();

                hitCount = CaculateKillInfo(hitCount);
                HitCounts[currentHitAnimator.name] = hitCount;

                HitEffect();
                if (latest == 0)
                {
                    // The boss survives a zero reading while currentBossLife is at least 1, and
                    // currentHitAnimator is kept for the next shot.
                    if (currentHitAnimator.name == "boss" && currentBossLife >= 1)
                    {
                        return;
                    }

                    BeKilled(currentHitAnimator);
                    // Once dead, the enemy's whole parent hierarchy moves to the Default layer,
                    // and the current target is cleared.
                    SetLayer(currentHitAnimator.transform.parent.gameObject, LayerMask.NameToLayer("Default"));
                    currentHitAnimator = null;
                }
            }
        }

        private void ResetFireState()
        {
            if (currentAnimationTimer == 0 && currentFire != null)
                currentFire.SetBool("Trigger_Attack", false);

        }

        /// <summary>
        /// Returns hand animation lengths in milliseconds, matched by object name. For the AK47
        /// these are Attack 100, Reload 1617 and Raise 495. Any other animation, and every
        /// animation of other weapons, gets 400.
        /// </summary>
        private float GetAnimationDuartionTimer(GameObject currentHand, String animationName)
        {
            if (currentHand.name == ak47Hand.name)
            {
                if (animationName == "Attack")
                {
                    return 100;
                }
                else if (animationName == "Reload")
                {
                    return 1617;
                }
                else if (animationName == "Raise")
                {
                    return 495;
                }
            }
            else
            {
                return 400;
            }
            return 400;
        }

        private void GenerateBulletHole()
        {
            Vector3 ret = Vector3.zero;
            float _yaw = (float)MyPlayerManager.Instance.MyEntity.ViewYaw;
            float _pitch = (float)MyPlayerManager.Instance.MyEntity.ViewPitch;

            Vector3D mknormal = new Vector3D();
            Maths.anglesToVector(_yaw, _pitch, mknormal);

            RaycastHit hit;
            // A 2000-unit ray from the eye with mask 4096, which selects layer 12 only. If that
            // misses, the iOS wall check is tried, and the first hit gets a bullet hole.
            if (Physics.Raycast(new Ray(eye.position, eye.forward), out hit, 2000, 4096) || CollisionUtility.HasHitTheWallInIos(eye.position, eye.forward, ref hit, 2000))
            {
                BulletHoleManager.Instance.AddClientBulletHole(hit.point, hit.normal, 0);
            }
        }

        public void SetBloodData(string _id, int _from, int _to, int _maxHp, string career)
        {

            // Existing entries are overwritten and new ids are added, so MaxHp, From and To always
            // hold the same set of ids.
            if (MaxHp.Contains(_id))
            {
                MaxHp[_id] = _maxHp;
                From[_id] = _from;
                To[_id] = _to;
            }
            else
            {
                MaxHp.Add(_id, _maxHp);
                From.Add(_id, _from);
                To.Add(_id, _to);
            }

            UI.SetBloodBarType(career);
            UI.BloodBar.SetActive(true);
            DrawBloodBar(_id);
        }
    }
}
