/*
 * Drives the enemies of a scripted tutorial stage: zombie behaviour, enemy spawning, camera
 * switching and aim assist. A small state-driven zombie AI is reached through the static Instance.
 * A coroutine brings Sindy, four zombies and Step6Zombie into play one after another, and records
 * hit points in the MaxHp and CurrentHp hashtables under each object's parent name. Camera helpers
 * switch between the third camera and eye. Aim assist runs in three parts: ChooseTarget picks the
 * enemy in enemyList closest to the view direction, FindHead finds its head bone, and
 * NewBieAutoAbsorb turns the command's camera yaw and pitch toward that point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Render.FX;
using DG.Tweening;
using SSJJ.Render;
using SSJJ.Model;
using SSJJ.Control;
using SSJJ.Manager;
using UnityEngine.Events;
using System;
using Loader;
using UnityEngine.UI;


namespace SSJJ.Battle
{
    public partial class NewBieController3 : MonoBehaviour
    {
        /// <summary>
        /// Static handle read by ZomBieCtrl to reach XiaoMing and player, so those calls need it
        /// set to a live controller first.
        /// </summary>
        public static NewBieController3 Instance = null;

        private static int ID = 0;
        private static int KillCount = 0;
        public NewBieSpeekUI SpeekUI = new NewBieSpeekUI();
        public int Step = 0;
        public int currentMoveDirection = 0;
        public int currentRotateDirection = 0;

        /// <summary>
        /// Base class for the AI. It holds the controlled transform, that transform's Animator and
        /// the current ZombieState. Enter, Excute and Exit are empty hooks for subclasses to
        /// override.
        /// </summary>
        public class AICtrl
        {
            protected Transform Mytrans;
            protected Animator Animator;
            protected ZombieState State;

            public AICtrl(Transform trans)
            {
                Mytrans = trans;
                // GetComponent yields null when the object has no Animator, so subclasses test
                // Animator before using it.
                Animator = trans.GetComponent<Animator>();
            }

            public virtual void Enter()
            {

            }

            public virtual void Excute()
            {

            }

            public virtual void Exit()
            {

            }
        }

        /// <summary>
        /// Zombie AI: each Excute call runs one tick of the current State. MoveTo only sets the run
        /// flag and checks distance; this class never changes the transform's position.
        /// </summary>
        public class ZomBieCtrl : AICtrl
        {
            public ZomBieCtrl(Transform trans) : base(trans)
            {
            }

            /// <summary>
            /// States other than MoveToXM, ToPlayer and Attack do nothing here.
            /// </summary>
            public override void Excute()
            {
                switch (State)
                {
                    case ZombieState.MoveToXM:
                        MoveTo(Instance.XiaoMing.transform);
                        break;
                    case ZombieState.ToPlayer:
                        MoveTo(Instance.player);
                        break;
                    case ZombieState.Attack:
                        Attack();
                        break;
                }
            }

            /// <summary>
            /// Replaces the state directly, without calling Enter or Exit.
            /// </summary>
            public void SetState(ZombieState state)
            {
                State = state;
            }

            void MoveTo(Transform tgt)
            {
                if (Animator != null)
                {
                    Animator.SetBool("IS_LEGS_RUN", true);
                }
                // Logs the distance at error level on every tick while moving.
                Debug.LogError(Mytrans.name + " to "+ tgt.name + " Dis: "+Vector3.Distance(Mytrans.position, tgt.position));
                // The threshold is 100 units. At 99.5 the state becomes Attack and Attack runs on
                // the next Excute. Nothing in this class leaves Attack again; only SetState can.
                if (Vector3.Distance(Mytrans.position, tgt.position) < 100)
                {
                    State = ZombieState.Attack;
                }
            }

            void Attack()
            {
                if (Animator != null)
                {
                    Animator.SetBool("IS_LEGS_RUN", false);
                    // The trigger is set again on every tick while in Attack.
                    Animator.SetTrigger("NEWBIE_ATTACK");
                }
            }

        }

        private Hashtable HitCounts = new Hashtable();
        private float currentAnimationTimer = 0;
        /// <summary>
        /// MaxHp and CurrentHp map an object name to a boxed int. The (int) casts elsewhere need
        /// every stored value to be an int. Step304 keys by the parent object's name, ChooseTarget
        /// by the listed transform's name, and the boss check uses "Boss01".
        /// </summary>
        public Hashtable From = new Hashtable();
        public Hashtable To = new Hashtable();

        public Hashtable MaxHp = new Hashtable();
        public Hashtable CurrentHp = new Hashtable();

        private string lastId = "";
        private int currentValue = -1;
        public AimState state = AimState.None;
        private AimSize size = AimSize.Medium;
        private Vector3 halfSize = new Vector3(50, 85, 50);
        public Vector3 lastPos = new Vector3();
        public bool AnimSwith = true;

        public int currentBossLife = 5;
        bool shoudUpdate = true;
        Vector3 currentHitPosition = Vector3.zero;
        bool updateAim = true;
        int lastMaxHp = 0;
        float maxWaitTime = 0;
        bool MusicDone = false;

        /// <summary>
        /// Sets the run flag and waits frame by frame until XiaoMing is near a fixed point, then
        /// stops him and turns him to yaw 25. The coroutine never moves him itself, so it only ends
        /// if something else brings him there. isXiaoMingMove stays true the whole time.
        /// </summary>
        private IEnumerator XiaoMingMove()
        {
            isXiaoMingMove = true;
            XiaoMingMoveCount = 0;

            XiaoMing.SetBool("IsLegsRun", true);

            // Height is flattened to 0, so only horizontal distance counts. For example, a
            // position of (-752, 30, 2646) is 7 units away and ends the loop.
            while (Vector3.Distance(new Vector3(XiaoMing.transform.position.x, 0, XiaoMing.transform.position.z), new Vector3(-759, 0, 2646)) > 10)
            {
                yield return new WaitForEndOfFrame();
            }

            XiaoMing.SetBool("IsLegsRun", false);
            XiaoMing.transform.localRotation = Quaternion.Euler(0, 25, 0);
            isXiaoMingMove = false;
        }

        float maxTime = 0f;
        int RunCount = 0;

        /// <summary>
        /// Step304 overwrites index 11 of these lists, so each one must already hold at least 12
        /// entries.
        /// </summary>
        public List<Vector3> SindyPosList = new List<Vector3>();
        public List<Vector3> Zombie1PosList = new List<Vector3>();
        public List<Vector3> Zombie2PosList = new List<Vector3>();
        public List<Vector3> Zombie3PosList = new List<Vector3>();
        public List<Vector3> Zombie4PosList = new List<Vector3>();
        private float AttackSpeed = 0.1f;
        private float step6ZombieAttackAnimationTimer = 0f;
        public bool step172done = false;
        public bool shouldMoveToLeft = false;
        public bool shouldAutoRoate = false;
        private bool canfire = true;
        private bool toNormal = false;
        private bool hasFire = false;
        private float step172timer = 0f;
        private float step172MoveLeftTimer = 0f;
        public float TimeScale = 1f;
        private float curBossAttackTimer = 0f;
        private float curXMAttackTimer = 0f;
        private float curSDAttackTimer = 0f;
        private bool BossCanAttack = false;
        private bool XMCanAttack = false;
        private bool SDCanAttack = false;
        private float[] AttackTimer = new float[5];
        private bool[] CanAttack = new bool[5];
        private int shotCount = 0;
        public float timeScale = 1f;
        public bool AutoAbsorb = false;
        private float LandHeight = -654f;
        private bool restrict303Yaw = false;
        private float curLookAtTimer = 0f;
        private int XinDiMoveCount = 0;
        private bool isXinDiMove = false;
        private int XiaoMingMoveCount = 0;
        private bool isXiaoMingMove = false;
        /// <summary>
        /// Stays at MaxValue until set elsewhere. While it does, the span in Step318Update is
        /// negative and no step change happens.
        /// </summary>
        private System.DateTime waitTime = System.DateTime.MaxValue;

        /// <summary>
        /// Spawns the enemies for this step in stages. Each stage runs through WaitToDo with its
        /// delay, and the yields keep the stages in order. Each character stage plays a speech
        /// line; its callback adds hit points and stores the actor's position at index 11. The
        /// actor then turns toward XiaoMing's current position over 0.5 and starts its path at 11
        /// once the turn ends.
        /// </summary>
        public IEnumerator Step304()
        {
            step172timer = 0f;
            curLookAtTimer = 0f;
            yield return StartCoroutine(WaitToDo(1, delegate
            {
                // Reads the BGM/Step3 clip length into maxTime and maxWaitTime. The clip must
                // exist under Resources, or .length throws on the null result.
                maxTime = ((AudioClip)Resources.Load("BGM/Step3")).length;
                maxWaitTime = maxTime;
                Debug.Log(maxTime);
                MusicDone = false;
                Speek(7, delegate
                {
                    // The Step check stops the hit-point and position setup if Step is no longer
                    // 304 when the callback runs.
                    if (Step == 304)
                    {
                        Sindy.SetFloat("AttackSpeed", AttackSpeed);


                        if (Scene.Sindy.ToString() != "null")
                        {
                            // Hit points stack. An entry at 100/60 becomes 200/160, while a new
                            // name starts at 100/100. The Contains test matters because
                            // Hashtable.Add throws on an existing key.
                            if (MaxHp.Contains(Scene.Sindy.transform.parent.name))
                            {
                                MaxHp[Scene.Sindy.transform.parent.name] = ((int)MaxHp[Scene.Sindy.transform.parent.name]) + 100;
                                CurrentHp[Scene.Sindy.transform.parent.name] = ((int)CurrentHp[Scene.Sindy.transform.parent.name]) + 100;
                            }
                            else
                            {
                                MaxHp.Add(Scene.Sindy.transform.parent.name, 100);
                                CurrentHp.Add(Scene.Sindy.transform.parent.name, 100);
                            }
                            SindyPosList[11] = Scene.Sindy.transform.parent.position;
                        }
                    }
                });

                // DOLookAt aims at XiaoMing's position as of this call. SindyStartMove runs only
                // after the 0.5 rotation completes.
                DG.Tweening.ShortcutExtensions.DOLookAt(Scene.Sindy.transform.parent, XiaoMing.transform.position, 0.5f, AxisConstraint.None, null).OnComplete(() =>
                {
                    SindyStartMove(11);
                });
            }));

            yield return StartCoroutine(WaitToDo(1, delegate
            {
                Speek(8, delegate
                {
                    if (Step == 304)
                    {
                        Zombie1.SetFloat("AttackSpeed", AttackSpeed);


                        if (Scene.Zombie1.ToString() != "null")
                        {
                            if (MaxHp.Contains(Scene.Zombie1.transform.parent.name))
                            {
                                MaxHp[Scene.Zombie1.transform.parent.name] = ((int)MaxHp[Scene.Zombie1.transform.parent.name]) + 100;
                                CurrentHp[Scene.Zombie1.transform.parent.name] = ((int)CurrentHp[Scene.Zombie1.transform.parent.name]) + 100;
                            }
                            else
                            {
                                MaxHp.Add(Scene.Zombie1.transform.parent.name, 100);
                                CurrentHp.Add(Scene.Zombie1.transform.parent.name, 100);
                            }
                            Zombie1PosList[11] = Scene.Zombie1.transform.parent.position;
                        }
                    }
                });
                // Unlike Sindy's stage, each zombie stage activates the parent object before its
                // turn tween starts.
                Scene.Zombie1.transform.parent.gameObject.SetActive(true);
                DG.Tweening.ShortcutExtensions.DOLookAt(Scene.Zombie1.transform.parent, XiaoMing.transform.position, 0.5f, AxisConstraint.None, null).OnComplete(delegate
                {
                    // Of all the stages, only Zombie1's completion increments RunCount.
                    RunCount++;
                    Zombie1StartMove(11);
                });
            }));

            yield return StartCoroutine(WaitToDo(1, delegate
            {
                Speek(9, delegate
                {
                    if (Step == 304)
                    {
                        Zombie2.SetFloat("AttackSpeed", AttackSpeed);


                        if (Scene.Zombie2.ToString() != "null")
                        {
                            if (MaxHp.Contains(Scene.Zombie2.transform.parent.name))
                            {
                                MaxHp[Scene.Zombie2.transform.parent.name] = ((int)MaxHp[Scene.Zombie2.transform.parent.name]) + 100;
                                CurrentHp[Scene.Zombie2.transform.parent.name] = ((int)CurrentHp[Scene.Zombie2.transform.parent.name]) + 100;
                            }
                            else
                            {
                                MaxHp.Add(Scene.Zombie2.transform.parent.name, 100);
                                CurrentHp.Add(Scene.Zombie2.transform.parent.name, 100);
                            }
                            Zombie2PosList[11] = Scene.Zombie2.transform.parent.position;
                        }
                    }
                });
                Scene.Zombie2.transform.parent.gameObject.SetActive(true);

                DG.Tweening.ShortcutExtensions.DOLookAt(Scene.Zombie2.transform.parent, XiaoMing.transform.position, 0.5f, AxisConstraint.None, null).OnComplete(delegate
                {
                    Zombie2StartMove(11);
                });
            }));
            yield return StartCoroutine(WaitToDo(1, delegate
            {
                Speek(10, delegate
                {
                    if (Step == 304)
                    {
                        Zombie3.SetFloat("AttackSpeed", AttackSpeed);


                        if (Scene.Zombie3.ToString() != "null")
                        {
                            if (MaxHp.Contains(Scene.Zombie3.transform.parent.name))
                            {
                                MaxHp[Scene.Zombie3.transform.parent.name] = ((int)MaxHp[Scene.Zombie3.transform.parent.name]) + 100;
                                CurrentHp[Scene.Zombie3.transform.parent.name] = ((int)CurrentHp[Scene.Zombie3.transform.parent.name]) + 100;
                            }
                            else
                            {
                                MaxHp.Add(Scene.Zombie3.transform.parent.name, 100);
                                CurrentHp.Add(Scene.Zombie3.transform.parent.name, 100);
                            }
                            Zombie3PosList[11] = Scene.Zombie3.transform.parent.position;
                        }
                    }
                });
                Scene.Zombie3.transform.parent.gameObject.SetActive(true);

                DG.Tweening.ShortcutExtensions.DOLookAt(Scene.Zombie3.transform.parent, XiaoMing.transform.position, 0.5f, AxisConstraint.None, null).OnComplete(delegate
                {
                    Zombie3StartMove(11);
                });
            }));

            yield return StartCoroutine(WaitToDo(1, delegate
            {
                Speek(11, delegate
                {
                    if (Step == 304)
                    {
                        Zombie4.SetFloat("AttackSpeed", AttackSpeed);

                        if (Scene.Zombie4.ToString() != "null")
                        {
                            if (MaxHp.Contains(Scene.Zombie4.transform.parent.name))
                            {
                                MaxHp[Scene.Zombie4.transform.parent.name] = ((int)MaxHp[Scene.Zombie4.transform.parent.name]) + 100;
                                CurrentHp[Scene.Zombie4.transform.parent.name] = ((int)CurrentHp[Scene.Zombie4.transform.parent.name]) + 100;
                            }
                            else
                            {
                                MaxHp.Add(Scene.Zombie4.transform.parent.name, 100);
                                CurrentHp.Add(Scene.Zombie4.transform.parent.name, 100);
                            }

                            Zombie4PosList[11] = Scene.Zombie4.transform.parent.position;
                        }
                    }
                });
                Scene.Zombie4.transform.parent.gameObject.SetActive(true);

                DG.Tweening.ShortcutExtensions.DOLookAt(Scene.Zombie4.transform.parent, XiaoMing.transform.position, 0.5f, AxisConstraint.None, null).OnComplete(() =>
                {
                    Zombie4StartMove(11);
                });
            }));

            // The last stage has no speech line and no Step check. It gives Step6Zombie 200 hit
            // points and activates it, with no turn or path start.
            yield return StartCoroutine(WaitToDo(3, delegate
            {
                Scene.Step6Zombie.SetFloat("AttackSpeed", AttackSpeed);

                if (Scene.Step6Zombie.ToString() != "null")
                {
                    if (MaxHp.Contains(Scene.Step6Zombie.transform.parent.name))
                    {
                        MaxHp[Scene.Step6Zombie.transform.parent.name] = ((int)MaxHp[Scene.Step6Zombie.transform.parent.name]) + 200;
                        CurrentHp[Scene.Step6Zombie.transform.parent.name] = ((int)CurrentHp[Scene.Step6Zombie.transform.parent.name]) + 200;
                    }
                    else
                    {
                        MaxHp.Add(Scene.Step6Zombie.transform.parent.name, 200);
                        CurrentHp.Add(Scene.Step6Zombie.transform.parent.name, 200);
                    }

                }
                Scene.Step6Zombie.transform.parent.gameObject.SetActive(true);

            }));


        }

        /// <summary>
        /// TimeSpan.Seconds is the seconds component of the elapsed time. With 5 s elapsed since
        /// waitTime it reads 5, and Step becomes 319.
        /// </summary>
        public void Step318Update()
        {
            if ((System.DateTime.Now - waitTime).Seconds > 3)
            {
                Step = 319;
            }

        }

        /// <summary>
        /// Attaches the third camera to the given transform at its origin, turned -90 degrees in
        /// yaw relative to it.
        /// </summary>
        public void SetThirdCamera(Transform parent)
        {
            Scene.ThirdCamera.transform.SetParent(parent);
            Scene.ThirdCamera.transform.localPosition = new Vector3(0, 0, 0);
            Scene.ThirdCamera.transform.localRotation = Quaternion.Euler(0, -90, 0);
        }

        /// <summary>
        /// ShowThirdCamera and HideThirdCamera swap which one of the third camera and eye is
        /// active.
        /// </summary>
        public void ShowThirdCamera()
        {
            Scene.ThirdCamera.gameObject.SetActive(true);
            eye.gameObject.SetActive(false);

        }

        public void HideThirdCamera()
        {
            Scene.ThirdCamera.gameObject.SetActive(false);
            eye.gameObject.SetActive(true);
        }

        /// <summary>
        /// Fades in from black: the overlay is set fully opaque, then its alpha tweens to 0 over
        /// duration.
        /// </summary>
        public void CameraFade(float duration)
        {
            cameraFade.color = Color.black;
            cameraFade.DOFade(0, duration);
        }

        IEnumerator GenarateBossSkill()
        {
            curBossAttackTimer = 0;
            yield return new WaitForSeconds(1);

            // CurrentHp must hold "Boss01" here. A missing key returns null, and the unboxing cast
            // then throws.
            if (Scene.Boss.ToString() != "null" && (int)CurrentHp["Boss01"] > 0) BossLegsAttack();
            yield return new WaitForSeconds(1);

            Speek(23);
            yield return new WaitForSeconds(1);
            UseSkill();
            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// WaitForSeconds counts scaled time, so at a time scale of 0.2 the 0.5 wait lasts about
        /// 2.5 real seconds before the scale returns to 1.
        /// </summary>
        IEnumerator TimeSlow()
        {
            yield return new WaitForSeconds(0.2f);
            Time.timeScale = 0.2f;

            yield return new WaitForSeconds(0.5f);
            Time.timeScale = 1;
        }

        /// <summary>
        /// Candidate targets for aim assist. AddEnemy and RemoveEnemy keep each transform in the
        /// list at most once.
        /// </summary>
        public List<Transform> enemyList = new List<Transform>();


        /// <summary>
        /// Subtracted from the head bone's position, so the assist aims 25 units below it.
        /// </summary>
        public Vector3 OffSet = new Vector3(0, 25, 0);


        public void AddEnemy(Transform go)
        {
            if (!enemyList.Contains(go))
            {
                enemyList.Add(go);
            }
        }

        public void RemoveEnemy(Transform go)
        {
            if (enemyList.Contains(go))
            {
                enemyList.Remove(go);
            }
        }

        /// <summary>
        /// Returns the living enemy with the smallest angle from eye.forward inside the given cone,
        /// or null if there is none. Enemies with no CurrentHp entry count as alive. With a cone of
        /// 45, enemies at 10° (dot 0.985) and 30° (dot 0.866) give the 10° one. On a tie, the
        /// earlier list entry wins because the comparison is strict.
        /// </summary>
        public Transform ChooseTarget(float angle)
        {
            Transform target = null;
            float dotMax = -1;

            foreach (var item in enemyList)
            {
                if (CurrentHp.Contains(item.name) && (int)CurrentHp[item.name] <= 0) continue;

                Vector3 tmp = (item.position - eye.position).normalized;

                if (Vector3.Angle(tmp, eye.forward) > angle)
                    continue;

                float dot = Vector3.Dot(tmp, eye.forward);
                if (dot > dotMax)
                {
                    dotMax = dot;
                    target = item;
                }
            }
            return target;
        }

        /// <summary>
        /// Multiplier applied to the pull while the player is actively aiming.
        /// </summary>
        public float adsorbWeight = 0.1f;

        /// <summary>
        /// Rewrites cmd.CameraYaw and cmd.CameraPitch in place. Both are hundredths of a degree, in
        /// a frame where engine yaw is 90 minus CameraYaw/100 and engine pitch is minus
        /// CameraPitch/100. For example, CameraYaw 9000 means engine yaw 0.
        /// </summary>
        public void NewBieAutoAbsorb(UserCmd cmd)
        {

            if (!AutoAbsorb || enemyList.Count <= 0)
                return;

            Transform target = ChooseTarget(45);
            if (target == null) return;

            Transform head = FindHead(target);
            if (head == null) return;

            Vector3 firePos = eye.transform.position;
            Vector3 hitPos = head.position - OffSet;

            // Casts up to 10000 units toward the aim point and adjusts only when the first
            // collider hit is on the Enemy layer, so a target behind cover does not pull.
            if (Physics.Raycast(firePos, (hitPos - firePos), out hitInfo, 10000f))
            {
                if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                {

                    float pitch = (float)(-cmd.CameraPitch / 100f);
                    float yaw = (float)(90 - cmd.CameraYaw / 100f);

                    Quaternion r1 = Quaternion.LookRotation(hitPos - firePos);
                    Quaternion r2 = Quaternion.Euler(pitch, yaw, 0);

                    float angle = Quaternion.Angle(r1, r2);

                    // The chord is the straight gap, at target range, between the current aim and
                    // the target: 2·d·sin(θ/2). At d=1000 and θ=10° it is about 174.3, so turn is
                    // 0.387. Speed is then 10/0.387 × 16/1000 ≈ 0.41 degrees for a 16 ms frame.
                    // For small angles the pull is about 25800/d degrees per second, so near
                    // targets pull harder.
                    float chord = 2 * (hitPos - firePos).magnitude * Mathf.Sin(angle / 2 * Mathf.PI / 180f);
                    float turn = chord / 450;
                    float speed = turn != 0 ? angle / turn * cmd.FrameInterval / 1000 : 0;

                    float weight = speed;
                    // On mobile, each right-half touch that moved this frame multiplies weight by
                    // adsorbWeight, so two such touches give 0.01 of the speed. A finger with no
                    // tracked entry gets a new MobileTouch built from the Touch, which is not
                    // stored in touchs.
                    if (ControlManager.Instance.Controller is MobileControl)
                    {
                        MobileControl mc = (MobileControl)ControlManager.Instance.Controller;
                        for (int i = 0; i < Input.touchCount; i++)
                        {
                            Touch t = Input.GetTouch(i);
                            MobileTouch tb = mc.touchs[t.fingerId] as MobileTouch;
                            if (tb == null)
                            {
                                tb = new MobileTouch(t);
                                tb.FirstTouch = true;
                            }
                            else
                            {
                                tb.FirstTouch = false;
                            }

                            if (tb.InRightScreen && tb.IsMoveThisFrame)
                            {
                                weight *= adsorbWeight;
                            }
                        }
                    }
                    else if (ControlManager.Instance.Controller is WindowsControl)
                    {
                        float tx = Input.GetAxis("Mouse X");
                        float ty = Input.GetAxis("Mouse Y");

                        // Any change in the mouse axis values since the last call counts as active
                        // aiming.
                        if (System.Math.Abs(lastx - tx) > 0 || System.Math.Abs(lasty - ty) > 0)
                        {
                            lastx = tx;
                            lasty = ty;
                            weight *= adsorbWeight;
                        }
                    }

                    // Weight is zero when the aim is already on target, because the angle and turn
                    // are both 0, or when FrameInterval is 0.
                    if (weight == 0) return;

                    // RotateTowards moves at most weight degrees toward the target and stops on it
                    // without overshooting.
                    Quaternion r3 = Quaternion.RotateTowards(r2, r1, weight);
                    yaw = r3.eulerAngles.y;
                    pitch = r3.eulerAngles.x;

                    while (yaw < -180) yaw += 360;
                    while (yaw > 180) yaw -= 360;
                    while (pitch < -180) pitch += 360;
                    while (pitch > 180) pitch -= 360;
                    // eulerAngles lie in 0–360, so the loops above wrap them into -180..180 before
                    // converting back. An engine pitch of 350 becomes -10 and then CameraPitch
                    // 1000; an engine yaw of 30 gives CameraYaw 6000.
                    yaw = (90 - yaw) * 100;
                    pitch = -pitch * 100;

                    cmd.CameraYaw = yaw;
                    cmd.CameraPitch = pitch;
                }
            }
        }
        /// <summary>
        /// Humanoid rigs use the Head bone. Other rigs try a Bip01 path through Spine2 and then one
        /// without it. The result is null when there is no Animator or no path matches, and
        /// NewBieAutoAbsorb then returns early.
        /// </summary>
        private Transform FindHead(Transform parent)
        {
            Transform tmp = null;
            Animator animator = parent.GetComponent<Animator>();

            if (animator != null)
            {
                if (animator.isHuman)
                { tmp = animator.GetBoneTransform(HumanBodyBones.Head); }
                else
                {
                    tmp = parent.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head");

                    if (tmp == null)
                    {
                        tmp = parent.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head");
                    }
                }
            }
            return tmp;
        }

        /// <summary>
        /// Sets the flag that NewBieAutoAbsorb checks before doing anything.
        /// </summary>
        private void SetAutoAbsorb(bool absorb)
        {
            AutoAbsorb = absorb;
        }
    }
}
