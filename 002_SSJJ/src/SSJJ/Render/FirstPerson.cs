/*
 * Drives the local player's first-person view every frame. It finds the MyPlayer, Body and Eye
 * scene nodes, then moves and turns them from MyPlayerManager or snapshot data. It also keeps one
 * FirstPersonHand per weapon name, showing only the one for the current weapon. Update runs a
 * fixed sequence: hand visibility, weapon switch, hand tick, transform, shadow, aim state, field
 * of view, eye height, bounding box and optional auto fire; FixedUpdate repeats only the transform
 * step. As an observer the view follows another entity's ID, either through that entity's own
 * angles (observerMode 1) or an orbiting camera (observerMode 2). In race type 23, a shadow under
 * the body is dropped to the ground, tilted to its slope and faded in or out.
 */
using Loader;
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Entity.Client;
using SSJJ.Model.Move;
using SSJJ.Model.Weapon;
using SSJJ.Render;
using SSJJ.Render.FX;
using SSJJ.Sound;
using SSJJ.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SSJJ.Render
{
	public class FirstPerson
	{
		/// <summary>
		/// Number of GetShadowBevel2 calls between slope samples: count goes 0..30 before the first
		/// sample (the 31st call), then resets so later samples come every 30 calls.
		/// </summary>
		private const int shadowfps = 30;

		/// <summary>
		/// Each get searches the scene by name; if nothing is found, a new "MyHand" object is
		/// created, which later searches then find.
		/// </summary>
		public GameObject NodeMyHand
		{
			get
			{
				GameObject myHand = GameObject.Find("MyHand");
				return (!(myHand != null)) ? new GameObject("MyHand") : myHand;
			}
		}

		/// <summary>
		/// Root of the local player; UpdateTransform writes its position, with game Z mapped to
		/// Unity Y.
		/// </summary>
		public GameObject nodeMyPlayer;

		/// <summary>
		/// Child "Body" of nodeMyPlayer; it carries the yaw rotation, the trigger box collider and
		/// the shadow.
		/// </summary>
		public GameObject nodeBody;

		/// <summary>
		/// Child "Eye" of nodeBody; it carries pitch, the main camera and, in observerMode 2, the
		/// free third-person position.
		/// </summary>
		public GameObject nodeEye;

		private Camera mainCamera;

		private Camera topCamera;

		private DateTime beginFovTime;

		/// <summary>
		/// Created only by AddShadow; while it stays null, ShadowUpdate does nothing.
		/// </summary>
		private GameObject Shadow;

		/// <summary>
		/// Weapon name used as the key into hands; it can be null, and then CurrentHand is null.
		/// </summary>
		public string CurrentWeapon;

		/// <summary>
		/// Enemy plus Map layers, so in AutoFire's ray a wall in front of an enemy is hit first.
		/// </summary>
		private int layerMask;

		public Rigidbody rigidBody;

		private Vector3 CameraPos;

		public AimState state;

		/// <summary>
		/// Weapon object captured by setCurrentWeapon; UpdateFov reads it to decide whether
		/// precision mode narrows the view.
		/// </summary>
		private BaseWeapon currentWeapon;

		private float temp;

		private bool lastInShadow;

		/// <summary>
		/// Map layer only, used by the downward shadow rays.
		/// </summary>
		private LayerMask mask;

		/// <summary>
		/// maxPos, minPos and midPos are ground points sampled around the body by GetShadowBevel2;
		/// ShadowAngleChange derives the ground normal from them.
		/// </summary>
		private Vector3 maxPos;

		private Vector3 minPos;

		private Vector3 midPos;

		/// <summary>
		/// Entity ID last seen while observing; 0 until the first change. A different ID triggers
		/// RemoveAllHands so the hands are rebuilt.
		/// </summary>
		private int lastObserver = 0;

		private int lastObserverMode = 0;

		private float currentFov = BattleConfig.FOV;

		public bool IsAutoFire = false;

		private Aim aim = null;

		/// <summary>
		/// Names whose hands were loaded; RemoveAllHands walks this list to return weapon objects
		/// to the pool.
		/// </summary>
		private IList<string> weapons = new List<string>();

		private Dictionary<string, FirstPersonHand> hands = new Dictionary<string, FirstPersonHand>();

		private GameObject firstweaponPoolAnchor = null;

		public IList<GameObject> firstWeaponPool = new List<GameObject>();

		private float previousFov = -1f;

		private bool resourceLoaded = false;

		public float ViewAnimTime = 0f;

		public double cameraPitch = 0.0;

		public double cameraYaw = 0.0;

		private float camerLerpTime = 1f;

		public bool cameraControl = false;

		private BoxCollider MyBoxCollider = null;

		/// <summary>
		/// With lastCareer, this lets UpdateBoundBox rebuild the collider only when duck state or
		/// career changes. The starting -1 and empty string make the first comparison differ unless
		/// the entity reports exactly those values.
		/// </summary>
		private int lastDuckState = -1;

		private string lastCareer = "";

		private int ViewAnim = 0;

		/// <summary>
		/// Cleared by UpdateObserverAnimation when an attack-type view animation begins, so that
		/// animation marks the hand only once.
		/// </summary>
		public bool canShoot = true;

		private Vector3 velocity = Vector3.zero;

		/// <summary>
		/// Distance of the third-person camera behind its pivot, and the length of the wall-check
		/// ray.
		/// </summary>
		public float dis = 300f;

		private bool hitHead = false;

		/// <summary>
		/// Reset to false by UpdateAim whenever no attack view animation is active.
		/// </summary>
		public bool isAimingTarget = false;

		/// <summary>
		/// aimDir holds the direction in game axes (Z up); aimDirection is the same vector with y
		/// and z swapped for Unity.
		/// </summary>
		private Vector3Double aimDir = new Vector3Double();

		private Vector3 aimDirection = default(Vector3);

		private RaycastHit hitInfo = default(RaycastHit);

		private int count = 0;

		/// <summary>
		/// Reused trace buffers for GetShowderOrg; mins and maxs describe a 90 by 90 box with zero
		/// height.
		/// </summary>
		private BSPLib.Math.Vector3 start = new BSPLib.Math.Vector3();

		private BSPLib.Math.Vector3 end = new BSPLib.Math.Vector3();

		private BSPLib.Math.Vector3 mins = new BSPLib.Math.Vector3(-45f, -45f, 0f);

		private BSPLib.Math.Vector3 maxs = new BSPLib.Math.Vector3(45f, 45f, 0f);

		/// <summary>
		/// False means the next ShadowFIFO call restarts alpha at the start of the requested fade.
		/// </summary>
		private bool inFIFO = false;

		/// <summary>
		/// Shadow alpha, clamped to 0..1 by ShadowFIFO.
		/// </summary>
		private float shadowAlpah = 1f;

		/// <summary>
		/// Alpha change per second; a full fade takes 1/4 = 0.25 seconds.
		/// </summary>
		private float FIFOTimeCoefficient = 4f;

		public Aim FirstAim
		{
			get
			{
				return aim;
			}
		}

		/// <summary>
		/// Cached after the first lookup, unlike NodeMyHand. Unity's null check on a destroyed
		/// object makes it look the anchor up again.
		/// </summary>
		public GameObject FirstWeaponPoolAnchor
		{
			get
			{
				if (firstweaponPoolAnchor == null)
				{
					firstweaponPoolAnchor = GameObject.Find("MyHand");
					if (firstweaponPoolAnchor == null)
					{
						firstweaponPoolAnchor = new GameObject("MyHand");
					}
				}
				return firstweaponPoolAnchor;
			}
		}

		/// <summary>
		/// Null when no weapon is selected or its hand has not been loaded yet; SwitchWeapon relies
		/// on that to load it.
		/// </summary>
		public FirstPersonHand CurrentHand
		{
			get
			{
				return (CurrentWeapon == null || !hands.ContainsKey(CurrentWeapon)) ? null : hands[CurrentWeapon];
			}
		}

		/// <summary>
		/// Reads the camera component from nodeEye on every access instead of using the cached
		/// mainCamera.
		/// </summary>
		public Camera MainCamera
		{
			get
			{
				return (!(nodeEye != null)) ? null : nodeEye.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Requires MyPlayer/Body/Eye in the scene, with a camera on Eye and a child camera at
		/// index 0. aim is assigned near the end, so if a lookup throws, Update calls Init again
		/// next frame.
		/// </summary>
		private void Init()
		{
			layerMask = (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("Map"));
			mask = 1 << LayerMask.NameToLayer("Map");
			nodeMyPlayer = GameObject.Find("MyPlayer");
			nodeBody = nodeMyPlayer.transform.FindChild("Body").gameObject;
			nodeEye = nodeBody.transform.FindChild("Eye").gameObject;
			// The audio listener type is resolved by name through AssemblyManager, and it is added
			// only if Eye does not already have it.
			Type assemblyType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Sound.SSJJAudioListener");
			if (nodeEye.GetComponent(assemblyType) == null)
			{
				nodeEye.AddComponent(assemblyType);
			}
			mainCamera = nodeEye.GetComponent<Camera>();
			topCamera = nodeEye.transform.GetChild(0).GetComponent<Camera>();
			if (aim == null)
			{
				aim = new Aim();
			}
			AddShadow();
		}

		/// <summary>
		/// Runs only in race type 23 with a live entity. The loaded prefab is parented to the body
		/// at its origin; placement is left to ShadowRender.
		/// </summary>
		private void AddShadow()
		{
			if (BattleGameManager.Instance.RaceType != 23)
			{
				return;
			}
			PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
			if (myEntity == null)
			{
				return;
			}
			UnityEngine.Object @object = BattleUtility.LoadAsset("FX/fx_asset_ghostexplode", "Shadow");
			Shadow = (UnityEngine.Object.Instantiate(@object) as GameObject);
			Shadow.name = "Shadow";
			Shadow.transform.SetParent(nodeBody.transform);
			Shadow.transform.localPosition = Vector3.zero;
			Shadow.SetActive(true);
		}

		/// <summary>
		/// Shows the current hand only for a living player who is not observing, or who is
		/// observing in observerMode 1; a dead player's hand is hidden. It then reacts to observer
		/// changes: a new observed ID clears all hands. Switching into mode 2 hides the hand and
		/// aims the eye at the observed player's model.
		/// </summary>
		public void UpdateCurrentHand()
		{
			if (CurrentHand == null && MyPlayerManager.Instance.CurrentBag == null)
			{
				return;
			}
			if (MyPlayerManager.Instance.MyEntity == null)
			{
				return;
			}
			if (CurrentHand != null)
			{
				if (MyPlayerManager.Instance.MyEntity != null && !MyPlayerManager.Instance.MyEntity.IsDead)
				{
					if (MyPlayerManager.Instance.isObserver)
					{
						if (ClientEntityManager.Instance.observerMode == 1)
						{
							CurrentHand.ShowHide(true);
						}
						else
						{
							CurrentHand.ShowHide(false);
						}
					}
					else
					{
						CurrentHand.ShowHide(true);
					}
				}
				else
				{
					CurrentHand.ShowHide(false);
				}
			}
			if (CurrentHand != null)
			{
				if (MyPlayerManager.Instance.isObserver && lastObserver != MyPlayerManager.Instance.MyEntity.ID)
				{
					lastObserver = MyPlayerManager.Instance.MyEntity.ID;
					RemoveAllHands();
				}
				if (MyPlayerManager.Instance.isObserver && lastObserverMode != ClientEntityManager.Instance.observerMode)
				{
					lastObserverMode = ClientEntityManager.Instance.observerMode;
					if (ClientEntityManager.Instance.observerMode == 2)
					{
						if (CurrentHand != null)
						{
							CurrentHand.ShowHide(false);
						}
						nodeBody.transform.localEulerAngles = Vector3.zero;
						// The observed player's model is found under PlayersAnchor as the child
						// named by the entity ID, then that child's first child.
						Transform child = ThirdPlayerManager.Instance.PlayersAnchor.transform.Find(MyPlayerManager.Instance.MyEntity.ID.ToString()).GetChild(0);
						Vector3 vector = MyPlayerManager.Instance.calThirdObserverViewPos();
						nodeEye.transform.position = vector;
						Vector3 b = child.position + new Vector3(0f, MyPlayerManager.Instance.viewOrgHeight, 0f);
						// A negative dot product means the target lies behind the eye, so the eye
						// is turned 180 degrees before LookAt. The result is stored into cameraYaw
						// and cameraPitch.
						float num = Vector3.Dot(nodeEye.transform.forward, b - vector);
						if (num < 0f)
						{
							nodeEye.transform.Rotate(Vector3.up, 180f, Space.Self);
						}
						nodeEye.transform.LookAt(b);
						cameraYaw = nodeEye.transform.localEulerAngles.y;
						cameraPitch = nodeEye.transform.localEulerAngles.x;
					}
					else
					{
						if (CurrentHand != null)
						{
							CurrentHand.ShowHide(true);
						}
					}
				}
				// On leaving observer mode, if the own ID differs from the one last observed, the
				// observer's hands are dropped too.
				if (!MyPlayerManager.Instance.isObserver && lastObserver != 0 && lastObserver != MyPlayerManager.Instance.MyEntity.ID)
				{
					lastObserver = MyPlayerManager.Instance.MyEntity.ID;
					RemoveAllHands();
				}
			}
		}

		/// <summary>
		/// Rebuilds a trigger BoxCollider from BoundBoxConfig whenever duck state or career
		/// changes. Example: max (45,45,72) and min (-45,-45,0) give size (90,90,72) and center
		/// (0,0,36).
		/// </summary>
		public void UpdateBoundBox()
		{
			Vector3 min = default(Vector3);
			Vector3 max = default(Vector3);
			PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
			if (!(nodeBody == null) && myEntity != null && (myEntity.DuckState != lastDuckState || myEntity.Career != lastCareer))
			{
				lastDuckState = myEntity.DuckState;
				lastCareer = myEntity.Career;
				if (MyBoxCollider == null)
				{
					MyBoxCollider = nodeBody.GetComponent<BoxCollider>();
				}
				if (MyBoxCollider == null)
				{
					MyBoxCollider = nodeBody.AddComponent<BoxCollider>();
				}
				MyBoxCollider.isTrigger = true;
				max = BoundBoxConfig.GetBoundsMax(myEntity.Career, myEntity.DuckState);
				min = BoundBoxConfig.GetBoundsMin(myEntity.Career, myEntity.DuckState);
				MyBoxCollider.size = max - min;
				MyBoxCollider.center = (min + max) / 2f;
			}
		}

		/// <summary>
		/// Order matters: UpdateCurrentHand may clear the hands, and SwitchWeapon, called right
		/// after, reloads the current one in the same frame.
		/// </summary>
		public void Update()
		{
			if (aim == null)
			{
				Init();
			}
			UpdateCurrentHand();
			SwitchWeapon();
			UpdateShadow();
			UpdateTransform();
			ShadowUpdate();
			UpdateAim();
			UpdateFov();
			UpdateViewOrg();
			UpdateBoundBox();
			if (BattleGameManager.Instance.IsAutoFireMode && BattleConfig.AutoFire)
			{
				AutoFire();
			}
		}

		/// <summary>
		/// Applies the body and eye pose again at physics rate.
		/// </summary>
		public void FixedUpdate()
		{
			UpdateTransform();
		}

		/// <summary>
		/// Casts a ray from the eye along its forward direction against Enemy and Map. Only an
		/// Enemy hit with no wall reported by HasHitTheWallInIos continues; every other path clears
		/// IsAutoFire. If MyEntity is null, the flag is left unchanged.
		/// </summary>
		private void AutoFire()
		{
			if (!(MyPlayerManager.Instance.MyEntity == null))
			{
				BaseWeapon currentWeapon = MyPlayerManager.Instance.CurrentWeapon;
				if (!(currentWeapon == null) && currentWeapon.CanAutoFire() && !(nodeEye == null))
				{
					if (Physics.Raycast(nodeEye.transform.position, nodeEye.transform.TransformDirection(Vector3.forward), out hitInfo, 10000f, layerMask))
					{
						if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")) && !CollisionUtility.HasHitTheWallInIos(nodeEye.transform.position, nodeEye.transform.TransformDirection(Vector3.forward), ref hitInfo, 10000f))
						{
							// The target entity is resolved from the first numeric name found on
							// the collider or one of its parents.
							int colliderID = getColliderID(hitInfo.collider.gameObject);
							ClientEntity clientEntityFormId = ClientEntityManager.Instance.getClientEntityFormId(colliderID, SnapshotManager.Instance.LatestSnapshot);
							if (clientEntityFormId == null)
							{
								IsAutoFire = false;
								return;
							}
							PlayerEntity playerEntity = clientEntityFormId.currentState as PlayerEntity;
							if (currentWeapon.WeaponName.Equals("howitzer") || currentWeapon.WeaponName.Equals("howitzerwoman") || currentWeapon.WeaponName.Equals("mechfar"))
							{
								// For these three weapons, and for pistols below, the flag flips
								// on each call. It therefore alternates true and false on
								// consecutive frames while the target stays in the crosshair;
								// rifles and shotguns hold it true.
								IsAutoFire = !IsAutoFire;
							}
							else if (!playerEntity.IsDead && (currentWeapon.Type == WeaponType.WEAPONTYPE_PISTOL || currentWeapon.Type == WeaponType.WEAPONTYPE_RIFLE || currentWeapon.Type == WeaponType.WEAPONTYPE_SHOTGUN))
							{
								if (currentWeapon.Type == WeaponType.WEAPONTYPE_PISTOL)
								{
									IsAutoFire = !IsAutoFire;
								}
								else
								{
									IsAutoFire = true;
								}
							}
							else
							{
								IsAutoFire = false;
							}
						}
						else
						{
							IsAutoFire = false;
						}
					}
					else
					{
						IsAutoFire = false;
					}
				}
				else
				{
					IsAutoFire = false;
				}
			}
		}

		/// <summary>
		/// Copies the observed entity's view animation. For the listed animation codes it marks the
		/// hand once, as a knife attack for knife weapons or code 20, and as a shot unless the
		/// weapon is c4. It then plays every animation except code 16.
		/// </summary>
		public void UpdateObserverAnimation()
		{
			if (MyPlayerManager.Instance.isObserver)
			{
				ViewAnim = MyPlayerManager.Instance.MyEntity.ViewAnim;
				if ((ViewAnim == 15 || ViewAnim == 32 || ViewAnim == 40 || ViewAnim == 41 || ViewAnim == 20 || ViewAnim == 29 || ViewAnim == 31) && canShoot)
				{
					canShoot = false;
					if (RenderManager.Instance.FirstPerson.CurrentHand != null && MyPlayerManager.Instance.CurrentWeapon != null)
					{
						RenderManager.Instance.FirstPerson.CurrentHand.isKnifeAttack = (MyPlayerManager.Instance.CurrentWeapon.Type == WeaponType.WEAPONTYPE_KNIFE || ViewAnim == 20);
						if (MyPlayerManager.Instance.MyEntity.CurrentWeaponName != "c4")
						{
							RenderManager.Instance.FirstPerson.CurrentHand.isShoot = true;
						}
					}
				}
				if (ViewAnim != 16)
				{
					AnimationManager.Instance.PlayMyAnimation(MyPlayerManager.Instance.MyEntity, MyPlayerManager.Instance.MyEntity.ViewAnim, true);
				}
			}
		}

		/// <summary>
		/// Only acts in the Gaming state. A non-observer uses the locally predicted render yaw and
		/// pitch. Its position swaps game Y and Z: entity (100, 200, 50) becomes Unity (100, 50,
		/// 200).
		/// </summary>
		public void UpdateTransform()
		{
			if (!(BattleGameManager.Instance.State != BattleGameState.Gaming) && MyPlayerManager.Instance.MyEntity != null && !(nodeBody == null))
			{
				double num = MyPlayerManager.Instance.MyUnityYaw;
				double num2 = MyPlayerManager.Instance.MyUnityPitch;
				if (MyPlayerManager.Instance.isObserver)
				{
					Vector3 zero = Vector3.zero;
					Vector3 zero2 = Vector3.zero;
					// In observerMode 1 the angles come from the snapshot, with punch angles added
					// and yaw shifted by -90 degrees. Other modes hand the eye to ThirdCameraCtrl,
					// and the position comes from the snapshot either way.
					if (ClientEntityManager.Instance.observerMode == 1)
					{
						num = TransformUtility.SSJJYawToUnityYaw(SnapshotManager.Instance.GetPlayerEntityYaw(MyPlayerManager.Instance.MyEntity.ID)) + TransformUtility.SSJJYawToUnityYaw(SnapshotManager.Instance.GetPlayerEntityPunchYaw(MyPlayerManager.Instance.MyEntity.ID)) - 90.0;
						nodeBody.transform.localEulerAngles = new Vector3(0f, (float)num, 0f);
						num2 = TransformUtility.SSJJPitchToUnityPitch(SnapshotManager.Instance.GetPlayerEntityPitch(MyPlayerManager.Instance.MyEntity.ID)) + TransformUtility.SSJJPitchToUnityPitch(SnapshotManager.Instance.GetPlayerEntityPunchPitch(MyPlayerManager.Instance.MyEntity.ID));
						nodeEye.transform.localEulerAngles = new Vector3((float)num2, 0f, 0f);
					}
					else
					{
						ThirdCameraCtrl();
					}
					Vector3 entityPositionUnity = SnapshotManager.Instance.GetEntityPositionUnity(MyPlayerManager.Instance.MyEntity.ID);
					nodeMyPlayer.transform.localPosition = entityPositionUnity;
				}
				else
				{
					num = MyPlayerManager.Instance.MyRenderYawUnity;
					nodeBody.transform.localEulerAngles = new Vector3(0f, (float)num, 0f);
					nodeEye.transform.localEulerAngles = new Vector3((float)num2, 0f, 0f);
					nodeMyPlayer.transform.localPosition = new Vector3(MyPlayerManager.Instance.MyEntity.X, MyPlayerManager.Instance.MyEntity.Z, MyPlayerManager.Instance.MyEntity.Y);
				}
			}
		}

		/// <summary>
		/// Orbits the eye around a pivot 150 units above the body, using the local pitch and yaw.
		/// The wanted spot is dis units behind the pivot; if a Map ray hits first, the camera stops
		/// at the hit point, e.g. a wall at 120 instead of 300.
		/// </summary>
		public void ThirdCameraCtrl()
		{
			float num = (float)MyPlayerManager.Instance.MyUnityPitch;
			float num2 = (float)MyPlayerManager.Instance.MyRenderYawUnity;
			Vector3 position = nodeBody.transform.position + new Vector3(0f, 150f, 0f);
			Quaternion rotation = Quaternion.Euler(num, num2, 0f);
			Vector3 vector = position + rotation * (Vector3.back * dis);
			if (Physics.Raycast(position, vector - position, out hitInfo, dis, 1 << LayerMask.NameToLayer("Map")) && hitInfo.collider != null)
			{
				vector = hitInfo.point;
			}
			CameraPos = nodeEye.transform.position;
			// Each call moves 20% of the remaining distance and turns 80% of the way toward the
			// pivot, so the camera eases in over several frames.
			CameraPos = Vector3.Lerp(CameraPos, vector, 0.2f);
			Quaternion a = Quaternion.LookRotation(position - CameraPos);
			a = Quaternion.Lerp(nodeEye.transform.rotation, a, 0.8f);
			nodeEye.transform.position = CameraPos;
			nodeEye.transform.rotation = a;
		}

		/// <summary>
		/// Later checks override earlier ones. The base state is Normal, or None for observers
		/// outside mode 1. A sniper at Fov 40 or 10 gets a scope state, at 90 None. an94_ma at Fov
		/// 40 gets AN94, and death or observerMode 2 forces None last.
		/// </summary>
		public void UpdateAim()
		{
			if (!(MyPlayerManager.Instance.MyEntity == null))
			{
				if (!(MyPlayerManager.Instance.CurrentWeapon == null))
				{
					state = AimState.Normal;
					if (MyPlayerManager.Instance.isObserver && ClientEntityManager.Instance.observerMode != 1)
					{
						state = AimState.None;
					}
					PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
					BaseWeapon currentWeapon = MyPlayerManager.Instance.CurrentWeapon;
					AimSize mySize = AimSize.Big;
					// Size from movement and DuckState: moving with DuckState 0 gives Medium,
					// otherwise Big; standing still with DuckState 0 gives Small, otherwise
					// Medium.
					if (myEntity.Moving)
					{
						mySize = AimSize.Big;
						if (myEntity.DuckState == 0)
						{
							mySize = AimSize.Medium;
						}
					}
					else
					{
						mySize = AimSize.Medium;
						if (myEntity.DuckState == 0)
						{
							mySize = AimSize.Small;
						}
					}
					if (currentWeapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE)
					{
						if (myEntity.Fov == 40 || myEntity.Fov == 10)
						{
							if (currentWeapon.WeaponName.Equals("awm_hero"))
							{
								state = AimState.Awp_Hero;
							}
							else
							{
								state = AimState.Awp;
							}
						}
						else
						{
							if (myEntity.Fov != 90)
							{
								UnityEngine.Debug.LogError("awp fov : " + myEntity.Fov);
							}
							state = AimState.None;
						}
					}
					else
					{
						int viewAnim = myEntity.ViewAnim;
						// While an attack-type view animation timer runs, the crosshair grows to
						// Big and shows Target if isAimingTarget is set.
						bool isAttackAnim = myEntity.ViewAnimationTimer > 0f && (viewAnim == 15 || viewAnim == 25 || viewAnim == 32 || viewAnim == 40 || viewAnim == 41 || viewAnim == 20 || viewAnim == 29 || viewAnim == 31);
						if (isAttackAnim)
						{
							mySize = AimSize.Big;
							if (isAimingTarget)
							{
								state = AimState.Target;
							}
						}
						else
						{
							isAimingTarget = false;
						}
						if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType) && NewDeviceManager.DeviceLevel > 1)
						{
							AimTargetMobile();
						}
					}
					if (currentWeapon.WeaponName == "an94_ma" && myEntity.Fov == 40)
					{
						state = AimState.AN94;
					}
					if (myEntity.IsDead || (ClientEntityManager.Instance.isObserver && ClientEntityManager.Instance.observerMode == 2))
					{
						state = AimState.None;
					}
					aim.UpdateAim(state, mySize);
					aim.UpdateHitEffect();
				}
			}
		}

		/// <summary>
		/// Turns the entity's snapshot yaw and pitch into a direction, swaps y and z for Unity, and
		/// casts an unmasked ray from the eye. Only a hit on the Friend layer that is not blocked
		/// by a wall counts. An enemy-team hit sets Target; a live teammate in big-head mode sets
		/// Add.
		/// </summary>
		public void AimTargetMobile()
		{
			double playerEntityYaw = SnapshotManager.Instance.GetPlayerEntityYaw(MyPlayerManager.Instance.MyEntity.ID);
			double playerEntityPitch = SnapshotManager.Instance.GetPlayerEntityPitch(MyPlayerManager.Instance.MyEntity.ID);
			Maths.anglesToVectorDouble(playerEntityYaw, playerEntityPitch, aimDir);
			aimDirection.x = (float)aimDir.x;
			aimDirection.y = (float)aimDir.z;
			aimDirection.z = (float)aimDir.y;
			PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
			BaseWeapon currentWeapon = MyPlayerManager.Instance.CurrentWeapon;
			if (!(nodeEye == null))
			{
				Physics.Raycast(nodeEye.transform.position, aimDirection, out hitInfo, 10000f);
				if (hitInfo.collider != null && hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Friend"))
				{
					if (CollisionUtility.HasHitTheWallInIos(nodeEye.transform.position, aimDirection, ref hitInfo, 10000f))
					{
						return;
					}
					int colliderID = getColliderID(hitInfo.collider.gameObject);
					ClientEntity clientEntityFormId = ClientEntityManager.Instance.getClientEntityFormId(colliderID, SnapshotManager.Instance.LatestSnapshot);
					if (clientEntityFormId != null)
					{
						PlayerEntity playerEntity = clientEntityFormId.currentState as PlayerEntity;
						if (playerEntity.Team != MyPlayerManager.Instance.MyEntity.Team)
						{
							RenderManager.Instance.FirstPerson.state = AimState.Target;
						}
						else if (playerEntity.Team == MyPlayerManager.Instance.MyEntity.Team && Rule.isBigHeadMode(BattleGameManager.Instance.RaceType) && !playerEntity.IsDead)
						{
							RenderManager.Instance.FirstPerson.state = AimState.Add;
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks up from the hit object until a name parses as an integer; "Hitbox" under "1024"
		/// gives 1024. A failed TryParse sets result to 0, so 0 comes back when no name parses; -1
		/// comes back only for a null argument.
		/// </summary>
		private int getColliderID(GameObject collider)
		{
			GameObject gameObject = collider;
			int result = -1;
			while (gameObject != null)
			{
				if (int.TryParse(gameObject.name, out result))
				{
					return result;
				}
				gameObject = ((!(gameObject.transform.parent != null)) ? null : gameObject.transform.parent.gameObject);
			}
			return result;
		}

		/// <summary>
		/// Linear wall-clock interpolation: narrowing takes 100 ms and widening takes 500 ms, each
		/// clamped at endFov. From 90 to 60 after 50 ms gives 90 - 30*50/100 = 75; from 60 to 90
		/// after 250 ms gives 60 + 30*250/500 = 75.
		/// </summary>
		private float interpolatePrecisionFov(float beginFov, float endFov, DateTime beginTime)
		{
			float num = beginFov;
			TimeSpan timeSpan = DateTime.Now - beginTime;
			if (beginFov > endFov)
			{
				num = beginFov - (beginFov - endFov) * (float)timeSpan.TotalMilliseconds / 100f;
				return System.Math.Max(num, endFov);
			}
			if (beginFov < endFov)
			{
				num = beginFov + (endFov - beginFov) * (float)timeSpan.TotalMilliseconds / 500f;
				return System.Math.Min(num, endFov);
			}
			return beginFov;
		}

		/// <summary>
		/// Maps the entity Fov to a view angle. 90 interpolates toward or away from FOVRifle around
		/// PrecisionModeTime, 40 gives FOVAWP, 10 gives FOVAWP_1, and observers outside mode 1 get
		/// 80. Both cameras get the value, converted using the screen size.
		/// </summary>
		public void UpdateFov()
		{
			if (!(MyPlayerManager.Instance.MyEntity == null))
			{
				float num = MyPlayerManager.Instance.MyEntity.Fov;
				if (num == 90f)
				{
					BaseWeapon baseWeapon = currentWeapon;
					if (baseWeapon != null && baseWeapon.HasPriciseMode && MyPlayerManager.Instance.PrecisionMode)
					{
						num = interpolatePrecisionFov(BattleConfig.FOV, BattleConfig.FOVRifle, MyPlayerManager.Instance.PrecisionModeTime);
					}
					else
					{
						num = interpolatePrecisionFov(BattleConfig.FOVRifle, BattleConfig.FOV, MyPlayerManager.Instance.PrecisionModeTime);
					}
					currentFov = num;
				}
				else if (num == 40f)
				{
					num = BattleConfig.FOVAWP;
				}
				else if (num == 10f)
				{
					num = BattleConfig.FOVAWP_1;
				}
				if (MyPlayerManager.Instance.isObserver && ClientEntityManager.Instance.observerMode != 1)
				{
					num = 80f;
				}
				if (!(mainCamera == null))
				{
					mainCamera.fieldOfView = TransformUtility.SSJJFovToUnityFov(num, Screen.width, Screen.height);
					topCamera.fieldOfView = TransformUtility.SSJJFovToUnityFov(num, Screen.width, Screen.height);
					if (CurrentHand != null)
					{
						GameObject cameraObject = CurrentHand.CameraObject;
						if (!(cameraObject == null))
						{
							// The hand camera stays visible at Fov 90, for an94_ma at 40, and for
							// bow weapons; it is hidden in other scoped views.
							if (MyPlayerManager.Instance.MyEntity.Fov == 90 || (MyPlayerManager.Instance.MyEntity.Fov == 40 && MyPlayerManager.Instance.MyEntity.CurrentWeaponName == "an94_ma") || BowWeaponFovChange())
							{
								if (!cameraObject.activeSelf)
								{
									cameraObject.SetActive(true);
								}
							}
							else if (cameraObject.activeSelf)
							{
								cameraObject.SetActive(false);
							}
						}
					}
				}
			}
		}

		private bool BowWeaponFovChange()
		{
			return MyPlayerManager.Instance.MyEntity.CurrentWeaponName == "bow" || MyPlayerManager.Instance.MyEntity.CurrentWeaponName == "bow_god";
		}

		/// <summary>
		/// A living player keeps the eye at viewOrgHeight above the body. A dead player who is not
		/// observing uses the world viewOrg with Y and Z swapped. In observerMode 2 the eye is left
		/// where ThirdCameraCtrl put it.
		/// </summary>
		public void UpdateViewOrg()
		{
			if (!(nodeEye == null) && MyPlayerManager.Instance.MyEntity != null)
			{
				Vector3 vector = new Vector3(0f, MyPlayerManager.Instance.viewOrgHeight, 0f);
				if (MyPlayerManager.Instance.MyEntity.IsDead || (MyPlayerManager.Instance.isObserver && ClientEntityManager.Instance.observerMode == 2))
				{
					if (!ClientEntityManager.Instance.isObserver)
					{
						nodeEye.transform.position = new Vector3(MyPlayerManager.Instance.viewOrg.x, MyPlayerManager.Instance.viewOrg.z, MyPlayerManager.Instance.viewOrg.y);
					}
				}
				else
				{
					nodeEye.transform.localPosition = vector;
				}
			}
		}

		/// <summary>
		/// Ignores duplicates, so RemoveAllHands visits each name once.
		/// </summary>
		public void AddWeapon(string weapon)
		{
			if (!weapons.Contains(weapon))
			{
				weapons.Add(weapon);
			}
		}

		public void SetCrossHair(string animName)
		{
		}

		/// <summary>
		/// Ticks the current hand's own Update each frame.
		/// </summary>
		public void UpdateShadow()
		{
			if (CurrentHand != null)
			{
				CurrentHand.Update();
			}
		}

		/// <summary>
		/// Only in race type 23, and only team 1 shows the shadow. Outside the shadow area the
		/// shadow fades in and follows the ground; inside it fades out and stops moving. When the
		/// area state changes with alpha already at 0 or 1, inFIFO is reset so the new fade starts
		/// from its endpoint; a change mid-fade reverses from the current alpha.
		/// </summary>
		public void ShadowUpdate()
		{
			if (BattleGameManager.Instance.RaceType != 23)
			{
				return;
			}
			PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
			if (Shadow == null || myEntity == null)
			{
				return;
			}
			if (myEntity.Team != 1)
			{
				Shadow.gameObject.SetActive(false);
			}
			else
			{
				Shadow.gameObject.SetActive(true);
				if (!EffectCondition.isPlayerInShadowArea(myEntity.ID))
				{
					if (lastInShadow != EffectCondition.isPlayerInShadowArea(myEntity.ID) && (shadowAlpah <= 0f || shadowAlpah >= 1f))
					{
						inFIFO = false;
					}
					lastInShadow = EffectCondition.isPlayerInShadowArea(myEntity.ID);
					ShadowFIFO(true);
					ShadowRender(myEntity);
				}
				else
				{
					if (lastInShadow != EffectCondition.isPlayerInShadowArea(myEntity.ID) && (shadowAlpah <= 0f || shadowAlpah >= 1f))
					{
						inFIFO = false;
					}
					lastInShadow = EffectCondition.isPlayerInShadowArea(myEntity.ID);
					ShadowFIFO(false);
				}
			}
		}

		/// <summary>
		/// In the air, a Map ray from 50 units above the body down to 1000 units, or the
		/// HasHitTheWallInIos fallback, puts the shadow 3 units above the ground. On the ground it
		/// sits 3 units above the body origin.
		/// </summary>
		public void ShadowRender(PlayerEntity entity)
		{
			if (!entity.OnGround)
			{
				RaycastHit hitInfo;
				if (Physics.Raycast(nodeBody.transform.position + Vector3.up * 50f, Vector3.down, out hitInfo, 1000f, mask.value) || CollisionUtility.HasHitTheWallInIos(nodeBody.transform.position + Vector3.up * 50f, Vector3.down, ref hitInfo, 1000f))
				{
					Shadow.transform.position = hitInfo.point + Vector3.up * 3f;
					Shadow.transform.position = new Vector3(Shadow.transform.position.x, hitInfo.point.y + 3f, Shadow.transform.position.z);
				}
			}
			else
			{
				Shadow.transform.localPosition = Vector3.zero + Vector3.up * 3f;
			}
			GetShadowBevel2();
		}

		/// <summary>
		/// Casts three rays tilted 0.1 toward +x, +z and -x. If a ray misses, that point keeps its
		/// previous sample.
		/// </summary>
		public void GetShadowBevel2()
		{
			if (count >= shadowfps)
			{
				RaycastHit hitInfo;
				Vector3 direction = new Vector3(0.1f, -1f, 0f);
				if (Physics.Raycast(nodeBody.transform.position + Vector3.up * 50f, direction, out hitInfo, 100f, mask.value) || CollisionUtility.HasHitTheWallInIos(nodeBody.transform.position + Vector3.up * 50f, direction, ref hitInfo, 100f))
				{
					maxPos = hitInfo.point;
				}
				RaycastHit hitInfo2;
				Vector3 direction2 = new Vector3(0f, -1f, 0.1f);
				if (Physics.Raycast(nodeBody.transform.position + Vector3.up * 50f, direction2, out hitInfo2, 100f, mask.value) || CollisionUtility.HasHitTheWallInIos(nodeBody.transform.position + Vector3.up * 50f, direction2, ref hitInfo2, 100f))
				{
					minPos = hitInfo2.point;
				}
				RaycastHit hitInfo3;
				Vector3 direction3 = new Vector3(-0.1f, -1f, 0f);
				if (Physics.Raycast(nodeBody.transform.position + Vector3.up * 50f, direction3, out hitInfo3, 100f, mask.value) || CollisionUtility.HasHitTheWallInIos(nodeBody.transform.position + Vector3.up * 50f, direction3, ref hitInfo3, 100f))
				{
					midPos = hitInfo3.point;
				}
				ShadowAngleChange();
				count = 0;
			}
			count++;
		}

		/// <summary>
		/// On flat ground at y=0 the samples are about max (5,0,0), min (0,0,5) and mid (-5,0,0).
		/// Cross((5,0,5),(10,0,0)) = (0,50,0), so forward is rotated to straight up. A downward
		/// normal is flipped first.
		/// </summary>
		private void ShadowAngleChange()
		{
			Vector3 lhs = maxPos - midPos;
			Vector3 right = minPos - midPos;
			Vector3 rotation = Vector3.Cross(right, lhs);
			if (rotation.y < 0f)
			{
				rotation *= -1f;
			}
			Shadow.transform.rotation = Quaternion.FromToRotation(Vector3.forward, rotation);
		}

		/// <summary>
		/// Places the given object at the end of a downward box trace from the own client entity,
		/// converted from game axes to Unity with Y and Z swapped.
		/// </summary>
		public void ShadowRender(GameObject shadow)
		{
			ClientEntity selfClientEntity = ClientEntityManager.Instance._selfClientEntity;
			BSPLib.Trace.Trace showderOrg = GetShowderOrg(selfClientEntity);
			Vector3 position = new Vector3(showderOrg.endpos.x, showderOrg.endpos.z, showderOrg.endpos.y);
			shadow.transform.position = position;
		}

		/// <summary>
		/// Reuses the start and end buffers and traces 100 game units down the Z (vertical) axis
		/// with the mins/maxs box and the given content mask.
		/// </summary>
		private BSPLib.Trace.Trace GetShowderOrg(ClientEntity ce)
		{
			PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
			start.setTo(ce.lerpOrigin.x, ce.lerpOrigin.y, ce.lerpOrigin.z);
			end.copyFrom(start);
			end.z -= 100f;
			return BattleGameManager.Instance.World.getBoxTrace(start, end, mins, maxs, null, 33619969);
		}

		/// <summary>
		/// Fades alpha up when isFI is set, and down otherwise, at FIFOTimeCoefficient per second.
		/// At 0.05 s per frame that is 0.2 per frame, so a full fade takes 5 frames. The alpha is
		/// written as a white color to every child renderer's material.
		/// </summary>
		private void ShadowFIFO(bool isFI)
		{
			if (isFI && !inFIFO)
			{
				shadowAlpah = 0f;
			}
			else if (!isFI && !inFIFO)
			{
				shadowAlpah = 1f;
			}
			inFIFO = true;
			if (isFI && inFIFO)
			{
				shadowAlpah += Time.deltaTime * FIFOTimeCoefficient;
			}
			else if (!isFI && inFIFO)
			{
				shadowAlpah -= Time.deltaTime * FIFOTimeCoefficient;
			}
			if (shadowAlpah >= 1f)
			{
				shadowAlpah = 1f;
			}
			else if (shadowAlpah <= 0f)
			{
				shadowAlpah = 0f;
			}
			Renderer[] componentsInChildren = Shadow.GetComponentsInChildren<Renderer>();
			if (null != componentsInChildren)
			{
				Renderer[] array = componentsInChildren;
				for (int i = 0; i < array.Length; i++)
				{
					Renderer renderer = array[i];
					renderer.material.color = new Color(1f, 1f, 1f, shadowAlpah);
				}
			}
		}

		/// <summary>
		/// With no manager weapon, the selection is cleared. With no current hand, the hand is
		/// loaded if needed and selected. When the weapon name differs, the outgoing hand's alpha
		/// is reset to 1 and the new name is selected; if that hand is not loaded, CurrentHand
		/// becomes null and the next call loads it.
		/// </summary>
		public void SwitchWeapon()
		{
			if (MyPlayerManager.Instance.CurrentWeapon == null)
			{
				setCurrentWeapon(null);
				return;
			}
			if (CurrentHand == null)
			{
				if (!hands.ContainsKey(MyPlayerManager.Instance.CurrentWeapon.WeaponName))
				{
					AddWeapon(MyPlayerManager.Instance.CurrentWeapon.WeaponName);
					loadWeaponHand(MyPlayerManager.Instance.CurrentWeapon.WeaponName);
				}
				setCurrentWeapon(MyPlayerManager.Instance.CurrentWeapon.WeaponName);
				return;
			}
			if (MyPlayerManager.Instance.CurrentWeapon.WeaponName != CurrentWeapon && CurrentHand != null)
			{
				CurrentHand.alpha = 1f;
				string weapon = MyPlayerManager.Instance.CurrentWeapon.WeaponName;
				setCurrentWeapon(weapon);
			}
		}

		/// <summary>
		/// Registers the hand under its weapon name and parents its weapon object to the MyHand
		/// anchor.
		/// </summary>
		private void loadWeaponHand(string weapon)
		{
			FirstPersonHand firstPersonHand = new FirstPersonHand(weapon);
			hands[weapon] = firstPersonHand;
			if (firstPersonHand.WeaponObject != null)
			{
				firstPersonHand.WeaponObject.transform.SetParent(NodeMyHand.transform);
			}
		}

		/// <summary>
		/// Does nothing in third-person observer mode. Otherwise it shows only the hand whose
		/// Weapon matches and hides the rest. For humanity careers it plays the weapon's torso
		/// raise animation.
		/// </summary>
		private void setCurrentWeapon(string weapon)
		{
			if (ClientEntityManager.Instance.IsThirdObserverMode())
			{
				return;
			}
			CurrentWeapon = weapon;
			currentWeapon = MyPlayerManager.Instance.CurrentWeapon;
			foreach (FirstPersonHand value in hands.Values)
			{
				if (value.Weapon == weapon)
				{
					value.ShowHide(true);
					if (PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career))
					{
						AnimationManager.Instance.PlayMyAnimation(MyPlayerManager.Instance.MyEntity, currentWeapon.getTorsoRaiseAnim(), true);
					}
				}
				else
				{
					value.ShowHide(false);
				}
			}
		}

		/// <summary>
		/// Returns each loaded weapon object to RenderManager's pool, then empties both
		/// collections. CurrentHand is then null, so SwitchWeapon reloads the current hand.
		/// </summary>
		private void RemoveAllHands()
		{
			if (weapons.Count == 0)
			{
				return;
			}
			foreach (string weapon in weapons)
			{
				if (hands.ContainsKey(weapon) && hands[weapon] != null)
				{
					RenderManager.Instance.ReturnFirstWeapon(hands[weapon].WeaponObject);
				}
			}
			weapons.Clear();
			hands.Clear();
		}
	}
}
