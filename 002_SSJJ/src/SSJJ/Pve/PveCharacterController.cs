/*
 * Drives the local player in PVE mode, keeping a player entity held in the MyPlayerManager
 * singleton in step with the Unity transforms. Each frame, Update advances time, has a user
 * command built and the entity moved, then copies the result back onto the player, body and eye
 * transforms, smooths eye height, pushes a collision entity to the engine, applies field of view
 * and decides auto-fire from a view ray. BeingHit lowers HP and calls Die, which aims a death
 * camera at the damage source and starts the ReBorn coroutine that plays a death animation and
 * restores the player. AutoAbsorb (touch) and WindowsAutoAbsorb arm aim assist. Once armed, each
 * call picks the visible living enemy nearest the view centre and turns the command's camera
 * angles toward its head at a limited rate. The fields hitInfo, playerTrans and weapon act as
 * scratch state handed from one method to the next, so each is only valid right after the call
 * that set it.
 */
using System;
using Loader;
using UnityEngine;
using System.Collections;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Utility;
using SSJJ.Util;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using BSPLib.Model;
using Pathfinding.RVO;
using WizzardEngineLibraryCommon = SSJJ.WizzardEngineLibraryCommon;
using SSJJ.Network;
using SSJJ.Server;
using BSPLib.Trace;
using SSJJ.Model.Move;
using SSJJ.Control;
using System.Collections.Generic;
using SSJJ.Data.GameDatas.Xml;


namespace SSJJ.Pve
{
    public class PveCharacterController : MonoBehaviour
    {
        /// <summary>
        /// Bit flags OR-ed into currentMoveDirection and currentRotateDirection; SavePlayerPitch
        /// and SavePlayerYaw test single bits with &amp;.
        /// </summary>
        private const int UP = 1;
        private const int DOWN = 2;
        private const int LEFT = 4;
        private const int RIGHT = 8;

        /// <summary>
        /// Awake sets both masks to all four bits (15). A nonzero move mask makes
        /// SetPlayerPositionRotation copy the entity position onto the transform, while
        /// SavePlayerPosition copies the other way only when the mask is 0.
        /// </summary>
        private int currentMoveDirection = 0;
        private int currentRotateDirection = 0;

        /// <summary>
        /// Overwritten by Awake, so it refers to the most recently awakened controller.
        /// </summary>
        public static PveCharacterController instance;

        /// <summary>
        /// 玩家对象
        /// </summary>
        private Transform player;
        /// <summary>
        /// Carries the render yaw as its local Y euler angle; pitch lives on the eye instead.
        /// </summary>
        private Transform body;
        /// <summary>
        /// 眼睛对象
        /// </summary>
        private Transform eye;

        /// <summary>
        /// 眼睛上的摄像机
        /// </summary>
        private Camera EyeCamera;

        /// <summary>
        /// Cleared by InitPlayerObjectPositionRotation and set by Die. BeingHit ignores damage
        /// while it is true, and UpdateClipMoveEntity copies it into the collision entity every
        /// frame.
        /// </summary>
        public bool isDead;

        /// <summary>
        /// 避障
        /// </summary>
        private RVOSquareObstacle rvoSquareObstacle;

        /// <summary>
        /// 角色动画状态机
        /// </summary>
        private Animator self;

        /// <summary>
        /// 纯粹用于碰撞检测的刷子
        /// </summary>
        protected BSPBrush normalBrush = null;

        /// <summary>
        /// Crouch and crouch-jump boxes. createBrush fills them together with normalBrush and
        /// detectorBrush, and all four stay null until createClipMoveEntity runs from Start.
        /// </summary>
        protected BSPBrush duckBrush = null;

        protected BSPBrush duckJumpBrush = null;

        /// <summary>
        ///探测碰撞用的更小slopeBrush
        /// </summary>
        protected BSPBrush detectorBrush = null;

        /// <summary>
        /// Ray mask for AutoFire holding the Enemy and Map layer bits. Map is included so a wall in
        /// front stops the ray before it reaches an enemy behind it.
        /// </summary>
        int layerMask;
        #region PLAYER_WALK
        /// <summary>
        /// Created once from Start and registered with ClientEntityManager. Unity runs Start before
        /// the first Update, so it exists when UpdateClipMoveEntity first dereferences it.
        /// </summary>
        protected ClipMoveEntity clipMoveEntity;
        #endregion PLAYER_WALK

        /// <summary>
        /// 玩家自动开枪
        /// </summary>
        public bool IsAutoFire = false;
        /// <summary>
        /// Aim-assist state: false means waiting for a start condition, true means ChooseTgt and
        /// CalRotation run on every assist call.
        /// </summary>
        private bool AutoAim = false;
        /// <summary>
        /// distance divides Fov in CalAngle's tolerance cone. speed is the linear speed, in world
        /// units per second, that CalRotation uses to turn an angular gap into a rotation time.
        /// </summary>
        public float distance = 15f;
        public float speed = 450f;
        /// <summary>
        /// Scratch angles for CalRotation; they hold Unity degrees during the computation and
        /// command units (degrees ×100) at the end.
        /// </summary>
        public double yaw = 0;
        public double pitch = 0;
        public float heightOffSet = 30f;
        /// <summary>
        /// Factor applied to the per-frame assist rotation while the player is turning the camera,
        /// so manual aiming dominates.
        /// </summary>
        public float adsorbWeight = 0.1f;
        public float startCheckHeight = 10f;
        /// <summary>
        /// Number of right-screen touches seen by the last CheckEnd call; a drop from nonzero to
        /// zero stamps endTime.
        /// </summary>
        public int RightTouchCount = 0;
        /// <summary>
        /// Mouse axis values from the previous assist call; any change counts as the player turning
        /// the camera.
        /// </summary>
        private float lastx = 0f;
        private float lasty = 0f;
        private DateTime tempTime;

        /// <summary>
        /// Raycast result shared by AutoFire, CheckEntityPos and CalRotation. Each of them
        /// overwrites it, so it only holds meaningful data right after the raycast that filled it.
        /// </summary>
        private RaycastHit hitInfo;
        /// <summary>
        /// Target picked by ChooseTgt; null when no living entity passes every check.
        /// </summary>
        private PveBaseEntity tgtEntity;
        /// <summary>
        /// Head transform written by FindHead. FindHead resets it to null on every call, so it
        /// always belongs to the entity passed last.
        /// </summary>
        private Transform playerTrans;
        private Vector3 targetPos;
        private Vector3 myPos;
        public DateTime endTime;
        public DateTime stopAttackTime;
        /// <summary>
        /// Cosine between eye forward and the direction to a candidate. minDis keeps the best
        /// cosine found so far, and float.MinValue lets the first in-front candidate win.
        /// </summary>
        private float dot;
        private float minDis = float.MinValue;
        private float detal = 0f;
        /// <summary>
        /// weapon and playerEntity are refreshed by every CalAngle call. CalRotation reads
        /// weapon.Type only after CalAngle returned true, which requires weapon to be non-null.
        /// </summary>
        private BaseWeapon weapon;
        private PlayerEntity playerEntity;


        /// <summary>
        /// Finds the scene transforms and adds a 90×90, 170-high RVO obstacle centred on this
        /// object. It then spawns a hidden character model of the current career for the death
        /// animation, and places the player at the level's spawn point.
        /// </summary>
        private void Awake()
        {
            instance = this;
            currentMoveDirection = UP | DOWN | LEFT | RIGHT;
            currentRotateDirection = UP | DOWN | LEFT | RIGHT;
            // Expects scene objects named MyPlayer, Body and Eye, with the Camera on Eye.
            player = ObjectUtility.FindObject("MyPlayer").transform;
            body = ObjectUtility.FindObject("Body").transform;
            eye = ObjectUtility.FindObject("Eye").transform;

            EyeCamera = eye.GetComponent<Camera>();

            rvoSquareObstacle = gameObject.AddComponent<RVOSquareObstacle>();
            rvoSquareObstacle.height = 170f;
            rvoSquareObstacle.size = new Vector2(90f, 90f);
            rvoSquareObstacle.center = Vector2.zero;

            // The prefab path and object name are built from the career string. The model stays
            // inactive until ReBorn shows it.
            self = InstantiateHelper.Instance.Instantiate("Characters/character_" + LobbyToBattle.Ins.Career, LobbyToBattle.Ins.Career + "_t").GetComponent<Animator>();
            self.gameObject.SetActive(false);

            // << binds tighter than |, so this is the union of the two single-layer bits.
            layerMask = 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("Map");

            InitPlayerObjectPositionRotation();
        }

        /// <summary>
        /// ResetPlayerData repeats the spawn placement, then the collision entity is created.
        /// createClipMoveEntity pushes it to the engine at once, so it starts at the spawn point.
        /// </summary>
        void Start()
        {
            ResetPlayerData();
            InitPlayerEntity();
        }
        /// <summary>
        /// Runs at start and after each death in ReBorn. Setting X to 0 acts as a marker: the next
        /// Update's InitPlayerEntityPositionRotation sees X == 0 and reloads the entity's position
        /// and view from the freshly placed transforms.
        /// </summary>
        public void ResetPlayerData()
        {
            PlayerMgr.Ins.Reset();
            WeaponMgr.Ins.Reset();

            InitPlayerObjectPositionRotation();

            if (MyPlayerManager.Instance.MyEntity != null)
            {
                MyPlayerManager.Instance.MyEntity.X = 0f;
                MyPlayerManager.Instance.MyEntity.IsDead = false;
                MyPlayerManager.Instance.MyEntity.Fov = 90;
                // HP and MaxHP both come from PlayerInfo.MaxHp, so the player always returns at
                // full health.
                MyPlayerManager.Instance.MyEntity.HP = GameDataMgr.Ins.PlayerInfo.MaxHp;
                MyPlayerManager.Instance.MyEntity.MaxHP = GameDataMgr.Ins.PlayerInfo.MaxHp;
            }
        }
        /// <summary>
        /// 初始化角色和眼睛的坐标
        /// </summary>
        private void InitPlayerObjectPositionRotation()
        {
            // PveManager.level must be a key in the level table and that level's MapId a key in
            // the map table.
            tpl_pve_level level = tpl_pve_level.datamapWithLevelId[PveManager.level];
            tpl_pve_map map = tpl_pve_map.datamapWithmapid[level.MapId];

            Vector3 pos = map.bornPoint.GetValue<Vector3>();
            player.position = pos;
            // Spawn yaw goes on the body, pitch on the eye is zeroed, and eye height starts from
            // the current viewOrgHeight.
            body.localEulerAngles = new Vector3(0f, (float)map.bornYaw);
            eye.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            eye.localPosition = new Vector3(0f, MyPlayerManager.Instance.viewOrgHeight, 0f);

            isDead = false;
        }
        private void InitPlayerEntity()
        {
            if (clipMoveEntity == null)
            {
                createClipMoveEntity();
            }
        }
        /// <summary>
        /// 初始化玩家坐标朝向
        /// </summary>
        private void InitPlayerEntityPositionRotation()
        {
            // Skipped until the entity exists. After a reset it copies the transform into the
            // entity with y and z swapped, because entity Z is height. It also writes the
            // converted yaw and pitch into UserCmdManager and into the last command (×100), so the
            // stored command angles match the spawn view.
            if (MyPlayerManager.Instance.MyEntity != null)
            {
                if (MyPlayerManager.Instance.MyEntity.X == 0)
                {
                    MyPlayerManager.Instance.MyEntity.X = player.position.x;
                    MyPlayerManager.Instance.MyEntity.Y = player.position.z;
                    MyPlayerManager.Instance.MyEntity.Z = player.position.y;
                    MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(body.transform.localEulerAngles.y));
                    MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(eye.transform.localEulerAngles.x));
                    UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
                    UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
                    UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100d;
                    UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100d;
                }
            }
        }
        /// <summary>
        /// 更新本地玩家坐标（x,z）
        /// </summary>
        private void SavePlayerPosition()
        {
            // Copies the transform position into the entity only when the move mask is empty, the
            // reverse of SetPlayerPositionRotation.
            if (currentMoveDirection == 0)
            {
                MyPlayerManager.Instance.MyEntity.X = this.player.transform.position.x;
                MyPlayerManager.Instance.MyEntity.Y = this.player.transform.position.z;
                MyPlayerManager.Instance.MyEntity.Z = this.player.transform.position.y;
            }
        }
		/// <summary>
		/// 存储up/down会造成的pitch改变量
		/// </summary>
		private void SavePlayerPitch()
		{
			// Cancels pitch motion in a blocked direction. Example: UP bit clear, ViewPitch 10 and
			// CameraPitch 1200; 1200 > 1000, so the entity pitch is reloaded from the eye's
			// current angle and the command pitch is set back to match it.
			if ( ( currentRotateDirection & UP ) <= 0 && UserCmdManager.Instance.LastUserCmd.CameraPitch > MyPlayerManager.Instance.MyEntity.ViewPitch * 100d ||
				( currentRotateDirection & DOWN ) <= 0 && UserCmdManager.Instance.LastUserCmd.CameraPitch < MyPlayerManager.Instance.MyEntity.ViewPitch * 100d )
			{
				MyPlayerManager.Instance.MyEntity.ViewPitch = MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(eye.transform.localEulerAngles.x));
				UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
				UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100d;
			}
		}
		/// <summary>
		/// 存储left/right会造成的yaw改变量
		/// </summary>
		private void SavePlayerYaw()
		{
			// CameraYaw is stored ×100. Dividing gives degrees, then the angle is normalised, and
			// a result still negative gets 360 added before it is compared with the entity yaw.
			float yaw = ( float )UserCmdManager.Instance.LastUserCmd.CameraYaw / 100f;
			yaw = MathUtility.makeAngleInRange(yaw);
			if ( yaw < 0 ) yaw += 360f;
			float a = MathUtility.makeAngleInRange(( ( float )MyPlayerManager.Instance.MyEntity.ViewYaw ));
			if ( ( currentRotateDirection & LEFT ) <= 0 && yaw > a ||
			( currentRotateDirection & RIGHT ) <= 0 && yaw < a )
			{
				MyPlayerManager.Instance.MyEntity.ViewYaw = MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(body.transform.localEulerAngles.y));
				UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
				UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100d;
			}
		}
        /// <summary>
        /// Order matters. The entity is moved by UpdateLocal first, SetEyePosition computes
        /// viewOrg, and only then does SetPlayerPositionRotation place the eye at that viewOrg;
        /// swapped, the eye would trail one frame.
        /// </summary>
        private void Update()
        {
            TimeManager.Instance.UpdateLocalTime();
            BattleGameManager.Instance.createLocalUserCmd();
            // Runs before UpdateLocal so that, after a reset, the entity moves from the spawn
            // transform rather than from where it died.
            InitPlayerEntityPositionRotation();

            MyPlayerManager.Instance.UpdateLocal(currentMoveDirection, currentRotateDirection);

            SetEyePosition();
            SetPlayerPositionRotation();
            UpdatePlayerData();
            UpdateClipMoveEntity();
            UpdateFov();

            AutoFire();
        }

        /// <summary>
        /// 设定眼睛高度
        /// </summary>
        private void SetEyePosition()
        {
            if (MyPlayerManager.Instance.MyEntity == null)
            {
                return;
            }

            calculateViewHeight(MyPlayerManager.Instance.MyEntity);
            if (UserCmdManager.Instance.LastUserCmd != null) ComputeViewOrg(UserCmdManager.Instance.LastUserCmd);
        }

        /// <summary>
        /// 应用视角变换
        /// </summary>
        /// <param name="playerEntity"></param>
        private void calculateViewHeight(PlayerEntity playerEntity)
        {
            // Eye height is the entity's ViewHeight plus two linearly fading offsets: a step
            // change fading over 200 time units and a landing change over 150. Example: stepChange
            // 18, 50 units after the step, gives 18×150/200 = 13.5 added.
            if (playerEntity == null) return;

            int lUpdateTimeDelta = TimeManager.Instance.ClientRealTime - MyPlayerManager.Instance.viewChangeState.stepTime;

            //step smooth
            MyPlayerManager.Instance.viewOrgHeight = playerEntity.ViewHeight;
            if (lUpdateTimeDelta < 200)
            {
                MyPlayerManager.Instance.viewOrgHeight += MyPlayerManager.Instance.viewChangeState.stepChange * (200 - lUpdateTimeDelta) / 200f;
            }
            //land smooth
            lUpdateTimeDelta = TimeManager.Instance.ClientRealTime - MyPlayerManager.Instance.viewChangeState.landTime;
            if (lUpdateTimeDelta < 150)
            {
                MyPlayerManager.Instance.viewOrgHeight += MyPlayerManager.Instance.viewChangeState.landChange * (150 - lUpdateTimeDelta) / 150f;
            }
        }

        /// <summary>
        /// 计算眼睛当前位置
        /// </summary>
        public void ComputeViewOrg(UserCmd cmd)
        {
			// viewOrg is built in entity coordinates (Z up) as position plus smoothed eye height.
			PlayerEntity ent = MyPlayerManager.Instance.MyEntity;
            if (ent == null)
            {
                return;
            }

			MyPlayerManager.Instance.viewOrg = new BSPLib.Math.Vector3(ent.X, ent.Y, ent.Z + MyPlayerManager.Instance.viewOrgHeight);

            // On the first call after Die, newDead triggers one computation of the death camera
            // end position and sets isCalculateEndPos. Later calls add the command's FrameInterval
            // to transitionTime and interpolate viewOrg toward that end position. Die resets both
            // flags and the time.
            if (ent.IsDead)
            {
                if (MyPlayerManager.Instance.newDead)
                {
                    MyPlayerManager.Instance.camareDeadEndPos = CameraManager.calculateCameraEndPos((float)MyPlayerManager.Instance.MyYaw, (float)MyPlayerManager.Instance.MyPitch, MyPlayerManager.Instance.viewOrg, BattleGameManager.Instance.World,300);
                    MyPlayerManager.Instance.newDead = false;
                    MyPlayerManager.Instance.isCalculateEndPos = true;
                }
                else
                {
                    if (MyPlayerManager.Instance.isCalculateEndPos)
                    {
                        MyPlayerManager.Instance.transitionTime += cmd.FrameInterval;
                        CameraManager.interpolateCamareDeadEndPos(
                            MyPlayerManager.Instance.viewOrg,
                            MyPlayerManager.Instance.camareDeadEndPos,
                            MyPlayerManager.Instance.viewOrg,  
                            MyPlayerManager.Instance.transitionTime
                            );
                    }
                }
            }
        }

        private void UpdateFov()
        {
            // Recomputed every frame from the entity Fov and the screen size, so any Fov change
            // shows on the camera the same frame.
            EyeCamera.fieldOfView = TransformUtility.SSJJFovToUnityFov(MyPlayerManager.Instance.MyEntity.Fov,Screen.width,Screen.height);
        }


        /// <summary>
        /// 设置角色的坐标和朝向
        /// </summary>
        private void SetPlayerPositionRotation()
        {
            if (MyPlayerManager.Instance.MyEntity == null)
            {
                return;
            }
            // Entity coordinates reach Unity with Y and Z swapped back. Position is applied only
            // while the move mask is nonzero and rotation only while the rotate mask is nonzero.
            float pitch1 = (float)MyPlayerManager.Instance.MyUnityPitch;
            float yaw1 = (float)MyPlayerManager.Instance.MyRenderYawUnity;
            if (currentMoveDirection != 0)
            {
                this.player.position =
                           new Vector3(MyPlayerManager.Instance.MyEntity.X, MyPlayerManager.Instance.MyEntity.Z, MyPlayerManager.Instance.MyEntity.Y);
            }
            if (currentRotateDirection != 0)
            {
                body.transform.localEulerAngles = new Vector3(0, yaw1);
                eye.transform.localEulerAngles = new Vector3(pitch1, 0, 0);
            }
			// Always set, so this world position overrides the local eye height set at spawn.
			eye.transform.position = new Vector3(MyPlayerManager.Instance.viewOrg.x, MyPlayerManager.Instance.viewOrg.z, MyPlayerManager.Instance.viewOrg.y);
		}

		/// <summary>
		/// 更新玩家客户端时间
		/// </summary>
		private void UpdatePlayerData()
		{
			if ( MyPlayerManager.Instance.MyEntity == null ) return;
			// Adds frame time as whole milliseconds; each frame's fractional millisecond is
			// dropped by the int cast.
			MyPlayerManager.Instance.MyEntity.ClientTime += ( int )( Time.deltaTime * 1000f );
		}

        /// <summary>
        /// 更新检测器实体
        /// </summary>
        public void UpdateClipMoveEntity()
        {
            // Uses this component's own transform, with y and z swapped, and registers it with the
            // engine as a player-type dynamic entity under clipMoveEntity's ID.
            clipMoveEntity.isDead = isDead;
            clipMoveEntity._entityPos.x = transform.position.x;
            clipMoveEntity._entityPos.y = transform.position.z;
            clipMoveEntity._entityPos.z = transform.position.y;
            WizzardEngineLibraryCommon.EngineProxy.engine.updateDynamicEntity((int)WizzardEngineLibraryCommon.DynamicEntityType.entityTypePlayer, clipMoveEntity.entityID, clipMoveEntity);
        }

        /// <summary>
        /// 完成检测器实体的创建
        /// </summary>
        public void createClipMoveEntity()
        {
            // The brushes are built from the fixed string "police", not from LobbyToBattle's
            // career. The entity is given ID 0 and added to the client list before its first
            // update.
            clipMoveEntity = new ClipMoveEntity();
            createBrush("police");
            clipMoveEntity._detectorBrush = detectorBrush;
            clipMoveEntity._entityBrush = normalBrush;
            clipMoveEntity._duckBrush = duckBrush;
            clipMoveEntity._duckJumpBrush = duckJumpBrush;
			clipMoveEntity._entityID = 0;
			ClientEntityManager.Instance._clipMoveEntityList.Add(clipMoveEntity);
            UpdateClipMoveEntity();
        }

        /// <summary>
        /// 完成一系列刷子的创建
        /// </summary>
        /// <param name="career"></param>
        private void createBrush(string career)
        {
            // Each brush is an axis-aligned box built from a min/max pair looked up by the career
            // string. The crouch-jump pair comes from the generic lookup called with 2.
            BSPLib.Math.Vector3 BoundsMinForDuckPlayer = BoundBoxConfig.getBoundsMinForDuckPlayer(career);
            BSPLib.Math.Vector3 BoundsMaxForDuckPlayer = BoundBoxConfig.getBoundsMaxForDuckPlayer(career);
            BSPLib.Math.Vector3 BoundsMinForNormalPlayer = BoundBoxConfig.getBoundsMinForNormalPlayer(career);
            BSPLib.Math.Vector3 BoundsMaxForNormalPlayer = BoundBoxConfig.getBoundsMaxForNormalPlayer(career);
            BSPLib.Math.Vector3 BoundsMinForJumpPlayer = BoundBoxConfig.getBoundsMinForPlayer(career, 2);
            BSPLib.Math.Vector3 BoundsMaxForJumpPlayer = BoundBoxConfig.getBoundsMaxForPlayer(career, 2);
            BSPLib.Math.Vector3 BoundsMinForDetectorPlayer = BoundBoxConfig.getDetectorBoundsMinForNormalPlayer(career);
            BSPLib.Math.Vector3 BoundsMaxForDetectorPlayer = BoundBoxConfig.getDetectorBoundsMaxForNormalPlayer(career);
            BSPLib.Math.Vector3 BoundsMinForBulletTracePlayer = BoundBoxConfig.getBoundsMinForBulletTrace(career);
            BSPLib.Math.Vector3 BoundsMaxForBulletTracePlayer = BoundBoxConfig.getBoundsMaxForBulletTrace(career);

            this.normalBrush = PveUtility.createBrushInternal(BoundsMinForNormalPlayer, BoundsMaxForNormalPlayer);
            this.duckBrush = PveUtility.createBrushInternal(BoundsMinForDuckPlayer, BoundsMaxForDuckPlayer);
            this.detectorBrush = PveUtility.createBrushInternal(BoundsMinForDetectorPlayer, BoundsMaxForDetectorPlayer);
            this.duckJumpBrush = PveUtility.createBrushInternal(BoundsMinForJumpPlayer, BoundsMaxForJumpPlayer);
        }

        /// <summary>
        /// 受伤
        /// </summary>
        /// <param name="damage"></param>
        /// <param name="position"></param>
        public void BeingHit(float damage, Vector3 position)
        {
            // A dead player takes no damage; because ReBorn keeps isDead true for about 2.1 s,
            // hits during the death animation are ignored.
            if (isDead)
            {
                return;
            }
            // Damage is truncated to int before subtraction, and HP is clamped to 0 on a fatal
            // hit.
            MyPlayerManager.Instance.MyEntity.HP -= (int)damage;
            if (!(MyPlayerManager.Instance.MyEntity.HP > 0))
            {
                MyPlayerManager.Instance.MyEntity.HP = 0;
                Die(position);
            }
            // The indicator is still shown on a fatal hit. Its strength runs from 0.05 to 0.2 by
            // damage share of MaxHP. Example: MaxHP 100 and damage 40 give 0.05 + 0.4×0.15 = 0.11;
            // any damage at or above MaxHP gives 0.2.
            damage = Mathf.Clamp(damage, 0f, MyPlayerManager.Instance.MyEntity.MaxHP);
            float num = 0.05f + damage / MyPlayerManager.Instance.MyEntity.MaxHP * 0.15f;
            TrainingUIMgr.Ins.Aim.ShowDamageDir(eye, num, position);
        }

        public void Die(Vector3 hitPosition)
        {
            // newDead makes the next ComputeViewOrg compute the death camera end position once.
            // Clearing isCalculateEndPos and transitionTime restarts the interpolation from zero.
            MyPlayerManager.Instance.newDead = true;
            MyPlayerManager.Instance.MyEntity.IsDead = true;
            MyPlayerManager.Instance.isCalculateEndPos = false;
            MyPlayerManager.Instance.transitionTime = 0f;

            isDead = true;

            Vector3D vector3D = new Vector3D(transform.position.x, transform.position.z, transform.position.y);
            Vector3D vector3D2 = new Vector3D(hitPosition.x, hitPosition.z, hitPosition.y);
            Vector3D vector3D3 = new Vector3D();


            // Hit position minus own position, so the vector and the angles derived from it point
            // toward the damage source. angle.x is used as yaw and angle.y as pitch.
            Math3D.Vector3DSubstract(vector3D2, vector3D, vector3D3);

            Vector3D angle = new Vector3D();
            PveUtility.vectorToAngles(vector3D3, angle);

            MyPlayerManager.Instance.deadCameraYaw = angle.x;
            MyPlayerManager.Instance.deadCameraPitch = angle.y;

            Statistics.Ins.DeadTime += 1;
            StartCoroutine(ReBorn(angle.x));
        }
        /// <summary>
        /// Hides the weapon and, after 0.1 s, shows the hidden character model at this object's
        /// position turned by yaw, playing Die from its start. After another 2 s it resets the
        /// player, restores the weapon with animation 16 and hides the model again.
        /// </summary>
        public IEnumerator ReBorn(float yaw)
        {
            WeaponMgr.Ins.CurrenWeapon.SetVisible(false);
            yield return new WaitForSeconds(0.1f);
            self.gameObject.SetActive(true);
            self.transform.position = transform.position;
            self.transform.localEulerAngles = new Vector3(0f, yaw, 0f);
            self.PlayInFixedTime("Die", 0);
            yield return new WaitForSeconds(2f);
            ResetPlayerData();
            WeaponMgr.Ins.CurrenWeapon.SetVisible(true);
            WeaponMgr.Ins.CurrenWeapon.PlayAnimation(16);
            self.gameObject.SetActive(false);
        }

        /// <summary>
        /// PC端自动开枪
        /// </summary>
        private void AutoFire()
        {
            // Recomputed every frame and cleared first, so every early return or miss leaves
            // IsAutoFire false.
            bool lastAutoFire = IsAutoFire;
            IsAutoFire = false;
            if (MyPlayerManager.Instance.MyEntity == null) return;
            if (MyPlayerManager.Instance.CurrentWeapon == null) return;
            if (this.eye == null) return;
            if (Physics.Raycast(eye.transform.position, eye.transform.TransformDirection(Vector3.forward), out hitInfo, 10000f, layerMask))//占用层
            {
                // The first hit within 10000 units must be on the Enemy layer, a further
                // CollisionUtility wall check must report no wall, and the collider must carry a
                // Bone.
                if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")) && !CollisionUtility.HasHitTheWallInIos(eye.transform.position, eye.transform.TransformDirection(Vector3.forward), ref hitInfo, 10000F))
                {
                    Bone hitBone = hitInfo.collider.GetComponent<Bone>();
                    if (!hitBone)
                    {
                        return;
                    }

                    PveBaseEntity entity = hitBone.Owner;

                    BaseWeapon curWeapon = MyPlayerManager.Instance.CurrentWeapon;
                    // For these three weapon names, and for type 0 on a living target, the value
                    // flips relative to the previous frame. Steady aim therefore gives true,
                    // false, true… on alternate frames, while types 1 and 6 hold true.
                    if (curWeapon.WeaponName.Equals("howitzer")||curWeapon.WeaponName.Equals("howitzerwoman")||curWeapon.WeaponName.Equals("mechfar"))
                    {
                        IsAutoFire = !lastAutoFire;

                    }
                    else if (!entity.isDead && (curWeapon.Type == 0 ||
                        curWeapon.Type == 1 ||
                        curWeapon.Type == 6))
                    {
                        if (curWeapon.Type == 0)
                        {
                            IsAutoFire = !lastAutoFire;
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

        //修改
        private Vector3 getOffSet(string entityType)
        {
            switch (entityType)
            {
                case "zibaofeichongmuti":
                case "dog":
                    heightOffSet = 0;
                    return new Vector3(0, heightOffSet, -10f);
                default:
                    heightOffSet = 30f;
                    return new Vector3(0, heightOffSet, 0);
            }

        }

        private float getStartCheckHeight(string entityType)
        {
            switch (entityType)
            {
                case "zibaofeichongmuti":
                case "dog":
                    return 0;
                default:
                    return 10f;
            }
        }

        /// <summary>
        /// 战斗开始吸附
        /// </summary>
        public bool CheckStart(UserCmd cmd, float delay)
        {
            // Only MobileControl can start the assist; with any other controller, or with no
            // touches, the result is false, even if button bit 64 is set.
            tempTime = DateTime.Now;

            if (ControlManager.Instance.Controller is MobileControl)
            {
                MobileControl mobileControl = ControlManager.Instance.Controller as MobileControl;

                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    // A touch missing from mobileControl.touchs gets a temporary MobileTouch that
                    // is never stored. A stored one has its FirstTouch cleared in place.
                    MobileTouch mobileTouch = mobileControl.touchs[touch.fingerId] as MobileTouch;

                    if (mobileTouch == null)
                    {
                        mobileTouch = new MobileTouch(touch);
                        mobileTouch.FirstTouch = true;
                    }
                    else
                    {
                        mobileTouch.FirstTouch = false;
                    }

                    // Returns on the first touch that is on the right screen, has moved and is
                    // older than delay, or on any touch while bit 64 is set or the fire button is
                    // touched.
                    if (mobileTouch.InRightScreen && mobileTouch.IsMoved && mobileTouch.TouchTime > delay)
                    {
                        return true;
                    }
                    if ((cmd.Buttons & 64) > 0 || mobileTouch.IsTouchFireButton)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 战斗中吸附
        /// </summary>
        public void AutoAbsorb(UserCmd cmd)
        {
            // When armed, the target is picked and the view turned in the same call. The arming
            // call itself does not rotate, and it resets the right-touch count and the end timer.
            if (!AutoAim)
            {
                if (CheckStart(cmd, 10f))
                {
                    if (MyPlayerManager.Instance != null && MyPlayerManager.Instance.MyEntity != null)
                    {
                        AutoAim = true;
                        RightTouchCount = 0;
                        endTime = DateTime.Now;
                    }

                }
            }
            else
            {
                ChooseTgt(cmd);
                if (!CheckEnd(cmd, 2500f))
                {
                    CalRotation(cmd);
                }
                else
                {
                    AutoAim = false;
                }
            }
        }


        /// <summary>
        /// With MobileControl it counts right-screen touches and stamps stopAttackTime while bit 64
        /// is set. It reports the end once no right touch remains and both endTime and
        /// stopAttackTime are more than delay ms old. Example: finger lifted with no firing and
        /// delay 2500 ends the assist 2.5 s later. A dead target ends it on any controller.
        /// </summary>
        private bool CheckEnd(UserCmd cmd, float delay)
        {
            tempTime = DateTime.Now;
            bool end = false;

            if (ControlManager.Instance.Controller is MobileControl)
            {
                int cnt = 0;//右边触摸事件数
                MobileControl mobileControl = (MobileControl)ControlManager.Instance.Controller;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    MobileTouch mobileTouch = mobileControl.touchs[touch.fingerId] as MobileTouch;
                    if (mobileTouch == null)
                    {
                        mobileTouch = new MobileTouch(touch);
                        mobileTouch.FirstTouch = true;
                    }
                    else
                    {
                        mobileTouch.FirstTouch = false;
                    }
                    if ((cmd.Buttons & 64) > 0)
                    {
                        stopAttackTime = DateTime.Now;
                    }

                    if (mobileTouch.InRightScreen)
                    {
                        cnt++;
                    }
                }
                // Stamps endTime only on the transition from some right touches to none, so the
                // delay counts from the last lift.
                if (cnt == 0 && RightTouchCount != 0) endTime = DateTime.Now;
                RightTouchCount = cnt;
                if (cnt == 0 && (DateTime.Now - endTime).TotalMilliseconds > delay && (DateTime.Now - stopAttackTime).TotalMilliseconds > delay)
                {
                    end = true;
                }
            }
            if (tgtEntity != null && tgtEntity.isDead)
            {
                end = true;
            }
            return end;
        }
        private void ChooseTgt(UserCmd cmd)
        {
            // Starts from no target and the lowest score each call, so the winner is the living
            // entity with the largest cosine to the view direction that passes CheckEntityPos.
            tempTime = DateTime.Now;
            minDis = float.MinValue;
            tgtEntity = null;
            if (MyPlayerManager.Instance.MyEntity != null)
            {
                foreach (PveBaseEntity entity in PveManager.Entities)
                {
                    if (entity != null && !entity.isDead)
                    {
                        CheckEntityPos(entity, cmd);
                    }
                }
            }
        }
        private void CheckEntityPos(PveBaseEntity entity, UserCmd cmd)
        {
            // Searches for the head under the entity's first child. Types without a head bone
            // leave playerTrans null and are skipped here.
            FindHead(entity.transform.GetChild(0).gameObject);
            if (playerTrans == null)
            {
                //其它类型怪，jiangshi等
                return;
            }
            // Aim point is the head minus the type offset from getOffSet; dot > 0 keeps only
            // targets in front of the eye.
            myPos = eye.transform.position;
            targetPos = playerTrans.position - getOffSet(entity.entityType);
            dot = Vector3.Dot(eye.transform.forward, (targetPos - myPos).normalized);
            if (dot > 0)
            {
                //计算角度
                #region 计算角度
                if (CalAngle(targetPos, entity))
                {
                    if (dot > minDis)
                    {
                        // This ray has no layer mask or distance limit, so any collider in the way
                        // counts as the first hit.
                        if (Physics.Raycast(myPos, targetPos - myPos, out hitInfo))
                        {
                            if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                            {
                                if (CollisionUtility.HasHitTheWallInIos(myPos, targetPos - myPos, ref hitInfo, 10000F)) return; //如果射线碰撞到墙壁，则不获取坐标 
                                minDis = dot;
                                tgtEntity = entity;
                            }
                        }
                    }
                }
                #endregion
            }
        }

        private void CalRotation(UserCmd cmd)
        {
            tempTime = DateTime.Now;
            // FindHead is run again on the chosen target because playerTrans was last set for
            // whichever entity ChooseTgt checked last.
            if (tgtEntity == null || tgtEntity.isDead)
            {
                return;
            }
            if (eye == null)
            {
                return;
            }
            FindHead(tgtEntity.transform.GetChild(0).gameObject);
            if (playerTrans == null)
            {
                return;
            }
            myPos = eye.transform.position;
            targetPos = playerTrans.position - getOffSet(tgtEntity.entityType);

            // The aim point must be reachable by a ray whose first hit is on the Enemy layer and
            // that passes the wall check; otherwise the view is left alone.
            if (Physics.Raycast(myPos, targetPos - myPos, out hitInfo, 10000f)) //获取目标坐标时可以射线检测到
            {
                if (CollisionUtility.HasHitTheWallInIos(myPos, targetPos - myPos, ref hitInfo, 10000f)) return; //如果射线碰撞到墙壁，则不获取坐标 
                if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                {


                    //摄像机瞄准目标
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        //射线照射到的碰撞体
                        if (Physics.Raycast(myPos, eye.transform.forward, out hitInfo, 10000f))//占用层
                        {
                            if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                            {
                                Bone hitBone = hitInfo.collider.GetComponent<Bone>();
                                if (!hitBone)
                                {
                                    return;
                                }

                                PveBaseEntity entity = hitBone.Owner;

                                // A living enemy already under the crosshair ends the call, so the
                                // view is not pulled off a target the player is already on.
                                if (entity != null && !entity.isDead)
                                {
                                    return;
                                }
                            }
                        }
                        if (tgtEntity != null && tgtEntity.isDead)
                        {
                            return;
                        }
                        if (!CalAngle(targetPos, tgtEntity))
                        {
                            return;
                        }

                        // Command angles are degrees ×100 in game convention; Unity pitch is the
                        // negated value and Unity yaw is 90 minus the game yaw. Example: CameraYaw
                        // 9000 is 90° in game and 0° in Unity.
                        pitch = -cmd.CameraPitch / 100d;
                        yaw = 90 - cmd.CameraYaw / 100d;
                        Quaternion targetRot = Quaternion.LookRotation(targetPos - myPos); //结果为四元数
                        Quaternion currentRot = Quaternion.Euler((float)pitch, (float)yaw, 0);
                        float angle = Quaternion.Angle(currentRot, targetRot); //以角度返回两个四元数的角度

                        // Chord length between the current and target view points at target
                        // distance, turned into a time at speed. Example: distance 450 and a 60°
                        // gap give a chord of 450 and a time of 1 s, so at FrameInterval 16 the
                        // step is 60×16/1000 = 0.96°.
                        float detalLength = 2 * (targetPos - myPos).magnitude * Mathf.Sin((angle / 2) * 0.017453292f); //2sin(angle/2)*distance
                        float detalTime = detalLength / speed; //弧长/速度
                        float rotAng = Math.Abs(detalTime) > 0f ? (angle / detalTime) * cmd.FrameInterval / 1000 : 0;
                        float newRotAng = rotAng;
                        bool attackState = false;//用于在没开火时，能使用摄像机瞄准目标（动摇）
                        #region PC
                        if (ControlManager.Instance.Controller is MobileControl)
                        {
                            MobileControl mobileControl = (MobileControl)ControlManager.Instance.Controller;
                            for (int i = 0; i < Input.touchCount; i++)
                            {
                                Touch touch = Input.GetTouch(i);
                                MobileTouch mobileTouch = mobileControl.touchs[touch.fingerId] as MobileTouch;
                                if (mobileTouch == null)
                                {
                                    mobileTouch = new MobileTouch(touch);
                                    mobileTouch.FirstTouch = true;
                                }
                                else
                                {
                                    mobileTouch.FirstTouch = false;
                                }

                                // Each right-screen touch moving this frame multiplies the step by
                                // adsorbWeight again. attackState is overwritten on every
                                // iteration, so only the last touch decides it.
                                if (mobileTouch.InRightScreen && mobileTouch.IsMoveThisFrame)//若有摄像机转动事件
                                {
                                    newRotAng *= adsorbWeight;
                                }

                                if (((cmd.Buttons & 64) > 0 || mobileTouch.IsTouchFireButton) && mobileTouch.TouchTime > 1000d)
                                {
                                    attackState = true;
                                }
                                else
                                {
                                    attackState = false;
                                }
                            }
                        }
                        else if (ControlManager.Instance.Controller is WindowsControl)
                        {
                            // Any change in mouse axes since the last call counts as manual
                            // turning and scales the step down.
                            var curAxisX = Input.GetAxis("Mouse X");
                            var curAxisY = Input.GetAxis("Mouse Y");
                            if (Math.Abs(lastx - curAxisX) > 0f || Math.Abs(lasty - curAxisY) > 0f)//若有摄像机转动事件
                            {
                                lastx = curAxisX;
                                lasty = curAxisY;
                                newRotAng *= adsorbWeight;
                            }
                        }
                        #endregion

                        if (Math.Abs(newRotAng) < 0f)
                        {
                            return;
                        }
                        // RotateTowards moves at most newRotAng degrees and stops at the target.
                        // Its Euler angles come back in 0..360 and are wrapped to -180..180 before
                        // conversion to command units. Example: Unity yaw 30 becomes (90 − 30)×100
                        // = 6000.
                        Quaternion adsorb = Quaternion.RotateTowards(currentRot, targetRot, newRotAng);
                        yaw = adsorb.eulerAngles.y;
                        pitch = adsorb.eulerAngles.x;
                        while (yaw < -180) yaw += 360;
                        while (yaw > 180) yaw -= 360;
                        while (pitch < -180) pitch += 360;
                        while (pitch > 180) pitch -= 360;
                        yaw = (90 - yaw) * 100;
                        pitch = -pitch * 100;

                        // Yaw is always assisted; pitch is written only when attackState is false
                        // or the weapon is type 5. A fire hold longer than 1000 in TouchTime units
                        // therefore leaves vertical aim to the player.
                        cmd.CameraYaw = yaw;

                        //防止在未开火情况下，修改摄像机视角
                        if (!attackState || weapon.Type == 5)
                        {
                            cmd.CameraPitch = pitch;

                        }
                    }
                    else
                    {
                        // Other platforms: here the call returns when the enemy under the
                        // crosshair is dead; the step and conversion rules match the branch above.
                        if (Physics.Raycast(myPos, eye.transform.forward, out hitInfo, 10000f))//占用层
                        {
                            if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                            {

                                Bone hitBone = hitInfo.collider.GetComponent<Bone>();
                                if (!hitBone)
                                {
                                    return;
                                }

                                PveBaseEntity entity = hitBone.Owner;

                                if (entity != null && entity.isDead)
                                {
                                    return;
                                }
                            }
                        }
                        if (tgtEntity != null && tgtEntity.isDead)
                        {
                            return;
                        }
                        if (!CalAngle(targetPos, tgtEntity))
                        {
                            return;
                        }
                        pitch = -cmd.CameraPitch / 100d;
                        yaw = 90 - cmd.CameraYaw / 100d;
                        Quaternion targetRot = Quaternion.LookRotation(targetPos - myPos);
                        Quaternion currentRot = Quaternion.Euler((float)pitch, (float)yaw, 0);
                        float angle = Quaternion.Angle(currentRot, targetRot); //返回两个四元数的角度
                        float detalLength = 2 * (targetPos - myPos).magnitude * Mathf.Sin((angle / 2) * 0.017453292f); //2sin(angle/2)*distance
                        float detalTime = detalLength / speed; //弧长/速度
                        float rotAng = Math.Abs(detalTime) > 0f ? (angle / detalTime) * cmd.FrameInterval / 1000 : 0;
                        float newRotAng = rotAng;

                        bool attackState = false;//用于在没开火时，能使用摄像机瞄准目标（动摇）
                        #region PC
                        // Touch weighting and attackState follow the same per-touch rules as the
                        // mobile path above; this branch has no mouse handling.
                        MobileControl mobileControl = (MobileControl)ControlManager.Instance.Controller;
                        for (int i = 0; i < Input.touchCount; i++)
                        {
                            Touch touch = Input.GetTouch(i);
                            MobileTouch mobileTouch = mobileControl.touchs[touch.fingerId] as MobileTouch;
                            if (mobileTouch == null)
                            {
                                mobileTouch = new MobileTouch(touch);
                                mobileTouch.FirstTouch = true;
                            }
                            else
                            {
                                mobileTouch.FirstTouch = false;
                            }
                            if (mobileTouch.InRightScreen && mobileTouch.IsMoveThisFrame)//若有摄像机转动事件
                            {
                                newRotAng *= adsorbWeight;
                            }

                            if (((cmd.Buttons & 64) > 0 || mobileTouch.IsTouchFireButton) && mobileTouch.TouchTime > 1000d)
                            {
                                attackState = true;
                            }
                            else
                            {
                                attackState = false;
                            }
                        }
                        #endregion
                        if (Math.Abs(newRotAng) < 0f)
                        {
                            return;
                        }

                        Quaternion adsorb = Quaternion.RotateTowards(currentRot, targetRot, newRotAng);
                        yaw = adsorb.eulerAngles.y;
                        pitch = adsorb.eulerAngles.x;
                        while (yaw < -180) yaw += 360;
                        while (yaw > 180) yaw -= 360;
                        while (pitch < -180) pitch += 360;
                        while (pitch > 180) pitch -= 360;
                        yaw = (90 - yaw) * 100;
                        pitch = -pitch * 100;

                        cmd.CameraYaw = yaw;
                        //防止在未开火情况下，修改摄像机视角
                        if (!attackState || weapon.Type == 5)
                        {
                            cmd.CameraPitch = pitch;

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the result to playerTrans. For the zibaofeichongmuti object it uses the object
        /// itself, for a humanoid Animator the Head bone, and for other rigs the first of four
        /// Bip01 head paths that exists. Without an Animator it stays null.
        /// </summary>
        private void FindHead(GameObject parent)
        {
            playerTrans = null;
            if (parent.name == "zibaofeichongmuti")
            {
                playerTrans = parent.transform;
            }
            else
            {
                Animator animator = parent.GetComponent<Animator>();

                if (animator != null)
                {
                    if (animator.isHuman)
                    {
                        playerTrans = animator.GetBoneTransform(HumanBodyBones.Head);
                    }
                    else
                    {
                        playerTrans = parent.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head") ??
                            parent.transform.Find("PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head") ??
                            parent.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head") ??
                            parent.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Neck1/Bip01 Head");
                    }
                }
            }
        }

        /// <summary>
        /// 计算角度计算
        /// </summary>
        /// <param name="enemyPos"></param>
        private bool CalAngle(Vector3 enemyPos, PveBaseEntity entity)
        {
            //两射线分别指向中心和侧面，中心射线角度范围需要大于侧面射线角度
            switch (entity.entityType)
            {
                // These two types keep the aim point; all others are lowered a further 10 units
                // before the cone test.
                case "zibaofeichongmuti":
                case "dog":
                    break;
                default:
                    enemyPos -= new Vector3(0, 10f, 0);
                    break;
            }
            // angle1 is roughly the angle at the eye subtended by 65 units sideways at the target,
            // so nearer targets get a wider cone. angle2 is the angle between the view direction
            // and the target.
            Vector3 dis1 = enemyPos - eye.transform.position;
            Vector3 dis2 = (enemyPos + eye.transform.right.normalized * 65f) - eye.transform.position;

            //计算两射线夹角
            float angle1 = Vector3.Angle(dis1, dis2);
            //计算中心射线的角度
            float angle2 = Vector3.Angle(eye.transform.forward, enemyPos - eye.transform.position);

            // Also refreshes the weapon and playerEntity fields that CalRotation reads afterwards.
            weapon = MyPlayerManager.Instance.CurrentWeapon;
            playerEntity = MyPlayerManager.Instance.MyEntity;
            if (weapon == null || playerEntity == null)
            {
                return false;
            }
            else if (weapon.Type == 3 || weapon.Type == 4)
            {
                return false;
            }
            else if (weapon.Type == 5)
            {
                if (playerEntity.Fov == 90)
                {
                    return false;
                }
                return (angle2 < ((float)(playerEntity.Fov) / distance * 15f / 3f * 0.3f + angle1));
            }
            else
                return (angle2 < ((float)(playerEntity.Fov) / distance + angle1));
        }

        /// <summary>
        /// Always returns false, so once WindowsAutoAbsorb is armed it stays armed.
        /// </summary>
        public bool CheckEnd(UserCmd cmd)
        {
            return false;
        }

        /// <summary>
        /// Arms as soon as the entity exists, with no start condition. From the next call on, it
        /// picks a target and turns toward it on every call.
        /// </summary>
        public void WindowsAutoAbsorb(UserCmd cmd)
        {
            if (!AutoAim)
            {
                if (MyPlayerManager.Instance != null && MyPlayerManager.Instance.MyEntity != null)
                {
                    AutoAim = true;
                }
            }
            else
            {
                ChooseTgt(cmd);
                if (!CheckEnd(cmd))
                {

                    CalRotation(cmd);

                }
                else
                {
                    AutoAim = false;
                }
            }
        }

    }
}
