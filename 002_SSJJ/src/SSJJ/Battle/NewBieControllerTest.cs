/*
 * Runs a scripted tutorial shooting scene. Each frame, Update syncs the local player entity with
 * the scene transforms, builds a user command, runs player movement under the direction masks, and
 * writes the result back to the transforms. A Step counter is advanced by touch, mouse, key and
 * position checks in OnMobileTouch; SkipToNextStep coroutines poll that counter. Shots arrive as
 * "LocalAnimation" events. They damage the enemy animator that UpdateAim last found under the
 * crosshair, and drive the per-name HP tables, the tweened blood bar, damage numbers and kill
 * events. currentAnimationTimer gates both firing and the walk/stand animation switches.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Control;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Constants;
using System.Collections.Generic;
using SSJJ.Utility;
using SSJJ.Render.FX;
using SSJJ.Data;
using Object = UnityEngine.Object;
using System;
using UnityEngine.UI;
using SSJJ.Model.Weapon;
using SSJJ.Sound;

namespace SSJJ.Battle
{
	public class NewBieControllerTest : MonoBehaviour {

		public NewBieGuideUI UI;
		public ButtonNewBieGuideUi ButtonUI;
		public NewBieScene3 Scene;

		private Animator XiaoMing { get { return Scene.xiaoming; } }
		private Animator Sindy { get { return Scene.sindy; } }

		/// <summary>
		/// Assigned in Start rather than Awake, so it stays null until this component's first frame
		/// has begun.
		/// </summary>
		public static NewBieControllerTest Instance = null;
		/// <summary>
		/// Running id for damage popups, incremented once per ShowDamage call; being static, it
		/// keeps counting across instances.
		/// </summary>
		private static int ID = 0;
		/// <summary>
		/// Static kill tally used for kill events; the kill that brings it to 1 is flagged as first
		/// blood, and it is not reset when a new instance is created.
		/// </summary>
		private static int KillCount = 0;

		public NewBieSpeekUI SpeekUI = new NewBieSpeekUI();
		/// <summary>
		/// Tutorial progress: raised by OnMobileTouch, checked by RestrictPlayerPitch and waited on
		/// by SkipToNextStep.
		/// </summary>
		public int Step = 0;

		/// <summary>
		/// Bit masks built from UP, DOWN, LEFT and RIGHT. A mask of 0 freezes that part: the entity
		/// is then read back from the transform instead of being written to it.
		/// </summary>
		public int currentMoveDirection = 0;
		public int currentRotateDirection = 0;
		/// <summary>
		/// Milliseconds left in the current hand animation; firing and walk/stand switching wait
		/// until it reaches exactly 0.
		/// </summary>
		private float currentAnimationTimer = 0;
		/// <summary>
		/// Per-target values keyed by animator name, holding the int that CaculateKillInfo returns
		/// for that target.
		/// </summary>
		private Hashtable HitCounts = new Hashtable();

		/// <summary>
		/// These four tables are keyed by enemy animator name and hold boxed ints; CurrentHp and
		/// MaxHp are seeded lazily by GetHitNum on the first hit.
		/// </summary>
		public Hashtable From = new Hashtable();
		public Hashtable To = new Hashtable();
		public Hashtable MaxHp = new Hashtable();
		public Hashtable CurrentHp = new Hashtable();

		/// <summary>
		/// lastId, from, to, maxhp and currentValue hold blood bar tween state; currentValue is -1
		/// right after a tween starts and before its first update.
		/// </summary>
		private string lastId = "";
		private int from;
		private int to;
		private int maxhp;
		private int currentValue = -1;
		
		private const int UP = 1;
		private const int DOWN = 2;
		private const int LEFT = 4;
		private const int RIGHT = 8;

		private Func<bool> ResultDelegate;

		/// <summary>
		/// Computed by UpdateAim; damage is applied only while it is Target.
		/// </summary>
		public AimState state = AimState.None;
		private AimSize size = AimSize.Medium;
		private Vector3 halfSize = new Vector3(50, 85, 50);
		private Aim aim;
		private Animator currentHand;
		private Animator currentGun;
		private Animator currentFire;

		// 射击检测;
		public RaycastHit hit;
		public Transform player;
		public Transform body;
		public Transform eye;
		public Vector3 lastPos = new Vector3();
		private Animator CameraAnimator;

		public Animator ak47Fire;
		public Animator ak47Hand;
		public Animator ak47Gun;

		private Vector3 currentHitPosition = Vector3.zero;

		private Image cameraFade;

		/// <summary>
		/// 当前子弹打中的对象的动画控制器;
		/// </summary>
		private Animator currentHitAnimator;
		/// <summary>
		/// Collider name from the last aim ray; a name ending in "Head" counts as a headshot.
		/// </summary>
		private string currentHitBone;
		/// <summary>
		/// Damage rolled for the current shot by GetHitNum.
		/// </summary>
		private int currentHitNum;

		void Awake()
		{
			// 修改这两个变量保证攻击之前要切换准星方向;
			currentMoveDirection = UP | DOWN | LEFT | RIGHT;
			// With every bit set, no movement or rotation axis is locked when the scene starts.
			currentRotateDirection = UP | DOWN | LEFT | RIGHT;

			player = Loader.ObjectUtility.FindObject("MyPlayer").transform;
			body = Loader.ObjectUtility.FindObject("Body").transform;
			eye = Loader.ObjectUtility.FindObject("Eye").transform;
		}

		// Use this for initialization
		void Start () {
			Instance = this;
			// Paired with the unsubscribe in OnDestroy so EventManager stops calling this handler
			// once the component is gone.
			EventManager.Instance.Event += eventHandler;
		}

		public bool AnimSwith = true;
		private int lastMaxHp = 0;
		void OnDestroy()
		{
			EventManager.Instance.Event -= eventHandler;
		}
		
		// Update is called once per frame
		void Update () {
			// 该NewBieScene3的Logic阶段;
			InitPlayerEntity();
			// The local entity must exist before anything below runs, since every later step
			// dereferences MyEntity.
			TimeManager.Instance.UpdateLocalTime();
			BattleGameManager.Instance.createLocalUserCmd();

			// 更新这帧的PlayerEntity数据;
			InitPlayerEntityPositionRotation();
			// 生成这帧需要的UserCmd数据;
			SavePlayerPosition();
			SavePlayerPitch();
			SavePlayerYaw();

			// 该ArmyScene3的UpdateAndRender阶段Update;
			MyPlayerManager.Instance.UpdateLocal(currentMoveDirection, currentRotateDirection);
			// The Save steps run before UpdateLocal so locked axes start from the transform's
			// current values; the restrict steps run after it so their clamps overwrite its output
			// before the render step writes transforms.
			RestrictPlayerYaw();
			RestrictPlayerPitch();

			// 该ArmyScene3的UpdateAndRender阶段Render;
			SetPlayerPositionRotation();
			RestrictPlayerPosition();
		}

		/// <summary>
		/// Only the hand object is toggled. The timer is set to the Raise length (495 ms for the
		/// AK47 hand, 297 otherwise) so shots and walk anims wait for the raise. hand and gun must
		/// be non-null.
		/// </summary>
		public void SwitchWeapon(Animator hand, Animator gun, Animator fire)
		{
			if (currentHand != null)
				currentHand.gameObject.SetActive(false);

			currentHand = hand;
			currentGun = gun;
			currentFire = fire;

			currentHand.gameObject.SetActive(true);
			currentAnimationTimer = GetAnimationDuartionTimer(currentHand.gameObject, "Raise");
			currentHand.PlayInFixedTime("Raise", 0, 0);
			currentGun.PlayInFixedTime("Raise", 0, 0);
		}

		/// <summary>
		/// Creates the default entity once; later frames keep whatever state it has reached.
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

		/// <summary>
		/// Runs on any frame where the entity's X is exactly 0. Unity's height axis y maps to
		/// entity Z and Unity z maps to entity Y. Command camera angles are stored multiplied by
		/// 100.
		/// </summary>
		private void InitPlayerEntityPositionRotation()
		{
			// 第一帧的逻辑，保证渲染和逻辑帧的角度，位置，pitch_x一致;
			if (MyPlayerManager.Instance.MyEntity.X == 0)
			{
				MyPlayerManager.Instance.MyEntity.X = player.position.x;
				MyPlayerManager.Instance.MyEntity.Y = player.position.z;
				MyPlayerManager.Instance.MyEntity.Z = player.position.y;

				MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(body.transform.localEulerAngles.y));
				MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(eye.transform.localEulerAngles.x));

				UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
				UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;

				UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100.0;
				UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100.0;
			}
		}

		/// <summary>
		/// When movement is fully locked, the entity follows wherever the scene has placed the
		/// player transform.
		/// </summary>
		private void SavePlayerPosition()
		{
			if (currentMoveDirection == 0)
			{
				MyPlayerManager.Instance.MyEntity.X = player.transform.position.x;
				MyPlayerManager.Instance.MyEntity.Y = player.transform.position.z;
				MyPlayerManager.Instance.MyEntity.Z = player.transform.position.y;
			}
		}

		/// <summary>
		/// If UP is cleared and the command pitch is above the entity's (e.g. ViewPitch 10 gives
		/// 1000 and CameraPitch is 1200), the command is reset to the eye's current pitch; DOWN
		/// works the same way for lower values.
		/// </summary>
		private void SavePlayerPitch()
		{
			// 上下都缩;
			if (((currentRotateDirection & UP) <= 0 && UserCmdManager.Instance.LastUserCmd.CameraPitch > MyPlayerManager.Instance.MyEntity.ViewPitch * 100)
			   || ((currentRotateDirection & DOWN) <= 0 && UserCmdManager.Instance.LastUserCmd.CameraPitch < MyPlayerManager.Instance.MyEntity.ViewPitch * 100))
			{
				MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(eye.transform.localEulerAngles.x));
				UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
				UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
			}
		}

		/// <summary>
		/// Both yaws are shifted up by 360 when negative so they are compared as non-negative
		/// angles; a cleared LEFT or RIGHT bit then snaps the command back to the body's current
		/// yaw, as in SavePlayerPitch.
		/// </summary>
		private void SavePlayerYaw()
		{
			// 将CameraYaw范围跟ViewYaw统一;
			var cameraYaw = MathUtility.makeAngleInRange(((float)UserCmdManager.Instance.LastUserCmd.CameraYaw) / 100f);
			// 将cameraYaw解析到[0,360];
			if (cameraYaw < 0)
				cameraYaw += 360;

			var viewYaw = MathUtility.makeAngleInRange((float)MyPlayerManager.Instance.MyEntity.ViewYaw);
			if (viewYaw < 0)
				viewYaw += 360;

			if (((currentRotateDirection & LEFT) <= 0 && cameraYaw > viewYaw)
			   || ((currentRotateDirection & RIGHT) <= 0 && cameraYaw < viewYaw))
			{
				MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(body.transform.localEulerAngles.y));
				UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
				UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;
			}
		}

		private void RestrictPlayerYaw()
		{
		}

		/// <summary>
		/// During Steps 5 to 7 the pitch is clamped to [-20, 200] and written to the eye, entity
		/// and command together; for example, 250 becomes 200.
		/// </summary>
		private void RestrictPlayerPitch()
		{
			// 第一步抬头的时候固定以下touch和下一步按钮;
			if (Step == 5 || Step == 6 || Step == 7) {
				float pitch = (float)MyPlayerManager.Instance.MyUnityPitch;
				// 抬头在抬头范围内;
				pitch = Mathf.Clamp(pitch, -20f, 200f);
				eye.transform.localEulerAngles = new Vector3(pitch, 0, 0);

				MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(pitch));
				UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
				UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
			}
		}

		/// <summary>
		/// lastPos is captured before any write, so it holds the previous frame's position. The Y/Z
		/// swap reverses the one used when reading, and each write is skipped while its mask is 0.
		/// </summary>
		private void SetPlayerPositionRotation()
		{
			var pitch = (float)MyPlayerManager.Instance.MyUnityPitch;
			var renderYaw = (float)MyPlayerManager.Instance.MyRenderYawUnity;

			// 备份上一帧的位置;
			lastPos = player.position;

			if (currentMoveDirection != 0)
				player.position = new Vector3((float)MyPlayerManager.Instance.MyEntity.X, (float)MyPlayerManager.Instance.MyEntity.Z, (float)MyPlayerManager.Instance.MyEntity.Y);

			if (currentRotateDirection != 0)
			{
				body.transform.localEulerAngles = new Vector3(0, renderYaw, 0);
				eye.transform.localEulerAngles = new Vector3(pitch, 0, 0);
			}
		}

		private void RestrictPlayerPosition()
		{
		
		}

		public void StepUpdate()
		{
		}

		/// <summary>
		/// The timer counts down in milliseconds: at 60 fps about 16.7 ms pass per frame, so a 100
		/// ms attack clears in about 6 frames. Walk and Stand are replayed only when the Walk flag
		/// actually changes. Moving sets the crosshair to Big, standing sets it to Medium.
		/// </summary>
		private void UpdateAnimation()
		{
			// 根据方向和速度控制角色动画播放;
			currentAnimationTimer -= Time.deltaTime * 1000;
			if (currentAnimationTimer < 0) currentAnimationTimer = 0;

			if (UserCmdManager.Instance.LastUserCmd.MoveForward != 0f || UserCmdManager.Instance.LastUserCmd.MoveRight != 0f)
			{
				if (currentHand != null && currentHand.gameObject.activeSelf && currentMoveDirection != 0
					&& currentAnimationTimer == 0f)
				{
					// 播放AK47Play动画要复现该语句;
					Invoke("ResetFireState", 0.03f);
					if (!currentHand.GetBool("Walk"))
					{
						currentHand.SetBool("Walk", true);
						currentGun.SetBool("Walk", true);
						currentHand.PlayInFixedTime("Walk", 0, 0);
						currentGun.PlayInFixedTime("Walk", 0, 0);
					
					}
					this.size = AimSize.Big;
				}
			}
			else
			{
				if (currentHand != null && currentHand.gameObject.activeSelf && currentAnimationTimer == 0f)
				{
					Invoke("ResetFireState", 0.03f);
					if (currentHand.GetBool("Walk"))
					{
						currentHand.SetBool("Walk", false);
						currentGun.SetBool("Walk", false);
						currentHand.PlayInFixedTime("Stand", 0, 0);
						currentGun.PlayInFixedTime("Stand", 0, 0);
					}
					this.size = AimSize.Medium;
				}
			}
		}

		/// <summary>
		/// On mobile, each active touch advances the Step transitions below. On desktop, W moves
		/// Step 2 to 3, and a left click moves 1 to 2 or 5 to 6. In one call a click at Step 1
		/// stops at 2, because the Step 5 check sees the new value.
		/// </summary>
		public void OnMobileTouch()
		{
			if (ControlManager.Instance.Controller is MobileControl)
			{
				MobileControl mc = (MobileControl)ControlManager.Instance.Controller;
				MobileTouch mt;
				// 判定find第几个Touch;
				for (int i = 0; i < Input.touchCount; i++)
				{

					Touch touch = Input.GetTouch(i);
					// A null result, meaning no entry or not a MobileTouch, gets a fresh
					// MobileTouch marked as the first touch.
					mt = mc.touchs[touch.fingerId] as MobileTouch;
					if (mt == null)
					{
						mt = new MobileTouch(touch);
						mt.FirstTouch = true;
					}
					else
					{
						mt.FirstTouch = false;
					}

					// 第一步屏幕上随便touchBegin;
					if(mt.InLeftScreen || mt.InRightScreen)
					{
						if (Step == 1)
						{
							Step = 2;
						}
					}

					// 第二步，防止用户多走;
					if (mt.InLeftScreen && mt.IsMoveThisFrame)
					{
						if (Step == 7) {
							Step = 8;
						}
					}

					// 点击Fire，Step开始走;
					if (mt.IsTouchFireButton) {
						if (Step == 5)
						{
							Step = 6;
						}
					}
				}
			}
			else
			{
				// 按w;
				if (Input.GetKey(KeyCode.W))
				{
					if (Step == 2)
					{
						Step = 3;
					}
				}

				// 点击鼠标;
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

			// 限制没走心动之前不会跳到Step4;
			if (Step == 3 || Step == 4)
			{
				// While Step is 3 or 4, the player cannot stand below x = 3100: they are pushed to
				// it and Step becomes 4.
				if (player.position.x < 3100)
				{
					player.position = new Vector3(3100, player.position.y, player.position.z);
					Step = 4;
				}
			}
			// 保证在Step4不会再进行Step3;
			if (Step == 4) {

			} 
			else if (Step == 6) {
				return;
			}
			// 限制走心动之前不会进入Riffle;
			else if (Step == 7) {
			}
		}

		/// <summary>
		/// Only "LocalAnimation" does any work, and its args must be a UserCmd.
		/// </summary>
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
				
			}
		}
		
		/// <summary>
		/// A shot needs button bit 64 and an expired animation timer. GetHitNum seeds HP before it
		/// is read, SetBloodData gets the old HP as "from", and CaculateKillInfo runs after the
		/// store so it sees the new HP. Example: 100 HP with a 120 head hit gives -20, clamped to
		/// 0; the bar tweens 100 to 0 and the kill is recorded.
		/// </summary>
		private void PredictNewBieUserCmd(object args)
		{
			var userCmd = args as UserCmd;

			if ((userCmd.Buttons & 64) > 0 && currentAnimationTimer == 0f)
			{
				if (currentHand != null)
				{
					GunAttack();
					
					if (state == AimState.Target)
					{
						

						if (currentHitAnimator != null)
						{
							// A missing entry reads as null in a Hashtable, so first hits start at
							// 0 before the unboxing cast.
							if (HitCounts[currentHitAnimator.name] == null)
								HitCounts[currentHitAnimator.name] = 0;

							int count = (int)HitCounts[currentHitAnimator.name];

							// Hit伤害;
							GetHitNum();
							int currentHp = (int)CurrentHp[currentHitAnimator.name] - currentHitNum;
							if (currentHp < 0)
								currentHp = 0;
							SetBloodData(currentHitAnimator.name, (int)CurrentHp[currentHitAnimator.name], currentHp, (int)MaxHp[currentHitAnimator.name], currentHitAnimator.name);
							CurrentHp[currentHitAnimator.name] = currentHp;;

							// 伤害数字;
							ShowDamage();

							// 计算击杀数据;
							count = CaculateKillInfo(count);

							HitCounts[currentHitAnimator.name] = count;

							// 击打粒子;
							HitEffect();
							if (currentHp == 0)
							{
								BeKilled(currentHitAnimator);

								// 防止死亡后此人头问题;
								SetLayer(currentHitAnimator.transform.parent.gameObject, LayerMask.NameToLayer("Default"));
								currentHitAnimator = null;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// An animator named exactly "boss" is left unchanged. Others drop layer 1 to weight 0,
		/// switch to the die animation and stop any iTween on their parent.
		/// </summary>
		public void BeKilled(Animator animator)
		{
			if (animator.name.Equals("boss"))
			{ 
				
			}
			else
			{
				animator.SetLayerWeight(1, 0f);
				animator.SetBool("IS_LEGS_WALK", false);
				// 启用死亡动画;
				animator.SetBool("IS_LEGS_DIE", true);

				iTween.Stop(animator.transform.parent.gameObject);
			}
		}

		/// <summary>
		/// Acts only when the stored HP is 0 or below. A kill sets the count to 2 for a normal
		/// target or 50 for "boss" and bumps KillCount. Only a normal kill raises the event; any
		/// other case returns hitCount unchanged.
		/// </summary>
		private int CaculateKillInfo(int hitCount)
		{
			// 判定爆头;
			var isheadhot = currentHitBone.EndsWith("Head");

			// 自己打到怪死亡后存数据;
			if (currentHitAnimator.name != "boss")
			{
				if ((int)CurrentHp[currentHitAnimator.name] <= 0)
				{
					hitCount = 2;
				
					KillCount += 1;

					KillPlayerInfoData data = new KillPlayerInfoData();
					data.Headshot = isheadhot;
					data.CurKillNum = KillCount;
					data.WeaponName = "ar15";

					// 第一滴血;
					if (KillCount == 1)
						data.FirstBlood = true;

					// 抛出事件，禁止外界调用;
					EventManager.Instance.RaiseEvent("LoaclKillPlayerInfo", data, null, true);
				}
			}
			else
			{
				if ((int)CurrentHp[currentHitAnimator.name] <= 0)
				{
					hitCount = 50;
					KillCount += 1;

					KillPlayerInfoData data = new KillPlayerInfoData();
					data.Headshot = isheadhot;
					data.CurKillNum = KillCount;
					data.WeaponName = "ar15";
				}
			}

			return hitCount;
		}

		/// <summary>
		/// 随机生成伤害;
		/// </summary>
		private void GetHitNum()
		{
			// 根据击打部位队行不同量级和随机伤害;
			if (currentHitBone.EndsWith("Head"))
				currentHitNum = UnityEngine.Random.Range(100, 150);
			else
				currentHitNum = UnityEngine.Random.Range(50, 75);

			// The first hit on a name seeds both HP tables: 2500 for names starting with "boss",
			// 100 for all others.
			if (CurrentHp[currentHitAnimator.name] == null)
			{
				if (currentHitAnimator.name.StartsWith("boss"))
				{
					CurrentHp[currentHitAnimator.name] = 2500;
					MaxHp[currentHitAnimator.name] = 2500;
				}
				else
				{
					CurrentHp[currentHitAnimator.name] = 100;
					MaxHp[currentHitAnimator.name] = 100;
				}
			}
		}

		/// <summary>
		/// Recurses depth-first through every descendant before setting the object itself, so the
		/// whole hierarchy ends up on the layer.
		/// </summary>
		public void SetLayer(GameObject obj, int layer)
		{
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				SetLayer(obj.transform.GetChild(i).gameObject, layer);
			}
			obj.layer = layer;
		}

		/// <summary>
		/// 枪械开火实现;
		/// </summary>
		private void GunAttack()
		{
			// The timer is set to the attack length (100 ms for the AK47 hand) and blocks the next
			// shot until it runs out. Walk is cleared so UpdateAnimation re-enters Walk after the
			// attack.
			currentAnimationTimer = GetAnimationDuartionTimer(currentHand.gameObject, "Attack");

			currentHand.SetBool("Walk", false);
			currentGun.SetBool("Walk", false);
			currentHand.PlayInFixedTime("Attack", 0, 0);
			currentGun.PlayInFixedTime("Attack", 0, 0);
			currentFire.SetBool("Trigger_Attack", true);
			if (currentHand.Equals(ak47Hand))
			{
				SoundManager.PlayGunSound("ak47_glory", 15, 1f, true);
			}

			GenerateBulletHole();
		}

		/// <summary>
		/// 设置动画结束后状态回归;
		/// </summary>
		private void ResetFireState()
		{
			// Guarding on the timer keeps a delayed call from clearing the muzzle trigger while an
			// attack is still playing.
			if (currentAnimationTimer == 0f)
				currentFire.SetBool("Trigger_Attack", false);
		}

		private float GetAnimationDuartionTimer(GameObject currentHand, string animationName)
		{
			// 先粗暴判断==;
			if (currentHand.name == ak47Hand.name)
			{
				if (animationName == "Attack")
				{
					return 600/6f;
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

			return 297;
		}

		/// <summary>
		/// 全局生成无限子弹与弹孔;
		/// </summary>
		private void GenerateBulletHole()
		{
			Vector3 hitPoint = Vector3.zero;
			float yaw = (float)MyPlayerManager.Instance.MyEntity.ViewYaw;
			float pitch = (float)MyPlayerManager.Instance.MyEntity.ViewPitch;

			var forwardVector = new Vector3D();
			Maths.anglesToVector(yaw, pitch, forwardVector);
			{
				RaycastHit rayHit;
				// The ray follows eye.forward for 2000 units against layer 12 only; nothing is
				// added on a miss.
				if (Physics.Raycast(new Ray(eye.position, eye.forward), out rayHit, 2000, 1 << 12))
				{
					BulletHoleManager.Instance.AddClientBulletHole(rayHit.point, rayHit.normal, 0);
				}
			}
		}
		
		private void SetBloodData(string _id, int _from, int _to, int _maxHp, string career)
		{
			// Membership in MaxHp decides both branches. GetHitNum has already seeded MaxHp on the
			// shot path, so that path updates the entries.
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

		/// <summary>
		/// 飘字的创建,其中x,y是真实的游戏坐标,而不是屏幕坐标,数字显示规则为正中,上移250;
		/// </summary>
		private void ShowDamage()
		{
			var showDamageEventEntity = new ShowDamageEventEntity();
			showDamageEventEntity.ID = ID;
			// Example: a 60-point roll is shown as 6660. The popup sits at the target's x and z,
			// raised 250 units, or 500 for names starting with "Boss".
			showDamageEventEntity.Damage = currentHitNum * 111;
			showDamageEventEntity.X = currentHitAnimator.transform.position.x;
			showDamageEventEntity.Y = currentHitAnimator.transform.position.z;
			if (currentHitAnimator.name.StartsWith("Boss"))
				showDamageEventEntity.Z = currentHitAnimator.transform.position.y + 500f;
			else
				showDamageEventEntity.Z = currentHitAnimator.transform.position.y + 250f;

			DemageManager.Instance.ProcessLocalEntity(showDamageEventEntity);

			ID++;
		}

		/// <summary>
		/// 击打粒子特效的创建;
		/// </summary>
		private void HitEffect()
		{
			if(currentHitAnimator.transform.root.GetChild(0).name == "boss")
			{

			}
			else
			{
				GameObject go = Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio", "Death_Hit"), currentHitPosition, Quaternion.identity) as GameObject;
				Destroy(go, 0.6f);

				if (currentHitAnimator != null)
				{
					currentHitAnimator.SetBool("IS_LEGS_WALK", false);
					currentHitAnimator.SetTrigger("TRIGGER_TORSO_HIT");
				}
			}
			

		}

		/// <summary>
		/// 准星并击打到怪物高亮;
		/// </summary>
		public void UpdateAim()
		{
			// Each early exit forces None, and None persists until the ray next finds an enemy,
			// because the final fallback only turns Target into Normal.
			if (MyPlayerManager.Instance.MyEntity == null || Camera.main == null || !AnimSwith)
			{
				state = AimState.None;
				UI.aim.SetAim(state, size);
				return;
			}
			
			Ray ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));

			bool hitEnemy = false;
			// 射线遍历该层的物体;
			if (Physics.Raycast(ray, out hit, 20000f, ~0, QueryTriggerInteraction.Ignore))
			{
				if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
				{
					state = AimState.Target;
					hitEnemy = true;

					//如果开火动画播放，则存储此时击打的目标，此时让准星高亮;
					if (currentHitAnimator != null && currentHitAnimator.GetLayerWeight(1) != 1f)
						state = AimState.Normal;

					currentHitBone = hit.collider.name;
					currentHitPosition = hit.point;

					// 保证射线射到的人是在跟随animator变化,为了让高亮准确;
					if (currentHitAnimator == null || !currentHitAnimator.transform.root.GetChild(0).name.Equals(hit.collider.transform.root.GetChild(0).name))
					{
						currentHitAnimator = hit.collider.transform.root.GetChild(0).GetComponent<Animator>();
					}
				}
			}
			if (!hitEnemy && state != AimState.None)
				state = AimState.Normal;

			UI.aim.SetAim(state, size);
		}

		/// <summary>
		/// 播放语音字幕;
		/// </summary>
		/// <param name="id"></param>
		/// <param name="action"></param>
		public void Speek(int id, Action action = null)
		{
			// A voice clip with Time 0 uses the length returned by PlaySound; otherwise the
			// configured Time sets how long the subtitle stays.
			NewBieSpeekData data = SpeekUI[id];
			if (data == null)
			{
				Debug.LogError("Voice Data is null");
				return;
			}
			float showTime = 0.0f;
			if (!string.IsNullOrEmpty(data.Voice))
			{
				if (data.Time == 0)
				{
					if (!string.IsNullOrEmpty(data.Voice))
					{
						showTime = SoundManager.PlayNewBieSound(data.Voice, 0.0f);
					}
				}
				else
				{
					showTime = data.Time;
				}
			}
			else
			{
				showTime = data.Time;
			}
			UI.SetVoiceText(data.Text, showTime, data.ShowMask, action);
		}

		/// <summary>
		/// 掉血条计算;
		/// </summary>
		/// <param name="entityId"></param>
		public void DrawBloodBar(string entityId)
		{
			from = (int)From[entityId];
			to = (int)To[entityId];
			maxhp = (int)MaxHp[entityId];
			// For repeat hits on one entity, the bottom bar snaps to the tween's current value and
			// a new tween starts from there. Example: with 100→40 midway at 70, a hit to 0 snaps
			// the bar to 70% and tweens 70→0. When currentValue is below from, the new damage is
			// skipped.
			if (lastId == entityId)
			{
				if (currentValue == -1 || currentValue >= from)
				{
					if (currentValue == -1)
						currentValue = from;

					UI.SetBloodBarPercent(UI.BloodBottom, currentValue * 1.0f / maxhp);
					iTween.Stop(this.gameObject);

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
		/// The top bar jumps straight to the target. The bottom bar follows linearly over 0.5 s,
		/// with iTween calling UpdateBloodBar by name; maxhp is copied so those updates use the
		/// tween's own scale.
		/// </summary>
		private void SetBloodBarFromAndTo(int from, int to)
		{
			currentValue = -1;
			float time = 0.5f;
			lastMaxHp = maxhp;
			UI.SetBloodBarPercent(UI.BloodTop, to * 1.0f / maxhp);
			iTween.ValueTo(this.gameObject, iTween.Hash("from", from,
			"to", to,
			"time", time,
			"onupdate", "UpdateBloodBar",
			"onupdatetarget", this.gameObject,
			"easetype", iTween.EaseType.linear));
		}

		/// <summary>
		/// 更新Bottom,激活血条;
		/// </summary>
		private void UpdateBloodBar(int value)
		{
			// Width is the full graphic width times value/lastMaxHp, for example 40 of 100 gives
			// 40%. The bar hides once the tween reaches 0.
			currentValue = value;
			UI.BloodBottom.rectTransform.sizeDelta = new Vector2(
				UI.BloodBarGraphic.x * value * 1.0f / lastMaxHp,
				UI.BloodBarGraphic.y);
			if (value == 0)
			{
				UI.BloodBar.SetActive(false);
			}
		}
		
		/// <summary>
		/// 根据游戏屏幕大小更改屏幕适应;
		/// </summary>
		public string CameraAnchorName
		{
			get
			{
				// Examples: 1024x768 is 1.33 and gives Camera01, 1280x800 is 1.6 and gives
				// Camera03, and 1920x1080 is 1.78 and gives Camera02.
				var aspect = (Screen.width * 1.0f) / Screen.height;
				// 4:3;
				if (aspect <= 4.0f / 3.0f)
					return "Camera01";
				else if (aspect <= 1.6f)
					return "Camera03";
				return "Camera02";
			}
		}

		/// <summary>
		/// Builds the first-person weapon under "MyHand", mounts a hand camera on the aspect-based
		/// anchor (Camera02 when that anchor is missing), and attaches a muzzle effect scaled 30x.
		/// fire stays null when the weapon has no fire anchor.
		/// </summary>
		private void GenerateHand(string weapon, out Animator fire)
		{
			if (GameObject.Find("MyHand") == null)
				new GameObject("MyHand");

			var myHand = Loader.ObjectUtility.FindObject("MyHand").transform;

			var weaponBundleName = WeaponConstant.getWeaponAssetBundleName(weapon);
			AssetBundle weaponBundle = Loader.AssetManager.GetWeaponBundle(weaponBundleName);
			AssetBundle handBundle = Loader.AssetManager.GetCharacterBundle("hand");


			//加载武器模型;
			Object res = BattleUtility.LoadAsset("Weapons/weapon_" + weaponBundleName, "first_" + weapon.ToLower() + "_man");
			GameObject instanceWeaponObj = (GameObject)Object.Instantiate(res) as GameObject;
			instanceWeaponObj.name = "first_" + weapon.ToLower() + "_man";
			instanceWeaponObj.transform.SetParent(myHand);

			//生成手部相机;
			var handCamera = (GameObject)Instantiate(BattleUtility.LoadAsset("Characters/character_hand", "HandCamera"));
			string cameraAnchorName = CameraAnchorName;
			if (instanceWeaponObj.transform.Find("Gun").Find(cameraAnchorName) == null)
				cameraAnchorName = "Camera02";

			var cameraAnchrorObj = instanceWeaponObj.transform.Find("Gun").Find(cameraAnchorName).gameObject;
			handCamera.transform.SetParent(cameraAnchrorObj.transform);
			// 首先应该设置父子关系，然后设置局部坐标;
			handCamera.transform.localPosition = Vector3.zero;

			var handCameraCamera = handCamera.GetComponent<Camera>();
			handCameraCamera.fieldOfView = TransformUtility.SSJJFovToUnityFov(75f, Screen.width, Screen.height);

			//生成开火特效;
			var firePoint = AnchorConstant.GetRightWeaponAnchorFireTransform(instanceWeaponObj.transform, weapon);
			var fireAnchor = firePoint ? firePoint.gameObject : null;


			fire = null;
			if (fireAnchor != null)
			{
				AssetBundle fxBundle = Loader.AssetManager.GetBundle("FX/fx_asset");
				UnityEngine.GameObject prefabWeaponFire = BattleUtility.LoadAsset("FX/fx_asset", "Prefab_WeaponFire") as GameObject;
				GameObject fireObject = UnityEngine.Object.Instantiate<GameObject>(prefabWeaponFire);
				fireObject.transform.SetParent(fireAnchor.transform);
				fireObject.transform.localRotation = Quaternion.identity;
				fireObject.transform.localPosition = Vector3.zero;
				fireObject.transform.localScale = new Vector3(30f, 30f, 30f);

				fire = fireObject.GetComponent<Animator>();
			}
		}

		/// <summary>
		/// 等待用户触碰屏幕或者计时结束后触发回调函数;
		/// </summary>
		/// <returns></returns>
		public bool UserTouchOrMusicDone()
		{
			// Polled each frame. A touch beginning on mobile, or a right click elsewhere, ends the
			// wait at once. Otherwise a single 0.3 s repeating timer counts down maxWaitTime. Each
			// true result resets maxTime to 0, so the next wait starts a fresh timer.
			if (Loader.PlatformManager.IsAndroid || Loader.PlatformManager.IsIOS)
			{
				if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
				{
					// 只有用户点击才停止computer人物说话的严谨condition;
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

			// 要保证InvokeRepeating只执行一次;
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
		/// 其中maxWaitTime是以CP人物说话的result时间;
		/// </summary>
		private float maxWaitTime = 0;
		private bool MusicDone = false;
		private float maxTime = 0;
		/// <summary>
		/// Each tick removes 0.3 s. With maxWaitTime 1.0 the ticks leave 0.7, 0.4, 0.1 and -0.2, so
		/// the wait ends after about 1.2 s; with 0 it ends on the first tick.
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
				MusicDone = false;
		}

		/// <summary>
		/// Checks once per frame until Step reaches the given value, then runs the callback once;
		/// it never finishes if Step stops short.
		/// </summary>
		IEnumerator SkipToNextStep(int step, Action nextStep) {
			while (Step < step) {
				yield return null;
			}

			if (nextStep != null) {
				nextStep();
			}
		}
	}
}
