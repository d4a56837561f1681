/*
 * Predicts and presents the local player on the client. A singleton keeps the predicted entity, a
 * history of predicted copies keyed by command sequence, a predicted bag list and the view and
 * camera state. Each gaming frame, Update seeds MyEntity from the latest snapshot when needed and
 * runs Predict, or ObserverPridict for observers. checkPridictError compares the server's self
 * entity with the history entry of the same sequence, and ProcessUserCmds replays newer user
 * commands through view, timer, punch, weapon, movement, animation, duck and jump steps. The view
 * getters blend a smoothed punch into yaw and pitch, and share tempPunchYaw and tempPunchPitch, so
 * reading them changes state. Kill-list sorting, hit events, the death camera, revive checks and
 * C4 button states use the same entity.
 */
using System;
using System.Collections;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Model.Move;
using UnityEngine;
using BSPLib.Trace;
using SSJJ.Render;
using Loader;
using SSJJ.Animation;

using SSJJ.Battle;
using SSJJ.Utility;
using BSPLib.Model;
using System.Collections.Generic;
using SSJJ.Data;

namespace SSJJ.Manager
{
	public class MyPlayerManager
    {
		public BigHeadProgress _bigHeadData = new BigHeadProgress();

		/// <summary>
		/// Upper bound on MyEntityList; addMyEntityHistory drops and resets the oldest copy once a
		/// 65th entry is added.
		/// </summary>
		public const int MaxEntitySize = 64;
        /// <summary>
        /// Blend factor used each time a view getter is read: with a temp punch of 0 and an entity
        /// punch of 10, successive reads give 4, then 7.6, then 9.04. duck() also reuses this value
        /// as the share of DuckTime spent in the view-height transition.
        /// </summary>
        public const float PunchSmooth = 0.4f;
        /// <summary>
        /// Milliseconds after precision mode is switched on before IsPrecisionZoomComplete reports
        /// true; switching it off uses a fixed 500 ms instead.
        /// </summary>
        public const int PrecisionModeDuration = 100;
        /// <summary>
        /// Degrees-to-radians factor; vectorToAngles divides Math.Atan2 results by it to get
        /// degrees.
        /// </summary>
        public const float RAD = 0.017453292f;
        /// <summary>
        /// CanPoliceC4Active compares it squared (28900) against the squared 3D distance to the
        /// planted C4.
        /// </summary>
        const int demolitionDis = 170;
        /// <summary>
        /// UpdateReliveState compares this directly against a squared distance, so it acts as a
        /// squared radius and no square root is taken.
        /// </summary>
        const int ReliveSize = 86700;

		/// <summary>
		/// Backing field for PrecisionMode; the getter can force it back to false, and only the
		/// setter stamps precisionModeTime.
		/// </summary>
		private bool precisionMode = false;
		/// <summary>
		/// Time of the last change made through the PrecisionMode setter; starts at MinValue, so
		/// IsPrecisionZoomComplete is true before any toggle.
		/// </summary>
		private DateTime precisionModeTime = DateTime.MinValue;
		public int MyPing = 0;

        /// <summary>
        /// Backing flags for the mode properties below; each getter adds conditions on the entity,
        /// career or weapon, and the stored value survives while those conditions hide it.
        /// </summary>
        private bool autoReliveMode = false;
        private bool autoSquatMode = false;
		public bool canSquat = true;
		private bool mechAutoAttack = false;
        private bool autoFireMode = true;
        private bool autoSecondFireMode = false;
        private bool robberC4Active = false;	//安装C4按钮状态
		private bool policeC4Active = false;	//拆C4按钮状态

        public PlayerBagList FirstBagList { get; set; }

		//if in CollisionTrigger, the value is true
		public bool isInCollisionTrigger = false;

        public int lastHitPlayerId { get; set; }

        public RaycastHit lastHitInfo { get; set; }

        public Vector3 lastShotDir { get; set; }

		/// <summary>
		/// Set from outside; caculateJump consumes it once the legs are not already playing the
		/// jump animation, then clears it.
		/// </summary>
		public bool legsJump
		{
			get
			{
				return _legsJump;
			}
			set
			{
				_legsJump = value;
			}
		}
		
		/// <summary>
		/// Set from outside; caculateJump consumes it by switching the legs to stand unless they
		/// are already in the land animation.
		/// </summary>
		public bool legsLand
		{
			get
			{
				return _legsLand;
			}
			set
			{
				_legsLand = value;
			}
		}

		/// <summary>
		/// calculateViewHeight reads stepTime/stepChange and landTime/landChange from this state to
		/// add short view-height offsets; Reset clears it.
		/// </summary>
		public ViewChangeState viewChangeState
		{
			get
			{
				return _viewChangeState;
			}
		}

        /// <summary>
        /// Predicted copy of the bag list; Predict and ObserverPridict call Rest() on the old
        /// instance before replacing it with a clone of the latest snapshot's bag list.
        /// </summary>
        public PlayerBagList MyBagList = null;

		private Hashtable playerStates = new Hashtable();
		/// <summary>
		/// Predicted local entity; Update takes one from PlayerEntity.Pool and copies the render
		/// entity into it when null, and prediction overwrites it with snapshot or history data.
		/// </summary>
		public PlayerEntity MyEntity = null;
		/// <summary>
		/// Ordered history of predicted entity copies, oldest first; checkPridictError searches it
		/// by CmdSquence and LastMyEntity returns its tail.
		/// </summary>
		public IList<PlayerEntity> MyEntityList = new List<PlayerEntity>();
        /// <summary>
        /// Scoreboard rows; sortAllkillinfolist reorders this list in place, and MyKillInfo and
        /// checkHeroNum scan it.
        /// </summary>
        public IList<OneKillInfoData> AllKillInfo = new List<OneKillInfoData>();
		/// <summary>
		/// Hero count per team, indexed by Team - 1; filled by checkHeroNum.
		/// </summary>
		public int[] HeroNumbyTeam = new int[2];
		public bool allKillInfoChanged = true;

        /// <summary>
        /// Created eagerly with the private constructor, so Instance is never null.
        /// </summary>
        private static MyPlayerManager instance = new MyPlayerManager();

		public static MyPlayerManager Instance
        {
            get { return instance; }
        }

		/// <summary>
		/// Skill speed modifiers read by MaxSpeed and GetMaxSpeed; Reset calls its Reset.
		/// </summary>
		public PlayerSkillAdditional playerSkillAdditional
		{
			get
			{
				return _playerSkillAdditional;
			}
			set
			{
				_playerSkillAdditional = value;
			}
		}

		/// <summary>
		/// Yaw in game degrees with a smoothed punch added. Reading it updates tempPunchYaw, so
		/// every read moves the smoothing one step. It snaps to the entity punch when
		/// tempPunchPitch is above the entity's punch pitch (punch shrinking), and otherwise eases
		/// by PunchSmooth. While dead it returns deadCameraYaw, and with no entity it returns 0.
		/// </summary>
		public double MyYaw
        {
            get
            {
                double yaw = 0;

                if (MyEntity != null)
                {
                    // The decision uses the pitch pair, so the yaw snap follows the state left by
                    // the last MyPitch or GetObserverUnityPitch read.
                    if (tempPunchPitch > MyEntity.PunchPitch)
                        tempPunchYaw = MyEntity.PunchYaw;
                    else
                        tempPunchYaw = (MyEntity.PunchYaw - tempPunchYaw) * PunchSmooth + tempPunchYaw;

					if (MyEntity.IsDead)
					{
						yaw = deadCameraYaw;
					}
					else
					{
						yaw = MyEntity.ViewYaw + tempPunchYaw;
					}
                }

                return yaw;
            }
        }

        /// <summary>
        /// Same punch handling as MyYaw but based on the given observer yaw; the result is
        /// converted to Unity yaw and wrapped into (-180, 180], so 270 becomes -90. Returns 0
        /// unconverted when there is no entity.
        /// </summary>
        public double GetObserverUnityYaw(double observerYaw)
        {
            double yaw = 0d;
            if (MyEntity != null)
            {
                if (tempPunchPitch > MyEntity.PunchPitch)
                    tempPunchYaw = MyEntity.PunchYaw;
                else
                    tempPunchYaw = (MyEntity.PunchYaw - tempPunchYaw) * PunchSmooth + tempPunchYaw;

                if (MyEntity.IsDead)
                {
                    yaw = deadCameraYaw;
                }
                else
                {
                    yaw = observerYaw + tempPunchYaw;
                }
                // Conversion happens before wrapping so the range check applies to Unity degrees.
                yaw = TransformUtility.SSJJYawToUnityYaw(yaw);
                while (yaw > 180)
                    yaw -= 360;
                while (yaw < -180)
                    yaw += 360;
            }
            return yaw;
        }

		/// <summary>
		/// MyYaw converted to Unity yaw and wrapped into (-180, 180]; reading it also advances the
		/// punch smoothing through MyYaw.
		/// </summary>
		public double MyUnityYaw
        {
            get
            {
                double MyUnityYaw = MyYaw;
                MyUnityYaw = TransformUtility.SSJJYawToUnityYaw(MyUnityYaw);
                while(MyUnityYaw > 180)
				    MyUnityYaw -= 360;
                while (MyUnityYaw < -180)
				    MyUnityYaw += 360;
                return MyUnityYaw;
            }
        }

		/// <summary>
		/// Render yaw in Unity degrees, not wrapped. While alive and once any command exists, it
		/// uses the controller's live yaw, which is stored times 100 (9050 gives 90.5), so
		/// rendering follows input without waiting for prediction; otherwise it falls back to the
		/// entity's view yaw.
		/// </summary>
		public double MyRenderYawUnity
        {
            get
            {
                double yaw = 0;

                if (MyEntity != null)
                {
                    if (tempPunchPitch > MyEntity.PunchPitch)
                        tempPunchYaw = MyEntity.PunchYaw;
                    else
                        tempPunchYaw = (MyEntity.PunchYaw - tempPunchYaw) * PunchSmooth + tempPunchYaw;

                    if (MyEntity.IsDead)
                    {
                        yaw = deadCameraYaw;
                    }
                    else
                    {
                        UserCmd lastCmd = UserCmdManager.Instance.LastUserCmd;
                        if (lastCmd != null)
                        {
                            yaw = ControlManager.Instance.Controller.Yaw / 100.0 + tempPunchYaw;
                        }
                        else
                        {
                            yaw = MyEntity.ViewYaw + tempPunchYaw;
                        }
                    }
                }

                return TransformUtility.SSJJYawToUnityYaw(yaw);
            }
        }

        /// <summary>
        /// Pitch in game degrees with smoothed punch. When the entity punch drops below
        /// tempPunchPitch it snaps down at once; otherwise it eases up by PunchSmooth per read.
        /// Like MyRenderYawUnity, it prefers the controller's pitch (stored times 100) once a user
        /// command exists, and it returns deadCameraPitch while dead.
        /// </summary>
        public double MyPitch
        {
            get
            {
                double pitch = 0;

                if (MyEntity != null)
                {
                    if (tempPunchPitch > MyEntity.PunchPitch)
                        tempPunchPitch = MyEntity.PunchPitch;
                    else
                        tempPunchPitch = (MyEntity.PunchPitch - tempPunchPitch) * PunchSmooth + tempPunchPitch;

                    if (MyEntity.IsDead)
                    {
						pitch = deadCameraPitch;
					}
					else
					{
                        UserCmd lastCmd = UserCmdManager.Instance.LastUserCmd;
                        if (lastCmd != null)
                        {
                            pitch = ControlManager.Instance.Controller.Pitch / 100.0 + tempPunchPitch;
                        }
                        else
                        {
                            pitch = MyEntity.ViewPitch + tempPunchPitch;
                        }
					}
                }

                return pitch;
            }
        }

        /// <summary>
        /// Observer counterpart of MyPitch: it advances the shared tempPunchPitch, adds it to the
        /// entity's view pitch or uses deadCameraPitch, and converts to Unity pitch; returns 0 with
        /// no entity.
        /// </summary>
        public double GetObserverUnityPitch(double observerPitch)
        {
            double pitch = 0d;
            if (MyEntity != null)
            {
                if (tempPunchPitch > MyEntity.PunchPitch)
                    tempPunchPitch = MyEntity.PunchPitch;
                else
                    tempPunchPitch = (MyEntity.PunchPitch - tempPunchPitch) * PunchSmooth + tempPunchPitch;

                if (MyEntity.IsDead)
                {
                    pitch = deadCameraPitch;
                }
                else
                {
                    pitch = MyEntity.ViewPitch + tempPunchPitch;
                }
                pitch = TransformUtility.SSJJPitchToUnityPitch(pitch);
            }
            return pitch;
        }

        /// <summary>
        /// True when the current snapshot names an observer; false while no snapshot exists.
        /// </summary>
        public bool isObserver
        {
            get
            {
                if (SnapshotManager.Instance.NowSnapshot == null) return false;
                else return SnapshotManager.Instance.NowSnapshot.Observer != 0;
            }
        }
		
		public double MyUnityPitch
		{
			get
			{
				return TransformUtility.SSJJPitchToUnityPitch(MyPitch);
			}
		}

        /// <summary>
        /// Eye height above entity Z, rebuilt by calculateViewHeight each Update and read by
        /// ComputeViewOrg; Reset restores 150.
        /// </summary>
        public float viewOrgHeight = 150;
        /// <summary>
        /// Death camera angles: BeingHitProcess points them at the killer, and ComputeViewOrg hands
        /// them to command input after 3000 ms; MyYaw and MyPitch return them while dead.
        /// </summary>
        public double deadCameraYaw = 0;
        public double deadCameraPitch = 0;
        Vector3 _predictedError = new Vector3();
		Vector3 _viewOrgOffset = new Vector3();
		/// <summary>
		/// Third-person eye offset in Unity axes (y up, negative z behind); calThirdObserverViewPos
		/// uses y as the camera height and |z| as the trace distance.
		/// </summary>
		public Vector3 eyePositionThird = new Vector3(0, 210, -200);
		/// <summary>
		/// Eye point in game coordinates with Z up, written by ComputeViewOrg or
		/// calThirdObserverViewPos.
		/// </summary>
		public BSPLib.Math.Vector3 viewOrg = new BSPLib.Math.Vector3();

        /// <summary>
        /// Newest history entry or null; Predict restores MyEntity from it when the snapshot agreed
        /// with the prediction.
        /// </summary>
        public PlayerEntity LastMyEntity
        {
            get
            {
                if (MyEntityList.Count == 0) return null;
                else return MyEntityList[MyEntityList.Count - 1];
            }
        }

		#region 武器相关信息获取

        /// <summary>
        /// Looks the entity's CurrentWeapon up in the predicted current bag and caches any hit, so
        /// a failed lookup or missing bag returns the last weapon found. A value set through the
        /// setter lasts until the next successful lookup.
        /// </summary>
        public BaseWeapon CurrentWeapon
        {
            get
            {
                PlayerEntity entity = MyEntity;
                if (MyBagList != null && MyBagList.CurrentBag != null && entity != null)
                {
                    BaseWeapon currentWeapon = MyBagList.CurrentBag.GetWeapon(entity.CurrentWeapon);
                    if (currentWeapon != null)
                    {
                        this.currentWeapon = currentWeapon;
                    }
                }
                return currentWeapon;
            }
            set
            {
                currentWeapon = value;
            }
        }

		public PlayerBag CurrentBag
		{
			get
			{
                if (MyBagList == null) return null;
				return MyBagList.CurrentBag;
			}
		}

		/// <summary>
		/// Reads the bag from the current snapshot rather than the predicted MyBagList.
		/// </summary>
		public PlayerBag CurrentChangeBag
		{
			get
			{
				if (SnapshotManager.Instance.NowSnapshot == null || SnapshotManager.Instance.NowSnapshot.BagList == null) return null;
                PlayerBagList bagList = SnapshotManager.Instance.NowSnapshot.BagList;
                if (bagList == null)
                    return null;
				return bagList.CurrentBag;
			}
		}

        /// <summary>
        /// Linear search for the row whose Id equals the snapshot's Self id; null when there is no
        /// snapshot or no row.
        /// </summary>
        public OneKillInfoData MyKillInfo
        {
            get
            {
                if (SnapshotManager.Instance.NowSnapshot == null) return null;
                foreach (OneKillInfoData killInfo in AllKillInfo)
                {
                    if (killInfo.Id == SnapshotManager.Instance.NowSnapshot.Self) return killInfo;
                }
                return null;
            }
        }

        /// <summary>
        /// Cache behind CurrentWeapon.
        /// </summary>
        private BaseWeapon currentWeapon;
        /// <summary>
        /// The getter writes false into the field when the entity is dead, has a hero, doun or
        /// empress career, or holds a secondary, axe, knife or mech weapon. That forced clear does
        /// not update precisionModeTime. The setter stamps the time only when the value actually
        /// changes.
        /// </summary>
        public bool PrecisionMode
        {
            get
            {
                if (MyEntity == null) return false;
                if (MyEntity.IsDead) precisionMode = false;
                if (PlayerCareerConstant.isHero(MyEntity.Career) || PlayerCareerConstant.isDoun(MyEntity.Career)
                    || PlayerCareerConstant.isEmpress(MyEntity.Career)) precisionMode = false;

                if (CurrentWeapon != null)
                {
                    if (CurrentWeapon.Type == Weapon.WEAPON_SECONDARY ||
                        CurrentWeapon.Type == Weapon.WEAPON_AXE ||
                        CurrentWeapon.Type == Weapon.WEAPON_KNIFE ||
						CurrentWeapon.Type == Weapon.WEAPON_MECH_WARCRAFT)
                        precisionMode = false;
                }

                return precisionMode;
            }
            set
            {
                // Setting the same value again keeps the old timestamp, so repeated requests do
                // not restart the zoom timer.
                if (precisionMode != value)
                {
                    precisionMode = value;
                    precisionModeTime = DateTime.Now;
                }
            }
        }

        public DateTime PrecisionModeTime
        {
            get
            {
                return precisionModeTime;
            }
        }

        /// <summary>
        /// Uses the raw field, not the PrecisionMode getter. For example, 80 ms after switching on
        /// it returns false and at 120 ms true; after switching off it needs more than 500 ms.
        /// </summary>
        public bool IsPrecisionZoomComplete
        {
            get
            {
                TimeSpan timeSpan = DateTime.Now - PrecisionModeTime;
                if (precisionMode)
                    return timeSpan.TotalMilliseconds > PrecisionModeDuration;
                return timeSpan.TotalMilliseconds > 500;
            }
        }

		/// <summary>
		/// Reports false while no entity exists but keeps the stored flag for later.
		/// </summary>
		public bool AutoReliveMode
		{
			get
			{
				if (MyEntity == null)
					return false;
				return autoReliveMode;
			}
			set
			{
				autoReliveMode = value;
			}
		}

        public bool AutoSquatMode
        {
            get
            {
                if (MyEntity == null)
                    return false;
                return autoSquatMode;
            }
            set
            {
                autoSquatMode = value;
            }
        }

		/// <summary>
		/// Only long-range mech or hero careers expose the stored flag; all others read false.
		/// </summary>
		public bool MechAutoAttack
		{
			get
			{
                if (MyEntity != null && (PlayerCareerConstant.isMechFar(MyEntity.Career) ||
                     PlayerCareerConstant.IsHeroFar(MyEntity.Career)))
				{
					return mechAutoAttack;
				}

				return false;
			}
			set
			{
				mechAutoAttack = value;
			}
		}
		
        /// <summary>
        /// For doun, empress, hero and mech careers, the stored flag applies unless the weapon name
        /// is one of the four listed; for other careers it applies only with a knife. The setter
        /// stores true only when BattleConfig.ManualKnifeAttack is on, and turning it on clears the
        /// second-fire flag, so at most one of the two is true.
        /// </summary>
        public bool AutoFireMode
        {
            get
            {
                if (MyEntity == null || CurrentWeapon == null) return false;
                else if (PlayerCareerConstant.isDoun(MyEntity.Career) ||
					 PlayerCareerConstant.isEmpress(MyEntity.Career) ||
					 PlayerCareerConstant.isHero(MyEntity.Career) ||
				     PlayerCareerConstant.isMech(MyEntity.Career))
                {
                    // These weapon names always read false, whatever the stored flag is.
                    if (CurrentWeapon.WeaponName.Equals("howitzer") ||
                         CurrentWeapon.WeaponName.Equals("howitzerwoman") ||
                         CurrentWeapon.WeaponName.Equals("death_ray") || 
					     CurrentWeapon.WeaponName.Equals("mechfar")) return false;
                    else
                    {
                        return autoFireMode;
                    }
                }
                else if (CurrentWeapon.Type == Weapon.WEAPON_KNIFE) return autoFireMode;
                else return false;
            }

            set
            {
                // A false config forces the flag off even when true is assigned, as in Reset.
                autoFireMode = value && BattleConfig.ManualKnifeAttack;
                if (autoFireMode)
                    autoSecondFireMode = false;
            }
        }
		
        /// <summary>
        /// Mirror of AutoFireMode over the second-fire flag, with the same career and weapon
        /// filters; turning it on clears autoFireMode.
        /// </summary>
        public bool AutoSecondFireMode
        {
            get
            {
                if (MyEntity == null || CurrentWeapon == null) return false;
                else if (PlayerCareerConstant.isDoun(MyEntity.Career) ||
                    PlayerCareerConstant.isEmpress(MyEntity.Career) ||
                    PlayerCareerConstant.isHero(MyEntity.Career) ||
					PlayerCareerConstant.isMech(MyEntity.Career))
                {
                    if (CurrentWeapon.WeaponName.Equals("howitzer") ||
                         CurrentWeapon.WeaponName.Equals("howitzerwoman") ||
                         CurrentWeapon.WeaponName.Equals("death_ray") || 
						 CurrentWeapon.WeaponName.Equals("mechfar"))
                        return false;
                    else
                    {
                        return autoSecondFireMode;
                    }
                }
                else if (CurrentWeapon.Type == Weapon.WEAPON_KNIFE)  return autoSecondFireMode;
                else return false;
            }

            set
            {
				autoSecondFireMode = value && BattleConfig.ManualKnifeAttack;
                if (autoSecondFireMode)
                    autoFireMode = false;
            }
        }
		
		/// <summary>
		/// Rewritten on every Update by UpdateC4ButtonState, so values assigned from elsewhere last
		/// at most one frame while gaming.
		/// </summary>
		public bool RobberC4Active
		{
			set
			{
				robberC4Active = value;
			}
			get
			{
				return robberC4Active;
			}
		}
		
		public bool PoliceC4Active
		{
			set
			{
				policeC4Active = value;
			}
			get
			{
				return policeC4Active;
			}
		}
		
        #endregion
		/// <summary>
		/// The weapon speed for MyEntity, changed by the first matching state only: THUNDER ×1.5,
		/// IMPULSE +200, STINK halved and truncated, MOONLIGHT raised to at least 700. Skill speed
		/// and bonus apply only when none of these states is set. Unlike GetMaxSpeed, there is no
		/// mastery step.
		/// </summary>
		public float MaxSpeed
		{
			get
			{
				float maxSpeed = 0;
				maxSpeed = CurrentWeapon != null ? CurrentWeapon.GetMaxSpeed(MyEntity) : 0;

				PlayerEntity playerEntity = MyEntity;
				if (playerEntity == null)
					return maxSpeed;

				// The else-if chain means THUNDER wins over IMPULSE, STINK and MOONLIGHT if
				// several states are set.
				if (playerEntity.getPlayerStateType(PlayerStateTypeConstant.THUNDER))
				{
					maxSpeed *= 1.5f;
				}
				else if (playerEntity.getPlayerStateType(PlayerStateTypeConstant.IMPULSE))
				{
					maxSpeed += 200;
				}
				else if (playerEntity.getPlayerStateType(PlayerStateTypeConstant.STINK))
				{
					// The int cast truncates: 455 becomes 227.
					maxSpeed = (int)(maxSpeed * 0.5f);
				}
				else if (playerEntity.getPlayerStateType(PlayerStateTypeConstant.MOONLIGHT))
				{
					if (maxSpeed < 700)
					{
						maxSpeed = 700;
					}
				}
				else
				{
					// Skill example: weapon 500, skill speed +100 gives 600, a limit of 550 caps
					// it to 550, and a bonus of 0.1 then adds 55 for 605. The limit is checked
					// before the bonus, so the bonus can exceed it.
					if (playerSkillAdditional.getSpeed() != 0)
					{
						maxSpeed += playerSkillAdditional.getSpeed();
						if (playerSkillAdditional.getLimitSpeed() > 0)
						{
							if (maxSpeed > playerSkillAdditional.getLimitSpeed())
							{
								maxSpeed = playerSkillAdditional.getLimitSpeed();
							}
						}
					}
					if (playerSkillAdditional.getSpeedBonus() > 0)
					{
						maxSpeed += playerSkillAdditional.getSpeedBonus() * maxSpeed;
					}
				}
				return maxSpeed;
			}
		}
		
        /// <summary>
        /// View angles of the command being predicted (x yaw, y pitch), set before
        /// calculateMoveAngles reads them.
        /// </summary>
        private Vector4 viewAngles = new Vector4();
        /// <summary>
        /// x holds the movement yaw derived from keys and w is 1 while moving; PredictUserCmd
        /// copies them into MoveYaw and Moving.
        /// </summary>
        private Vector4 moveAngles = new Vector4();
        /// <summary>
        /// Smoothed punch shared by all view getters and advanced on every read; its values depend
        /// on how often and in what order the getters are read.
        /// </summary>
        private double tempPunchYaw = 0;
        private double tempPunchPitch = 0;
        private PlayerSkillAdditional _playerSkillAdditional = new PlayerSkillAdditional();
        private ViewChangeState _viewChangeState = new ViewChangeState();
        /// <summary>
        /// Movement simulator used for position prediction (setMove), stand-up checks (canUnDuck)
        /// and the fly and second-jump flags in Pml.
        /// </summary>
        public PMove PMove = new PMove();

        public bool _legsJump = false;
        public bool _legsLand = false;
        /// <summary>
        /// Set when a jump arrives while the legs are in fly idle; it suppresses the jump animation
        /// until a landing clears it.
        /// </summary>
        private bool _legsFlyLanding = false;
        public float LastViewAnimationTimer = 0;
        public float LastObserverViewAnimationTimer = 0;
        public int LastObserverViewAnimationID = 0;
		
        private MyPlayerManager() { }

        /// <summary>
        /// Clears per-match state. Mode flags are assigned through their properties, so setter
        /// rules apply: AutoFireMode ends true only if ManualKnifeAttack is on, and PrecisionMode
        /// stamps the time only if it was true. It also replaces the battle PlayerInfoList and
        /// cleans the object pool.
        /// </summary>
        public void Reset()
        {
            FirstBagList = null;
			MyEntity = null;
			MyEntityList.Clear();
			MyBagList = null;

			viewAngles = Vector4.zero;

			moveAngles = Vector4.zero;

			AllKillInfo.Clear();
			_viewChangeState.Reset();

			viewOrgHeight = 150.0f;

			pridictBegin = false;

			PrecisionMode = false;
			MechAutoAttack = true;
			AutoFireMode = true;
			AutoSecondFireMode = false;
			RobberC4Active = false;
			PoliceC4Active = false;

            playerSkillAdditional.Reset();
            BattleGameManager.Instance.PlayerInfoList = new PlayerInfoListModel();
            ObjectPool<System.Type>.CleanPool();
        }

		/// <summary>
		/// Like MaxSpeed, but for the given entity, and the weapon speed first passes through
		/// MasteryComponent.MoveSpeedUp. The weapon still comes from CurrentWeapon, which is looked
		/// up for MyEntity's bag. With a null entity it returns the weapon and mastery value
		/// untouched.
		/// </summary>
		public float GetMaxSpeed( PlayerEntity entity)
		{
			float maxSpeed = 0;
			
			maxSpeed = CurrentWeapon != null ? CurrentWeapon.GetMaxSpeed(entity) : 0;
			
			// Without a weapon the base is 0, yet a MOONLIGHT state still raises it to 700 further
			// down.
			maxSpeed = CurrentWeapon != null ? MasteryComponent.Instance.MoveSpeedUp( entity ,CurrentWeapon ,maxSpeed ) : 0;
						  
			if( entity == null )
                 return maxSpeed;
			
			if ( entity.getPlayerStateType(PlayerStateTypeConstant.THUNDER))
		   {
				maxSpeed *= 1.5f;
			}
			else if ( entity.getPlayerStateType(PlayerStateTypeConstant.IMPULSE))
			{
				maxSpeed += 200;
			}
			else if ( entity.getPlayerStateType(PlayerStateTypeConstant.STINK))
			{
				maxSpeed = (int)(maxSpeed * 0.5f);
			}
			else if ( entity.getPlayerStateType(PlayerStateTypeConstant.MOONLIGHT))
			{
				if (maxSpeed < 700)
				{
					maxSpeed = 700;
				}
			}
			else
			{
				if (playerSkillAdditional.getSpeed() != 0)
				{
					maxSpeed += playerSkillAdditional.getSpeed();
					if (playerSkillAdditional.getLimitSpeed() > 0)
					{
						if (maxSpeed > playerSkillAdditional.getLimitSpeed())
						{
							maxSpeed = playerSkillAdditional.getLimitSpeed();
						}
					}
				}
				if (playerSkillAdditional.getSpeedBonus() > 0)
				{
					maxSpeed += playerSkillAdditional.getSpeedBonus() * maxSpeed;
				}
			}			         
			return maxSpeed;
		}	
		
		/// <summary>
		/// Counts the rows one by one; the result equals AllKillInfo.Count.
		/// </summary>
		public int getstartSectionPlayerNum()
		{
			int num = 0;
			foreach(OneKillInfoData killInfo in AllKillInfo)
			{
				num++;
			}
			return num;
		}
		
		/// <summary>
		/// Team is used as a 1-based index, so only teams 1 and 2 fit the two slots; counts are
		/// cleared first, so each call recounts from scratch.
		/// </summary>
		public void checkHeroNum()
		{
			HeroNumbyTeam[0] = 0;
			HeroNumbyTeam[1] = 0;
			foreach(OneKillInfoData killInfo in AllKillInfo)
			{
				if (PlayerCareerConstant.isHero(killInfo.Career))
				{
					HeroNumbyTeam[killInfo.Team - 1]++;
				}
			}
		}

        /// <summary>
        /// Copies the rows into an array, bubble-sorts them with CompareByRule deciding adjacent
        /// swaps, then refills the list in the new order. Swaps happen only when the rule returns
        /// true, so equal rows keep their order. For example, rule 5 with kills [2, 5, 3] yields
        /// [5, 3, 2].
        /// </summary>
        public void sortAllkillinfolist(int gameRule)
        {
            int num = 0;
            OneKillInfoData[] tempArray = new OneKillInfoData[AllKillInfo.Count];
            foreach (OneKillInfoData killInfo in AllKillInfo)
            {
                tempArray[num] = killInfo;
                num++;
            }

			// sort
			for(int i = 0; i < num; i++)
			{
				for(int j = 0; j < num - i - 1; j++)
				{
					// True means the left row belongs after the right one, which sorts the chosen
					// key in descending order.
					if (CompareByRule(tempArray[j], tempArray[j + 1], gameRule))
					{
						swap(ref tempArray[j], ref tempArray[j + 1]);
					}
				}
			}

			// The list is rebuilt from the array so that its reference stays the same for other
			// readers.
			AllKillInfo.Clear();
			for(int i = 0; i < num; i++)
			{
				AllKillInfo.Add(tempArray[i]);
			}
        }

        /// <summary>
        /// Returns true when date1 should move after date2. Modes 5 and 9 rank by kills, modes 6,
        /// 14, 29, 1001 and 1002 by score, and mode 34 by each player's chicken section count. Any
        /// other mode keeps teams grouped with the higher team number first, and orders players
        /// within a team by kills.
        /// </summary>
        public bool CompareByRule(OneKillInfoData date1, OneKillInfoData date2, int rule)
        {
			bool bIsStop= false;
			switch(rule)
			{
			//首杀淘汰
			case 5:
				
				bIsStop = date1.KillNum < date2.KillNum;
				
				break;
				
				//统领刑警模式
			case 6:
				
				bIsStop = date1.Score < date2.Score;
				
				break;
			//爆破淘汰赛
			case 9:
				bIsStop = date1.KillNum < date2.KillNum;
				break;
				
			//狩猎之月模式
			case 14:
				
				bIsStop = date1.Score < date2.Score;
				
				break;
			//王者之战
			case 29:
				bIsStop = date1.Score < date2.Score;
				break;
				//吃鸡
			case 34:
				
				// A row whose entity is not a PlayerEntity in the current snapshot counts as 0
				// sections.
				int dateCount1 = 0;
				int dateCount2 = 0;
				
				PlayerEntity playerEntity1 = SnapshotManager.Instance.NowSnapshot.Entities[date1.Id] as PlayerEntity;
				if (playerEntity1 != null)
					dateCount1 = BattleGameManager.Instance.PlayerInfoList.getChickenSectionNum(playerEntity1.CharacterID);
				
				PlayerEntity playerEntity2 = SnapshotManager.Instance.NowSnapshot.Entities[date2.Id] as PlayerEntity;
				if (playerEntity2 != null)
					dateCount2 = BattleGameManager.Instance.PlayerInfoList.getChickenSectionNum(playerEntity2.CharacterID);
				
				bIsStop = dateCount1 < dateCount2;
				
				break;
			//好莱坞5V5模式
			case 1001:
				bIsStop = date1.Score < date2.Score;
				break;
			case 1002:
				bIsStop = date1.Score < date2.Score;
				break;

			default:
				// Different teams: date1 with the lower team number moves after date2, so team 2
				// rows end before team 1 rows.
				if (date1.Team == date2.Team)
				{
					bIsStop = date1.KillNum < date2.KillNum;
				}
				else if (date1.Team < date2.Team)
				{
					bIsStop = true;
				}
				break;
			}

            return bIsStop;
        }


        public void swap(ref OneKillInfoData value1, ref OneKillInfoData value2)
        {
            OneKillInfoData temp = value1;
            value1 = value2;
            value2 = temp;
        }
		
		/// <summary>
		/// Stores a copy of the predicted entity, not the live one, so later prediction cannot
		/// change history. The copy also records the client's current clip count for the weapon,
		/// which checkPridictError compares against the server's clip.
		/// </summary>
		private void addMyEntityHistory(PlayerEntity entity)
		{
			PlayerEntity copyEntity = PlayerEntity.CreateCopy(entity);

			if (CurrentBag != null)
			{
				BaseWeapon clientWeapon = CurrentBag.GetWeapon(copyEntity.CurrentWeapon);
				//针对客户端，开枪 predict 的过程在 snapshot回来之前 。 需要记录 客户端的上一次 雷子
				if (clientWeapon != null) copyEntity.clientBackupClip = clientWeapon.Clip;
			}

			MyEntityList.Add(copyEntity);

			// Trims from the front, so the list keeps the 64 newest predictions; the dropped copy
			// is reset.
			if (MyEntityList.Count > MaxEntitySize)
			{
				PlayerEntity outEntity = MyEntityList[0];
				MyEntityList.RemoveAt(0);
				outEntity.Reset();
			}
		}

		/// <summary>
		/// Overwrites the position of every history copy whose sequence matches, so later
		/// prediction checks compare against the corrected position.
		/// </summary>
		public void UpdateHistory(PlayerEntity entity)
		{
			foreach (PlayerEntity item in MyEntityList)
			{
				if (item.CmdSquence == entity.CmdSquence)
				{
					item.X = entity.X;
					item.Y = entity.Y;
					item.Z = entity.Z;
				}
			}
		}

        private bool pridictBegin = false;
        /// <summary>
        /// False while BattleConfig.SmoothOn is set; it gates predictPosition inside
        /// PredictUserCmd.
        /// </summary>
        private bool predictPos = true;
        /// <summary>
        /// Per-frame entry while gaming. Order: seed MyEntity from the render entity if missing,
        /// choose the position mode, predict, rebuild eye height, then compute the view origin when
        /// a user command exists, and refresh the C4 buttons. It returns early, and does nothing,
        /// until a render entity is available.
        /// </summary>
        public void Update()
        {

            if (BattleGameManager.Instance.State != BattleGameState.Gaming) return;
            if (MyEntity == null)
            {
                if (SnapshotManager.Instance.LatestSnapshot.RenderEntity != null)
                {
                    MyEntity = PlayerEntity.Pool.New();
                    MyEntity.Copy(SnapshotManager.Instance.LatestSnapshot.RenderEntity);
                }
                else return;
            }
            if (MyEntity != null && BattleConfig.SmoothOn) predictPos = false;
            else predictPos = true;
            // Observers copy the observed entity instead of replaying their own commands.
            if (Instance.isObserver) ObserverPridict();
            else Predict();
            // Eye height must follow prediction, because prediction may change ViewHeight through
            // duck().
            calculateViewHeight(MyEntity);
            if (UserCmdManager.Instance.LastUserCmd != null) ComputeViewOrg(UserCmdManager.Instance.LastUserCmd);
            UpdateC4ButtonState();
        }

        /// <summary>
        /// Runs prediction alone, without the view height, view origin or C4 steps that Update
        /// adds.
        /// </summary>
        public void FixedPredict()
        {
            if (Instance.isObserver) ObserverPridict();
            else Predict();
        }

        public void UpdateLocal(int MoveDirection, int RotateDirection)
        {
            if (MyEntity != null)
            {
                PredictLocal(MoveDirection, RotateDirection);
            }
        }
		
        /// <summary>
        /// checkPridictError must run first: on a new snapshot it copies the server's self entity
        /// into MyEntity. In smooth mode the bag is always recloned and commands are replayed as
        /// rigidbody forces, with no history kept. Otherwise, on an error the server state is kept
        /// and all newer commands are replayed from it. With no error, MyEntity is restored from
        /// the newest history copy, which discards the server copy, and replay continues from
        /// there.
        /// </summary>
        public void Predict()
        {
            PlayerEntity oldEntity = MyEntity;
            bool pridictError = checkPridictError(); 
            if (BattleConfig.SmoothOn)
            {
                if (MyBagList != null) MyBagList.Rest();
                MyBagList = SnapshotManager.Instance.LatestSnapshot.BagList.CreateClone();
				ProcessUserPhysicCmds();
            }
            else
            {
                // A mismatch also resets the bag prediction to the server's bag list.
                if (pridictError)
                {
                    if (MyBagList != null) MyBagList.Rest();
                    MyBagList = SnapshotManager.Instance.LatestSnapshot.BagList.CreateClone();
                }
                else
                {
                    // With no new snapshot, this restores the previous frame's prediction, so the
                    // replay below continues from it.
                    MyEntity.Copy(LastMyEntity);
                }


                // Dead players replay no commands, yet a copy is still appended to history.
                if (!MyEntity.IsDead)
                    ProcessUserCmds(pridictError);
                 
                addMyEntityHistory(MyEntity);
            }
        }

        public void PredictLocal(int MoveDirection, int RotateDirection)
        {
            ProcessLocalUserCmds(MoveDirection, RotateDirection); 
        }

        /// <summary>
        /// 只有观察者需要此方法来更新自身实体信息
        /// </summary>
        private void ObserverPridict()
        {
            // Acts only once per new snapshot: it copies the snapshot's observer entity into
            // MyEntity, refreshes the bag when there is none or it differs from the latest
            // snapshot, and clears the NewSnapshot flag.
            if (!Instance.isObserver) return;
            if (SnapshotManager.Instance.NewSnapshot && SnapshotManager.Instance.NowSnapshot != null)
            {
                float animtiontime = MyEntity.ViewAnimationTimer;
                float animation=MyEntity.ViewAnim;
                int MyEntityCmdSquence = MyEntity.CmdSquence;

                MyEntity.Copy(SnapshotManager.Instance.NowSnapshot.ObserverEntity);
                // A missing bag or current bag counts as an error, so the first observed snapshot
                // always clones the bag list.
                bool pridictError = !(MyBagList != null && MyBagList.CurrentBag != null) || !MyBagList.ComparisonPridict(SnapshotManager.Instance.LatestSnapshot.BagList);
                if (pridictError)
                {
                    if (MyBagList != null) MyBagList.Rest();
                    MyBagList = SnapshotManager.Instance.LatestSnapshot.BagList.CreateClone();
                }
                SnapshotManager.Instance.NewSnapshot = false;

            }
        }

        /// <summary>
        /// Runs only when a new snapshot has arrived, and first copies the server's self entity
        /// into MyEntity. It then looks for the history copy with the same command sequence. The
        /// error codes are 1 when no copy exists, 2 when the entities differ, 4 when the clip saved
        /// at prediction time differs from the server weapon's clip, and 3 when the bag comparison
        /// fails. Only zero versus nonzero reaches the caller.
        /// </summary>
        private bool checkPridictError()
        {
            int pridictError = 0;
            if (SnapshotManager.Instance.NewSnapshot)
            {
                if (SnapshotManager.Instance.LatestSnapshot == null) return false;
                MyEntity.Copy(SnapshotManager.Instance.LatestSnapshot.SelfEntity);
				
                // In smooth mode it returns before clearing NewSnapshot, so the server self entity
                // is copied again on every call until something else clears the flag.
                if (BattleConfig.SmoothOn) return false;

                SnapshotManager.Instance.NewSnapshot = false;
                int i = 0;
                for (i = 0; i < MyEntityList.Count; i++)
                {
                    PlayerEntity tempEntity = MyEntityList[i];
                    if (tempEntity.CmdSquence == MyEntity.CmdSquence)
                    {
                        int errorcode = -1;
						
                        if (!MyEntity.ComparisonPredicate(tempEntity, out errorcode))
                        {
                            pridictError = 2;
                        }
						else
						{
							BaseWeapon lastWeapon = SnapshotManager.Instance.LatestSnapshot.BagList.getWeapon(tempEntity.CurrentWeapon, tempEntity.CurrentWeaponIndex, false);
                            //针对客户端，开枪 predict 的过程在 snapshot回来之前 。 需要记录 客户端的上一次 雷子
							if (lastWeapon.Clip != tempEntity.clientBackupClip)
							{
								pridictError = 4;
							}
						}

                        break;
                    }
                }

                // The loop leaves i equal to Count only when no history copy matched, as happens
                // when the server acknowledges a sequence already trimmed from history.
                if (i == MyEntityList.Count)
                {
                    pridictError = 1;
                }


                // The bag check runs only when the entity checks passed, so the first error code
                // found is kept.
                if (pridictError == 0 && (MyBagList == null || MyBagList.CurrentBag == null || !MyBagList.ComparisonPridict(SnapshotManager.Instance.LatestSnapshot.BagList)))
                {
                    pridictError = 3;
                }
            }
            return pridictError != 0;
        }

        /// <summary>
        /// Replays only commands newer than the entity's sequence. It advances ClientTime and the
        /// sequence before predicting each one. For example, with the entity at 40 and commands 38
        /// to 43 queued, it replays 41, 42 and 43 in order.
        /// </summary>
        public void ProcessUserCmds(bool pridictError)
        {
            for (int i = 0; i < UserCmdManager.Instance.CmdList.Count; i++)
            {
                UserCmd tempCmd = UserCmdManager.Instance.CmdList[i];
                if (MyEntity.CmdSquence < tempCmd.Seq)
                {
                    MyEntity.ClientTime += tempCmd.FrameInterval;
                    MyEntity.CmdSquence = tempCmd.Seq;
                    PredictUserCmd(tempCmd, pridictError);
                }
            }
        }
		
		/// <summary>
		/// Same sequence filter as ProcessUserCmds, but each command becomes rigidbody forces
		/// through predictLocalPhysicPosition.
		/// </summary>
		public void ProcessUserPhysicCmds()
		{
            for (int i = 0; i < UserCmdManager.Instance.CmdList.Count; i++)
            {
                UserCmd tempCmd = UserCmdManager.Instance.CmdList[i];
                if (MyEntity.CmdSquence < tempCmd.Seq)
                {
                    MyEntity.ClientTime += tempCmd.FrameInterval;
                    MyEntity.CmdSquence = tempCmd.Seq;
                    predictLocalPhysicPosition(tempCmd);
                }
            }
		}

        /// <summary>
        /// Same filter, but ClientTime is not advanced, and movement is masked by the given
        /// direction bits.
        /// </summary>
        public void ProcessLocalUserCmds(int MoveDirection, int RotateDirection)
        {
            for (int i = 0; i < UserCmdManager.Instance.CmdList.Count; i++)
            {
                UserCmd tempCmd = UserCmdManager.Instance.CmdList[i];
                if (MyEntity.CmdSquence < tempCmd.Seq)
                {
                    MyEntity.CmdSquence = tempCmd.Seq;
                    PredictLocalUserCmd(tempCmd, MoveDirection, RotateDirection);
                }
            }
        }


        /// <summary>
        /// Command angles are stored times 100. View angles are set first because
        /// calculateMoveAngles reads viewAngles. The weapon is predicted before movement, and duck
        /// and jump run after the position step, so bounds changes apply to the moved position.
        /// MoveYaw and Moving are written last from moveAngles.
        /// </summary>
        public void PredictUserCmd(UserCmd cmd, bool pridictError)
        {
			MyEntity.ViewYaw = cmd.CameraYaw / 100.0;
			MyEntity.ViewPitch = cmd.CameraPitch / 100.0;
            viewAngles.x = (float)MyEntity.ViewYaw;
            viewAngles.y = (float)MyEntity.ViewPitch;
            viewAngles.z = 0.0f;
            viewAngles.w = 0.0f;

            // Counting DuckTime down here, before duck(), lets the transition in duck() see this
            // frame's elapsed time.
            reduceTimer(cmd); 
            decayPunchAngle(cmd);

            //预测武器属性，修改实体身武器状态
            WeaponManager.Instance.Predict( cmd );
			calculateMoveAngles(cmd);
            predictAnimation(cmd);
			// Skipped while smoothing, so the entity's position then comes only from snapshots.
			if(predictPos)
				predictPosition(cmd, pridictError);
            duck(cmd);
            caculateJump(cmd);

            if (MyEntity != null)
            {
                MyEntity.MoveYaw = moveAngles.x;
                MyEntity.Moving = (moveAngles.w > 0) ? (true) : (false);
            }

        }

        /// <summary>
        /// Changes the command itself. Movement components whose direction bit is absent in
        /// MoveDirection are zeroed; for example, without MOVE_FORWARD a positive MoveForward
        /// becomes 0. View angles are taken from the command only for axes whose rotate bit is set,
        /// then written back, so later steps see the entity's angles. Speeds come from
        /// predictLocalPosition's fixed table.
        /// </summary>
        public void PredictLocalUserCmd(UserCmd cmd, int MoveDirection, int RotateDirection)
        {
            if ((MoveDirection & PlayerStateTypeConstant.MOVE_FORWARD) <= 0 && cmd.MoveForward > 0)
                cmd.MoveForward = 0;
            if ((MoveDirection & PlayerStateTypeConstant.MOVE_BACKWARD) <= 0 && cmd.MoveForward < 0)
                cmd.MoveForward = 0;
            if ((MoveDirection & PlayerStateTypeConstant.MOVE_LEFT) <= 0 && cmd.MoveRight < 0)
                cmd.MoveRight = 0;
            if ((MoveDirection & PlayerStateTypeConstant.MOVE_RIGHT) <= 0 && cmd.MoveRight > 0)
                cmd.MoveRight = 0;
            if ((RotateDirection & PlayerStateTypeConstant.VIEW_UP) > 0 || (RotateDirection & PlayerStateTypeConstant.VIEW_DOWN) > 0)
                MyEntity.ViewPitch = cmd.CameraPitch / 100.0;
            if ((RotateDirection & PlayerStateTypeConstant.VIEW_LEFT) > 0 || (RotateDirection & PlayerStateTypeConstant.VIEW_RIGHT) > 0)
                MyEntity.ViewYaw = cmd.CameraYaw / 100.0;
            // Writing the kept angles back means an axis without its rotate bit ignores the
            // command's camera value.
            cmd.CameraPitch = MyEntity.ViewPitch * 100;
            cmd.CameraYaw = MyEntity.ViewYaw * 100;

            viewAngles.x = (float)MyEntity.ViewYaw;
            viewAngles.y = (float)MyEntity.ViewPitch;
            viewAngles.z = 0.0f;
            viewAngles.w = 0.0f;

            reduceTimer(cmd);
            decayPunchAngle(cmd);

            calculateLocalMoveAngles(cmd);
            predictLocalAnimation(cmd);
            predictLocalPosition(cmd, false);
            duck(cmd);
            caculateJump(cmd);
            if (MyEntity != null)
            {
                MyEntity.MoveYaw = moveAngles.x;
                MyEntity.Moving = (moveAngles.w > 0) ? (true) : (false);
            }

        }
		/// <summary>
		/// predict local physic's position and velocity
		/// direct send the player rigidbody's position and velocity
		/// </summary>
		/// <param name='cmd'>
		/// Cmd.
		/// </param>
		private void predictLocalPhysicPosition(UserCmd cmd)
		{
			// Applies input as forces to the first-person rigidbody instead of running PMove: a
			// fixed upward force for jump, and forward or right forces scaled by the signed
			// MoveForward and MoveRight times 100. It returns at once when no rigidbody exists.
			if(RenderManager.Instance.FirstPerson.rigidBody == null) return;
			Rigidbody rigidBody = RenderManager.Instance.FirstPerson.rigidBody;
			Transform playerTransform = RenderManager.Instance.FirstPerson.nodeMyPlayer.transform.GetChild(0);
			bool forwardMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_W_KEY) > 0;
			bool backforwardMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_S_KEY) > 0;
            bool leftRightMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_A_KEY) > 0;
            bool rightLeftMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_D_KEY) > 0;
			bool jumpFlag = (cmd.Buttons & PlayerStateTypeConstant.J_JUMP) > 0; 
			// The key flags only decide whether a force is applied; its direction comes from the
			// sign of the command's move value.
			if(jumpFlag)
			{
				rigidBody.AddForce(new Vector3(0, 2000, 0));
			}
			if(forwardMoveFlag || backforwardMoveFlag)
			{			
				rigidBody.AddForce(playerTransform.forward * cmd.MoveForward * 100);
			}
            if (leftRightMoveFlag || rightLeftMoveFlag)
			{
				rigidBody.AddForce(playerTransform.right * cmd.MoveRight * 100);
			}	
			// Caps horizontal speed at 635 while keeping vertical speed: a velocity of (600, y,
			// 400) has horizontal speed 721, so it is rescaled to about (528, y, 352).
			if( Mathf.Sqrt(rigidBody.velocity.x * rigidBody.velocity.x + rigidBody.velocity.z * rigidBody.velocity.z) > 635 )
				rigidBody.velocity = new Vector3(rigidBody.velocity.x, 0, rigidBody.velocity.z).normalized * 635 + new Vector3(0, rigidBody.velocity.y, 0);
		}

        /// <summary>
        /// Animation for the local path is left to listeners of the "LocalAnimation" event, which
        /// receive the command.
        /// </summary>
        private void predictLocalAnimation(UserCmd cmd)
        {
            EventManager.Instance.RaiseEvent("LocalAnimation", cmd);
        }



        /// <summary>
        /// Maps movement keys to an offset from the view yaw: W 0, W+A +45, W+D −45, S 180, S+A
        /// +135, S+D −135, A +90, D −90. W wins over S and A wins over D. The result is wrapped
        /// into [−180, 180], so a view of 170 with W+A gives 215 and then −145. With no key, x
        /// keeps its last value.
        /// </summary>
        private void calculateMoveAngles(UserCmd cmd)
        {
            bool forwardMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_W_KEY) > 0;
            bool backforwardMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_S_KEY) > 0;
            bool leftRightMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_A_KEY) > 0;
            bool rightLeftMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_D_KEY) > 0;

            if (forwardMoveFlag)
            {
                if (leftRightMoveFlag)
                {
                    moveAngles.x = viewAngles.x + 45;
                }
                else if (rightLeftMoveFlag)
                {
                    moveAngles.x = viewAngles.x - 45;
                }
                else
                {
                    moveAngles.x = viewAngles.x;
                }
            }
            else if (backforwardMoveFlag)
            {
                if (leftRightMoveFlag)
                {
                    moveAngles.x = viewAngles.x + 135;
                }
                else if (rightLeftMoveFlag)
                {
                    moveAngles.x = viewAngles.x - 135;
                }
                else
                {
                    moveAngles.x = viewAngles.x + 180;
                }
            }
            else
            {
                if (leftRightMoveFlag)
                {
                    moveAngles.x = viewAngles.x + 90;
                }
                else if (rightLeftMoveFlag)
                {
                    moveAngles.x = viewAngles.x - 90;
                }
            }

            //从移动按钮推出移动方向
            if (leftRightMoveFlag || rightLeftMoveFlag || forwardMoveFlag || backforwardMoveFlag)
            {
                // y is wrapped as well, although nothing in this class assigns it.
                while (moveAngles.x > 180.0f)
                    moveAngles.x -= 360.0f;
                while (moveAngles.x < -180.0f)
                    moveAngles.x += 360.0f;
                while (moveAngles.y > 180.0f)
                    moveAngles.y -= 360.0f;
                while (moveAngles.y < -180.0f)
                    moveAngles.y += 360.0f;

                moveAngles.w = 1;
            }
            else
            {
                // Without keys, w stays 1 while the entity is still sliding, so walk animations
                // continue until the speed falls below 0.1.
                if (MyEntity.Velocity.Length < 0.1)
                {
                    moveAngles.w = 0;
                }
            }
        }

        /// <summary>
        /// Same mapping as calculateMoveAngles, but a key counts only when the command's move value
        /// has the matching sign, so directions zeroed by PredictLocalUserCmd produce no move
        /// angle.
        /// </summary>
        private void calculateLocalMoveAngles(UserCmd cmd)
        {
            bool forwardMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_W_KEY) > 0 && cmd.MoveForward > 0;
            bool backforwardMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_S_KEY) > 0 && cmd.MoveForward < 0;
            bool leftRightMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_A_KEY) > 0 && cmd.MoveRight < 0;
            bool rightLeftMoveFlag = (cmd.Buttons & PlayerStateTypeConstant.J_D_KEY) > 0 && cmd.MoveRight > 0;

            if (forwardMoveFlag)
            {
                if (leftRightMoveFlag)
                {
                    moveAngles.x = viewAngles.x + 45;
                }
                else if (rightLeftMoveFlag)
                {
                    moveAngles.x = viewAngles.x - 45;
                }
                else
                {
                    moveAngles.x = viewAngles.x;
                }
            }
            else if (backforwardMoveFlag)
            {
                if (leftRightMoveFlag)
                {
                    moveAngles.x = viewAngles.x + 135;
                }
                else if (rightLeftMoveFlag)
                {
                    moveAngles.x = viewAngles.x - 135;
                }
                else
                {
                    moveAngles.x = viewAngles.x + 180;
                }
            }
            else
            {
                if (leftRightMoveFlag)
                {
                    moveAngles.x = viewAngles.x + 90;
                }
                else if (rightLeftMoveFlag)
                {
                    moveAngles.x = viewAngles.x - 90;
                }
            }

            //从移动按钮推出移动方向
            if (leftRightMoveFlag || rightLeftMoveFlag || forwardMoveFlag || backforwardMoveFlag)
            {
                while (moveAngles.x > 180.0f)
                    moveAngles.x -= 360.0f;
                while (moveAngles.x < -180.0f)
                    moveAngles.x += 360.0f;
                while (moveAngles.y > 180.0f)
                    moveAngles.y -= 360.0f;
                while (moveAngles.y < -180.0f)
                    moveAngles.y += 360.0f;

                moveAngles.w = 1;
            }
            else
            {
                if (MyEntity.Velocity.Length < 0.1)
                {
                    moveAngles.w = 0;
                }
            }
        }

        /// <summary>
        /// Runs the animation predictor, forces fly idle while PMove is flying, syncs the torso,
        /// then picks the next legs animation from the current one and moveAngles.w. Legs
        /// animations without a case here, such as jump and fly idle, are left unchanged.
        /// </summary>
        private void predictAnimation(UserCmd cmd)
        {

            // Backward is read from BUTTON_BACK, not from the S key flag that calculateMoveAngles
            // uses.
            bool backforwardMoveFlag = (cmd.Buttons & (int)ButtonState.BUTTON_BACK) > 0;//后退标志位
			
			//播放走跑动画
			AnimPredicator.controlAnimation(cmd, MyEntity, (uint)cmd.FrameInterval, (uint)cmd.ClientTime);

			// Setting fly idle before the switch means flying legs match no case below.
			if(PMove.Pml.flyMove)
			{
				if (MyEntity.LegsAnim != AnimationConstant.LEGS_FLY_IDLE)
					AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_FLY_IDLE);
			}
			
			CheckTorsoWalkAnim();
			
            switch (MyEntity.LegsAnim)
            {
                // From standing, movement starts backward, sprint or run; a standing player with
                // no movement is left as is.
                case AnimationConstant.LEGS_STAND: //非下蹲时站立
                    if (moveAngles.w > 0.0f)//站立时在移动
                    {
                        if (backforwardMoveFlag)//后退
                        {
                            AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_BACKWARD);
                        }
                        else//前进
                        {
                            if ((cmd.Buttons & (int)ButtonState.BUTTON_SPRINT) > 0)
                            {
                                AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_SPRINT);
                            }
                            else//跑动
                            {
                                AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_RUN);
                            }
                        }
                    }
                    break;
                case AnimationConstant.LEGS_DUCK_STAND: // 下蹲时站立
                    if (moveAngles.w > 0.0f)//下蹲时站立时在移动
                    {
                        if (backforwardMoveFlag)
                        {
                            AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_DUCK_BACKWARD);
                        }
                        else
                        {
                            AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_DUCK_FORDWARD);
                        }
                    }
                    break;
                case AnimationConstant.LEGS_RUN:
                case AnimationConstant.LEGS_BACKWARD:
                case AnimationConstant.LEGS_LAND:
					if (moveAngles.w > 0.0f)
					{
						if (backforwardMoveFlag)
						{
							AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_BACKWARD);
						}
						else
						{
                            if ((cmd.Buttons & (int)ButtonState.BUTTON_SPRINT) > 0)
								AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_SPRINT);
							else
								AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_RUN);
						}
					}
					else
					{
						AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_STAND);
					}

                    break;
                // Sprint falls back to run only when the sprint button is released, and to stand
                // only when the player stops.
                case AnimationConstant.LEGS_SPRINT:
					if (moveAngles.w > 0.0f)
					{
						if (backforwardMoveFlag)
						{
							AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_BACKWARD);
						}
						else
						{
                            if ((cmd.Buttons & (int)ButtonState.BUTTON_SPRINT) == 0)
								AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_RUN);
						}
					}
					else
					{
						AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_STAND);
					}					

					break;
                case AnimationConstant.LEGS_DUCK_FORDWARD:
				case AnimationConstant.LEGS_DUCK_BACKWARD:
                    if (moveAngles.w > 0.0f)
                    {
                        if (backforwardMoveFlag)
                        {
                            AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_DUCK_BACKWARD);
                        }
                        else
                        {
                            AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_DUCK_FORDWARD);
                        }
                    }
                    else
                    {
                        AnimationManager.Instance.PlayLegsAnimation(MyEntity, AnimationConstant.LEGS_DUCK_STAND);
                    }
					
					break;
            }
        }

        /// <summary>
        /// Keeps the torso animation in step with the legs. The idle torso uses IDLE for still legs
        /// (stand, duck stand, fly idle) and IDLE_2 otherwise. A knife attack uses ATTACK_1 when
        /// still and ATTACK_2 when moving, but only if that animation exists for the current weapon
        /// and hand; otherwise it falls back to ATTACK_1.
        /// </summary>
        private void CheckTorsoWalkAnim()
        {
            if (MyEntity.ViewAnim == AnimationConstant.TORSO_IDLE ||
                MyEntity.ViewAnim == AnimationConstant.TORSO_IDLE_2)
            {
                switch (MyEntity.LegsAnim)
                {
                    case AnimationConstant.LEGS_STAND:
                    case AnimationConstant.LEGS_DUCK_STAND:
                    case AnimationConstant.LEGS_FLY_IDLE:
                        AnimationManager.Instance.PlayMyAnimation(MyEntity, AnimationConstant.TORSO_IDLE);
                        break;
                    default:
                        AnimationManager.Instance.PlayMyAnimation(MyEntity, AnimationConstant.TORSO_IDLE_2);
                        break;
                }
            }

            if (MyEntity.ViewAnim == AnimationConstant.TORSO_KNIFE_ATTACK_1 ||
                MyEntity.ViewAnim == AnimationConstant.TORSO_KNIFE_ATTACK_2)
            {
                switch (MyEntity.LegsAnim)
                {
                    case AnimationConstant.LEGS_STAND:
                    case AnimationConstant.LEGS_DUCK_STAND:
                        AnimationManager.Instance.PlayMyAnimation(MyEntity, AnimationConstant.TORSO_KNIFE_ATTACK_1);
                        break;
                    default:
                        if (AnimationManager.Instance.getPlayerViewAnimation(MyEntity.CurrentWeaponName, MyEntity.CurrentHandName, AnimationConstant.TORSO_KNIFE_ATTACK_2) != null) {
                            AnimationManager.Instance.PlayMyAnimation(MyEntity, AnimationConstant.TORSO_KNIFE_ATTACK_2);
                        } else {
                            AnimationManager.Instance.PlayMyAnimation(MyEntity, AnimationConstant.TORSO_KNIFE_ATTACK_1);
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// 递减预测中的计时器
        /// </summary>
        /// <param name="cmd"></param>
        private void reduceTimer(UserCmd cmd)
        {
            // DuckTime counts down by the command's frame interval and is clamped at 0: 10 ms left
            // with a 33 ms frame gives 0, not −23.
            PlayerEntity player = MyEntity;
            if (player.DuckTime > 0)
            {
                player.DuckTime -= cmd.FrameInterval;
                if (player.DuckTime < 0)
                {
                    player.DuckTime = 0;
                }
            }
        }
		
		/// <summary>
		/// 判断跳跃动画是否结束 播放相应动作
		/// </summary>
		/// <param name='cmd'>
		/// Cmd.
		/// </param>
		private void caculateJump(UserCmd cmd)
		{
			// Both flags are consumed only when the legs are not already in the target animation,
			// so while the legs still play the jump, _legsJump stays pending for a later command.
			PlayerEntity player = MyEntity;
			
			// A jump during fly idle records a pending fly landing instead of playing the jump
			// animation; later jumps stay silent until a landing clears it.
			if (player.LegsAnim != AnimationConstant.LEGS_JUMP && _legsJump )
			{
				if(player.LegsAnim != AnimationConstant.LEGS_FLY_IDLE)
				{
					if (!_legsFlyLanding)
                        AnimationManager.Instance.PlayLegsAnimation(player, AnimationConstant.LEGS_JUMP);
				}else
				{
					_legsFlyLanding = true;
				}
				
				_legsJump = false;
			}
			
			// Landing switches straight to stand, which predictAnimation can then turn into run or
			// sprint on the next command.
			if (player.LegsAnim != AnimationConstant.LEGS_LAND && _legsLand )
			{
				AnimationManager.Instance.PlayLegsAnimation(player, AnimationConstant.LEGS_STAND);
				_legsFlyLanding = false;
				_legsLand = false;
			}
		}
		
        /// <summary>
        /// 下蹲处理
        /// </summary>
        /// <param name="cmd">用户命令</param>
        private void duck(UserCmd cmd)
        {
            // Chooses the ground handlers when FLOAT_TOP is set or the entity is on the ground,
            // and the air handlers otherwise. In the code, state 3 uses the normal view height
            // with LEGS_STAND, state 0 the duck view height, and state 1 a timed transition
            // started with DuckTime. State 1 is finished here by interpolating the view height.
            bool hasDunkCmd = isHasDunkCmd(MyEntity, cmd);
            bool hasJumpCmd = (cmd.Buttons & (int)ButtonState.BUTTON_JUMP) > 0;
            PlayerEntity player = MyEntity;
            if (player.getPlayerStateType(PlayerStateTypeConstant.FLOAT_TOP))
            {
                updatePlayerStateWalkDuck(player, hasJumpCmd);
                playerWalkDuck(MyEntity, hasDunkCmd, hasJumpCmd);
            }
            else
            {
                if (player.OnGround)
                {
                    updatePlayerStateWalkDuck(player, hasJumpCmd);
                    playerWalkDuck(MyEntity, hasDunkCmd, hasJumpCmd);
                }
                else
                {
                    updatePlayerStateAirDuck(player, hasJumpCmd);
                    playerAirDuck(player, hasDunkCmd);
                }

            }

            if (player.DuckState == 1)
            {
                float animation_percentage = PunchSmooth;//下蹲过渡动作结束时间占下蹲时间的百分比
                // DuckTime is in ms. The transition ends once no more than 600 ms remain. Before
                // that, with 800 ms left the fraction is 0.2, 0.2/0.4 = 0.5, the spline gives 0.5,
                // and the view height sits halfway between normal and duck.
                if (player.DuckTime / 1000.0 <= (1 - animation_percentage))
                {
                    player.DuckState = 0;
                    player.ViewHeight = ViewHeight.getDuckViewHeight(player.Career);
                }
                else
                {
                    float duckFraction = Math.Max(0, 1f - player.DuckTime / 1000f);
                    float spline = simpleSpline(duckFraction / animation_percentage);
                    player.ViewHeight = calViewHeight(player, spline);
                }
            }
        }

        /// <summary>
        /// Air duck handler. The height shift is the difference between the bound maxima that
        /// BoundBoxConfig returns for index 3 and index 0. With duck held, state 2 stays, state 3
        /// becomes 2, and states 0 and 1 become 2 with Z lowered if canUnDuck(false) allows it, or
        /// otherwise 0. With duck released, state 3 stays. If canUnDuck(false) or canUnDuck(true)
        /// passes, the state becomes 3 with Z adjusted from its previous state; otherwise the
        /// player stays or becomes ducked.
        /// </summary>
        private void playerAirDuck(PlayerEntity playerEntity, bool hasDunkCmd)
        {
            BSPLib.Math.Vector3 boundsUpOld = BoundBoxConfig.getBoundsMaxForPlayer(playerEntity.Career, 0);
            BSPLib.Math.Vector3 boundsUpNew = BoundBoxConfig.getBoundsMaxForPlayer(playerEntity.Career, 3);
            // Every branch that changes Z moves it by the same bounds difference, lowering it when
            // entering state 2 and raising it when leaving state 2; 1 unit is not assumed.
            if (hasDunkCmd)
            {
                if (playerEntity.DuckState == 2)//下蹲起
                {
                    return;
                }


                else if (playerEntity.DuckState == 3)
                {
                    playerEntity.DuckState = 2;
                    playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);

                }

                else
                {

                    if (PMove.canUnDuck(playerEntity, false))
                    {
                        playerEntity.DuckState = 2;
                        playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
                        playerEntity.Z -= boundsUpNew.z - boundsUpOld.z;
                    }
                    else
                    {

                        playerEntity.DuckState = 0;
                        playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
                    }
                }
            }
            else
            {
                if (playerEntity.DuckState == 3)
                {
                    return;
                }

                // The first check, with false, prefers standing; when it fails, a second check
                // with true is tried before the player is kept ducked.
                if (PMove.canUnDuck(playerEntity, false))
                {
                    if (playerEntity.DuckState == 0 || playerEntity.DuckState == 1)
                    {
                        playerEntity.Z -= boundsUpNew.z - boundsUpOld.z;

                    }
                    playerEntity.DuckState = 3;
                    playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
                }
                //不站起，判断是否可以继续下蹲
                else
                {
                    if (PMove.canUnDuck(playerEntity, true))//判断站起后是否碰撞
                    {
                        if (playerEntity.DuckState == 2)
                        {
                            playerEntity.Z += (boundsUpNew.z - boundsUpOld.z);
                        }
                        playerEntity.DuckState = 3;
                        playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
                    }
                    // 站起后碰撞,继续下蹲
                    else
                    {
                        if (playerEntity.DuckState == 0)
                        {
                        }
                        else if (playerEntity.DuckState == 2)
                        {
                            playerEntity.DuckState = 0;
                            playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
                            playerEntity.Z += (boundsUpNew.z - boundsUpOld.z);

                        }
                        else if (playerEntity.DuckState == 1)
                        {
                            playerEntity.DuckState = 0;
                            playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
                        }
                    }
                }
            }

        }
		
		
		/// <summary>
		/// Variant that derives its own duck input from the command: it sets one of two state bits
		/// from the jump button, and treats LEAN_LEFT, or DUCK while the non-jump bit is set, as a
		/// duck request. The state changes match the bool overload, except that a blocked stand-up
		/// in states 0 or 1 returns without change, and a blocked release always ends in state 0.
		/// </summary>
		private void playerAirDuck(PlayerEntity playerEntity, UserCmd cmd)
		{
			BSPLib.Math.Vector3 boundsUpOld = BoundBoxConfig.getBoundsMaxForPlayer(playerEntity.Career, 0);
			BSPLib.Math.Vector3 boundsUpNew = BoundBoxConfig.getBoundsMaxForPlayer(playerEntity.Career, 3);

			// Bits are only added here; the ground variants clear them when jump is released.
			if ((cmd.Buttons & (int)ButtonState.BUTTON_JUMP) == 0)
			{
                playerEntity.PlayerStateFlag |= 4194304u;
			}
			else
			{
                playerEntity.PlayerStateFlag |= 8388608u;
			}

			bool hasDunkCmd = false;
			if (((playerEntity.PlayerStateFlag & 4194304u)) > 0 &&
				((cmd.Buttons & ButtonConstant.DUCK) > 0))
			{
				hasDunkCmd = true;
			}

            if ((cmd.Buttons & ButtonConstant.LEAN_LEFT) > 0 || hasDunkCmd)
			{
				if (playerEntity.DuckState == 2)//下蹲起
				{
					return;
				}
				else if (playerEntity.DuckState == 3)
				{
					playerEntity.DuckState = 2;
					playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
				}
				else {
				
					if (PMove.canUnDuck(playerEntity, false)) {
						playerEntity.DuckState = 2;
						playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
						playerEntity.Z -= boundsUpNew.z - boundsUpOld.z;
					}
					else {
						return;
					}
				}
			}
			else
			{
				if (playerEntity.DuckState == 3)
				{
					return;
				}
				
				if (PMove.canUnDuck(playerEntity, false))
				{
					if (playerEntity.DuckState == 0 || playerEntity.DuckState == 1)
					{
						playerEntity.Z -= boundsUpNew.z - boundsUpOld.z;
					}
					playerEntity.DuckState = 3;
					playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
				}
				//不站起，判断是否可以继续下蹲
				else
				{
					if (PMove.canUnDuck(playerEntity, true))//判断站起后是否碰撞
					{
						if (playerEntity.DuckState == 2)
						{
							playerEntity.Z += (boundsUpNew.z - boundsUpOld.z);
						}
						playerEntity.DuckState = 3;
						playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
					}
					// 站起后碰撞,继续下蹲
					else
					{
						playerEntity.DuckState = 0;
						playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
					}
				}
			}
		}

        /// <summary>
        /// Ground duck handler. With duck held, state 0 stays, state 1 lets duck() finish its
        /// timer, state 2 drops to 0 with Z raised, and state 3 starts the timed transition unless
        /// jump is held. On release it stands up to 3 when canUnDuck(true) passes, raising Z from
        /// state 2; otherwise states 1 and 2 settle into full duck (0).
        /// </summary>
        private void playerWalkDuck(PlayerEntity playerEntity, bool hasDunkCmd, bool hasJumpCmd)
        {

            BSPLib.Math.Vector3 boundsUpOld = BoundBoxConfig.getBoundsMaxForPlayer(playerEntity.Career, 0);
            BSPLib.Math.Vector3 boundsUpNew = BoundBoxConfig.getBoundsMaxForPlayer(playerEntity.Career, 3);
            if (hasDunkCmd)
            {
                    if (playerEntity.DuckState == 0)
                    {
                        return;
                    }
                    else if (playerEntity.DuckState == 1)
                    {
                    }
                    else if (playerEntity.DuckState == 2)
                    {
                        playerEntity.DuckState = 0;
                        playerEntity.Z += boundsUpNew.z - boundsUpOld.z;
                        AnimationManager.Instance.PlayLegsAnimation(playerEntity, AnimationConstant.LEGS_DUCK_STAND);
                        playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
                    }
                    else if (playerEntity.DuckState == 3)
                    {
                        if (hasJumpCmd)
                        {
                            return;
                        }
                        playerEntity.DuckState = 1;
                        playerEntity.DuckTime = PlayerMota.TIME_LEAVE_DUCK;
                    }
            }
            else
            {
                // State 3 with no duck input needs no work, so the stand-up check runs only for
                // ducked or transitional states.
                if (playerEntity.DuckState != 3)
                {
                    if (PMove.canUnDuck(playerEntity, true))
                    {
                        if (playerEntity.DuckState == 2)
                        {
                            playerEntity.Z += (boundsUpNew.z - boundsUpOld.z);
                        }
                        playerEntity.DuckState = 3;
                        AnimationManager.Instance.PlayLegsAnimation(playerEntity, AnimationConstant.LEGS_STAND);
                        playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
                        return;
                    }

					if (playerEntity.DuckState == 0)
					{
						return;
					}
                    if (playerEntity.DuckState == 2)
                    {
                        playerEntity.DuckState = 0;
                        AnimationManager.Instance.PlayLegsAnimation(playerEntity, AnimationConstant.LEGS_DUCK_STAND);
                        playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
						playerEntity.Z += (boundsUpNew.z - boundsUpOld.z);
						return;
                    } 
                    if (playerEntity.DuckState == 1)
                    {
                        playerEntity.DuckState = 0;
                        AnimationManager.Instance.PlayLegsAnimation(playerEntity, AnimationConstant.LEGS_DUCK_STAND);
                        playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
                    }
                }
            }
        }

		
		/// <summary>
		/// Ground variant that reads duck input from the command: releasing jump clears both state
		/// bits, and LEAN_LEFT or DUCK with the non-jump bit set counts as a duck request.
		/// Transitions match the bool overload, except that jump does not block entering state 1,
		/// and any other state value is logged as an error.
		/// </summary>
		private void playerWalkDuck(PlayerEntity playerEntity, UserCmd cmd)
        {
			
            BSPLib.Math.Vector3 boundsUpOld = BoundBoxConfig.getBoundsMaxForPlayer(playerEntity.Career, 0);
            BSPLib.Math.Vector3 boundsUpNew = BoundBoxConfig.getBoundsMaxForPlayer(playerEntity.Career, 3);

			if ((cmd.Buttons & (int)ButtonState.BUTTON_JUMP) == 0)
			{
				playerEntity.PlayerStateFlag &= ~8388608u;
				playerEntity.PlayerStateFlag &= ~4194304u;
			}

			bool hasDunkCmd = false;
			if (((playerEntity.PlayerStateFlag & 4194304u)) > 0 &&
				((cmd.Buttons & ButtonConstant.DUCK) > 0))
			{
				hasDunkCmd = true;
			}
			if ((cmd.Buttons & ButtonConstant.LEAN_LEFT) > 0 || hasDunkCmd)
            {
                    if (playerEntity.DuckState == 0)
                    {
                        return;
                    }
                    else if (playerEntity.DuckState == 1)
                    {
                    }
                    else if (playerEntity.DuckState == 2)
                    {
                        playerEntity.DuckState = 0;
                        playerEntity.Z += boundsUpNew.z - boundsUpOld.z;
                        AnimationManager.Instance.PlayLegsAnimation(playerEntity, AnimationConstant.LEGS_DUCK_STAND);
                        playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
                    }
                    else if (playerEntity.DuckState == 3)
                    {
                        playerEntity.DuckState = 1;
                        playerEntity.DuckTime = PlayerMota.TIME_LEAVE_DUCK;
                    }
                    else
                    {
                        Debug.LogError("onGround, ButtonConstant.DUCK:" + playerEntity.DuckState);
                    }
            }
            else
            {
                if (playerEntity.DuckState != 3)
                {
                    if (PMove.canUnDuck(playerEntity, true))
                    {
                        if (playerEntity.DuckState == 2)
                        {
                            playerEntity.Z += (boundsUpNew.z - boundsUpOld.z);
                        }
                        playerEntity.DuckState = 3;
                        AnimationManager.Instance.PlayLegsAnimation(playerEntity, AnimationConstant.LEGS_STAND);
                        playerEntity.ViewHeight = ViewHeight.getNormalViewHeight(playerEntity.Career);
                        return;
                    }

                    if (playerEntity.DuckState == 0)
                    {
                       return;
                    }
                    if (playerEntity.DuckState == 2)
                    {
                        playerEntity.DuckState = 0;
                        AnimationManager.Instance.PlayLegsAnimation(playerEntity, AnimationConstant.LEGS_DUCK_STAND);
                        playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
                        playerEntity.Z += (boundsUpNew.z - boundsUpOld.z);
                        return;
                    }
                    if (playerEntity.DuckState == 1)
                    {
                        playerEntity.DuckState = 0;
                        AnimationManager.Instance.PlayLegsAnimation(playerEntity, AnimationConstant.LEGS_DUCK_STAND);
                        playerEntity.ViewHeight = ViewHeight.getDuckViewHeight(playerEntity.Career);
                    }
                }
            }
        }

        /// <summary>
        /// Duck is requested by the duck button, or by jump held while flag 4194304u is set and
        /// flag 2147483648u is not; the bits are tested as given.
        /// </summary>
        private static bool isHasDunkCmd(PlayerEntity playerMove, UserCmd cmd)
        {
            if ((cmd.Buttons & (int)ButtonState.BUTTON_DUCK) > 0)
            {
                return true;
            }
            else
            {
                if (!playerMove.
                    	getPlayerStateType(2147483648u))
                {
                    if (playerMove.
                        getPlayerStateType(4194304u)
                        && (cmd.Buttons & (int)ButtonState.BUTTON_JUMP) > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /**
	 * 在地面状态下对玩家状态的更新
	 */
        private static void updatePlayerStateWalkDuck(PlayerEntity playerMove,
            bool hasJumpCmd)
        {
            // Called on the ground or in the FLOAT_TOP state: it always clears PMove's second-jump
            // flag, and clears both air bits once jump is released, so the air-duck memory lasts
            // only until jump is let go.
            instance.PMove.Pml.secondJump = false;
            if (!hasJumpCmd)
            {
                playerMove.PlayerStateFlag &= ~8388608u;
                playerMove.PlayerStateFlag &= ~4194304u;
            }
        }

        /**
         * 在空中状态下对玩家状态的更新
         */
        private void updatePlayerStateAirDuck(PlayerEntity playerEntity, bool hasJumpCmd)
        {
            // In the air, each command adds one bit according to whether jump is held; the bits
            // accumulate until the ground handler clears them.
            if (hasJumpCmd)
            {
                playerEntity.PlayerStateFlag |= 8388608u;
            }
            else
            {
                playerEntity.PlayerStateFlag |= 4194304u;
            }
        }

        /// <summary>
        /// Linear blend where fraction 0 gives the normal height and 1 the duck height: duck 100,
        /// normal 150 and fraction 0.5 give 125.
        /// </summary>
        private float calViewHeight(PlayerEntity player, float duckFraction)
        {
            float duckViewheight = ViewHeight.getDuckViewHeight(player.Career);
            float normalViewheight = ViewHeight.getNormalViewHeight(player.Career);
            float viewheight = duckViewheight * duckFraction + normalViewheight * (1f - duckFraction);
            return viewheight;
        }

        /// <summary>
        /// Smoothstep 3x² − 2x³: 0 gives 0, 0.5 gives 0.5 and 1 gives 1. Input is not clamped, so
        /// 1.5 returns 0.
        /// </summary>
        private float simpleSpline(float value)
        {
            float tempV2 = value * value;
            return (3.0f * tempV2) - (2.0f * tempV2 * value);
        }

        /// <summary>
        /// 碰撞检测
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="pridictError"></param>
        private void  predictPosition(UserCmd cmd, bool pridictError)
        {
            // Computes the speed limit, lets PMove move the entity, then counts BeingHitTime down
            // by the frame interval, clearing the hit state once it is no longer positive.
            int maxSpeed = getPlayerSpeed(MyEntity, cmd);
            PMove.setMove(cmd, MyEntity, maxSpeed, pridictError);
			if (MyEntity.BeingHit)
			{
                if (MyEntity.BeingHitTime > 0)
                    MyEntity.BeingHitTime -= cmd.FrameInterval;
                else
                    MyEntity.SetBeingHit( false );
            }
        }

        private int getPlayerSpeed(PlayerEntity playerEntity, UserCmd cmd)
        {
            int maxSpeed = 0;

            // Priority order: flag 536870912u gives sprint speed, then fly sprint, then ducked
            // states 0 and 1 give crouch speed, LEAN_RIGHT gives 305, and only otherwise the
            // entity speed passes through mastery. The flag values are used as given.
            if (playerEntity.getPlayerStateType(536870912u))
            {
                maxSpeed = PlayerConf.sprintSpeed;
            }
			else if ( playerEntity.getPlayerStateType( PlayerStateTypeConstant.PLAYER_FLY_SPRINT_FLAG ) )
			{
				maxSpeed = PlayerConf.flySprintSpeed;
			}
            else if (playerEntity.DuckState == 0 ||
                playerEntity.DuckState == 1)
            {
                maxSpeed = PlayerConf.crouchMoveSpeed;
            }
			
            else if ((cmd.Buttons & ButtonConstant.LEAN_RIGHT) > 0)
            {
                maxSpeed = 305;
            }
            else
            {
                maxSpeed = playerEntity.getMaxSpeed();
				
				maxSpeed = ( int )MasteryComponent.Instance.MoveSpeedUp( playerEntity , CurrentWeapon , maxSpeed );

            }

            // In race type 23, team 1 players without C4 outside a shadow area are slowed to 90%,
            // truncated: 600 becomes 540.
            if (BattleGameManager.Instance.RaceType == 23)
            {
                if (playerEntity.Team == 1 && !playerEntity.HasC4)
                {
                    if (EffectCondition.isPlayerInShadowArea(playerEntity.ID) == false)
                    {
                        maxSpeed = (int)(maxSpeed * 0.9);
                    }
                }
            }
            return maxSpeed;
        }

        /// <summary>
        /// Local path with fixed speeds: crouch speed for states 0 and 1, 305 for LEAN_RIGHT, and
        /// 600 otherwise, with no state, skill or mastery changes.
        /// </summary>
        private void predictLocalPosition(UserCmd cmd, bool pridictError)
        {
            int maxSpeed = 0;
            if (MyEntity.DuckState == 0 ||
                MyEntity.DuckState == 1)
                maxSpeed = PlayerConf.crouchMoveSpeed;
            else if ((cmd.Buttons & ButtonConstant.LEAN_RIGHT) > 0)
                maxSpeed = 305;
            else
                maxSpeed = 600;

            PMove.setMove(cmd, MyEntity, maxSpeed, pridictError);
        }

        /// <summary>
        /// While DecayTime is positive it only counts down; afterwards the punch vector shrinks
        /// toward zero while keeping its direction. Both steps use TimeManager's frame interval,
        /// not the command's.
        /// </summary>
        private void decayPunchAngle(UserCmd cmd)
        {
            if (MyEntity.DecayTime > 0)
                MyEntity.DecayTime -= TimeManager.Instance.FrameInterval;
            else
            {
                double punchYaw = MyEntity.PunchYaw;
                double punchPitch = MyEntity.PunchPitch;
                double time = TimeManager.Instance.FrameInterval / 1000.0;
                double length = Math.Sqrt(punchYaw * punchYaw + punchPitch * punchPitch);

                if (length > 0)
                {
                    punchYaw = punchYaw / length;
                    punchPitch = punchPitch / length;
                    // Shrink rate grows with size: punch (3, 4) has length 5, and over 0.1 s it
                    // loses (7.5 + 3.75) × 0.1 = 1.125, leaving length 3.875, or (2.325, 3.1); the
                    // floor stops it at 0.
                    length = length - (7.5 + length * 0.75) * time;
                    length = Math.Max(length, 0);
                    MyEntity.PunchYaw = punchYaw * length;
                    MyEntity.PunchPitch = punchPitch * length;
                }
            }
        }
		
		private void calculateViewHeight(Model.Entity.PlayerEntity playerEntity)
		{
            // A step offset fades linearly to zero over 200 ms after stepTime.
            int delta = TimeManager.Instance.ClientRealTime - viewChangeState.stepTime;
			viewOrgHeight = playerEntity.ViewHeight;
			if(delta < 200)
			{
				viewOrgHeight += viewChangeState.stepChange * (200 - delta) / 200f;
			}
			// A landing offset fades over 150 ms: a landChange of −20 at 50 ms adds −20 × 100 /
			// 150 ≈ −13.3.
			delta = TimeManager.Instance.ClientRealTime - viewChangeState.landTime;
			if(delta < 150)
			{
				viewOrgHeight += viewChangeState.landChange * (150 - delta) / 150f;
			}
		}
		
		#region 被击顺序
		
		/// <summary>
		/// Game coordinates with Z up: yaw is atan2(y, x) and pitch is atan2(z, horizontal length),
		/// both in degrees. (1, 1, 0) gives yaw 45 and pitch 0, a straight-up vector gives yaw 0
		/// and pitch 90, and the zero vector gives 0, 0. Results are written into angles as x = yaw
		/// and y = pitch.
		/// </summary>
		public static void vectorToAngles(Vector3D v, Vector3D angles)
		{
			float yaw = 0, pitch = 0;
			
			if (v.x == 0 && v.y == 0)
			{
				yaw = 0;
				if (v.z > 0)
				{
					pitch = 90;
				}
				else if (v.z < 0)
				{
					pitch = -90;
				}
			}
			else
			{
				if (!(v.x == 0))
				{
					yaw = (float)Math.Atan2(v.y, v.x) / RAD;
				}
				else
				{
					if (v.y > 0)
					{
						yaw = 90;
					}
					else
					{
						yaw = -90;
					}
				}
				
				float forward = (float)(Math.Sqrt(v.x * v.x + v.y * v.y));
				pitch = (float)Math.Atan2(v.z, forward) / RAD;
			}
			
			angles.setTo(yaw, pitch, 0);
		}

		/// <summary>
		/// 伤害处理：屏幕边上出现血块（闪红），死亡会计算死亡视角
		/// </summary>
		public void BeingHitProcess( BeingHitEventEntity beingHitEvent )
		{
			int effectType = beingHitEvent.parentId;

			PlayerEntity entity =	MyEntity;
			
			if (MyEntity == null) return;

			// A self-kill arms the death camera without pointing it, so the previous deadCameraYaw
			// and deadCameraPitch stay.
			if (beingHitEvent.parentId == beingHitEvent.shootId && entity.ID == beingHitEvent.shootId)
			{
				GenerateBeingHitEffect(beingHitEvent);
				
				//自己杀死自己
				if (beingHitEvent.isKill)
				{
					newDead = true;
					isCalculateEndPos = false;	//是否已经计算出死亡视角
					transitionTime = 0;
				}
			}
			//如果是我击中别人
			else if (entity.ID == beingHitEvent.shootId)	
			{
                // The second argument tells the crosshair whether the hit was on the head.
                if (beingHitEvent.hitgroup == BattleConstant.HIT_GROUP_HEAD)
                    RenderManager.Instance.FirstPerson.FirstAim.OnChangeAim(beingHitEvent.damage, true);				
                else
                    RenderManager.Instance.FirstPerson.FirstAim.OnChangeAim(beingHitEvent.damage, false);
				
				//击中人体部位
				if (beingHitEvent.hitgroup != 0 && (beingHitEvent.shootEndPositionX != 0 || beingHitEvent.shootEndPositionY != 0 || beingHitEvent.shootEndPositionZ != 0) )
					
				{
					// The event stores Z as height, so Y and Z are swapped to build a Unity
					// position.
					if (CurrentWeapon != null) CurrentWeapon.ShootEffect(effectType, new Vector3(beingHitEvent.shootEndPositionX, beingHitEvent.shootEndPositionZ, beingHitEvent.shootEndPositionY));
				}
			}
			else if (entity.ID == effectType)
			{
				// Direction from me to the attacker, converted to angles so the death camera faces
				// the killer.
				Vector3D playerPos = new Vector3D(entity.X, entity.Y, entity.Z);
				Vector3D enemyPos = new Vector3D(beingHitEvent.X, beingHitEvent.Y, beingHitEvent.Z);
				
				Vector3D delta = new Vector3D();
				Utility.Math3D.Vector3DSubstract(enemyPos, playerPos, delta);
				Vector3D vectorAngle = new Vector3D();
				
				vectorToAngles(delta, vectorAngle);
					
				if (beingHitEvent.isKill)
				{
					// The killer is recorded before the camera is armed; newDead makes
					// ComputeViewOrg compute the end position on its next call.
					BattleGameManager.Instance.PlayerInfoList.updateKillPlayerID(entity.CharacterID,  beingHitEvent.shootId);
					
					deadCameraYaw = vectorAngle.x;
					deadCameraPitch = vectorAngle.y;
					
					newDead = true;
					isCalculateEndPos = false;
					transitionTime = 0;
				}
				else
				{
					GenerateBeingHitEffect(beingHitEvent);
				}
			}
		}
		
		private void GenerateBeingHitEffect( BeingHitEventEntity beingHitEvent )
		{		
            RenderManager.Instance.FirstPerson.FirstAim.BeHitEffect(beingHitEvent);
		}
		
		#endregion
		
        /// <summary>
        /// Death camera handshake: BeingHitProcess sets newDead, ComputeViewOrg computes
        /// camareDeadEndPos once, sets isCalculateEndPos, and adds command time to transitionTime.
        /// </summary>
        public bool newDead = false;
        public bool isCalculateEndPos = false;	//是否已经计算出死亡视角
        public float transitionTime = 0;
		int lastBeingHitEventId = 0;
		int lastRenderTime = 0;

        public bool ReliveActive = false;

        /// <summary>
        /// Only in death-rule modes, and only for a living, non-observer player: it becomes true
        /// when some other teammate carries the DEATH_RULE_TEAMMATE flag, is dead, and lies within
        /// the squared distance ReliveSize. Every other path ends false.
        /// </summary>
        public void UpdateReliveState()
        {
            if (Rule.isDeathRule(BattleGameManager.Instance.RaceType))
            {
                if (MyEntity == null)
                {
                    ReliveActive = false;
                    return;
                }
                if (isObserver)
                {
                    ReliveActive = false;
                    return;
                }
                if (MyEntity.IsDead)
                {
                    ReliveActive = false;
                    return;
                }


                IList<PlayerEntity> entities = ThirdPlayerManager.Instance.Entities;
                for (int i = 0; i < entities.Count; i++)
                {
                    if (entities[i].ID != MyEntity.ID && entities[i].Team == MyEntity.Team)
                    {
                        if ((entities[i].PlayerStateFlag & PlayerStateTypeConstant.DEATH_RULE_TEAMMATE) > 0 && entities[i].IsDead)
                        {
                            // Squared distance, compared against the already squared threshold, so
                            // no square root is taken.
                            float dis = (entities[i].X - MyEntity.X) * (entities[i].X - MyEntity.X) +
                                    (entities[i].Y - MyEntity.Y) * (entities[i].Y - MyEntity.Y) +
                                    (entities[i].Z - MyEntity.Z) * (entities[i].Z - MyEntity.Z);
                            if (dis <= ReliveSize)
                            {
                                ReliveActive = true;
                                return;
                            }
                        }
                    }
                }
            }
            ReliveActive = false;
        }

        /// <summary>
        /// Non-explosion modes clear both buttons. In explosion modes team 1 gets the plant button
        /// and any other team the defuse button, and the opposite button is always cleared. It
        /// reads MyEntity, which Update has set before calling it.
        /// </summary>
        private void UpdateC4ButtonState()
        {
            if (!Rule.isExploade(BattleGameManager.Instance.RoomData.RaceType))
            {
                PoliceC4Active = false;
                RobberC4Active = false;
            }
            else
            {
                if (MyEntity.Team == 1)
                {
                    PoliceC4Active = false;
                    RobberC4Active = CanRobberC4Active(MyEntity, BattleGameManager.Instance.World.mp);
                }
                else
                {
                    RobberC4Active = false;
                    PoliceC4Active = CanPoliceC4Active(MyEntity);
                }
            }
        }

        /// <summary>
        /// A break point counts when the player is inside a vertical cylinder: |dz| within the
        /// radius and horizontal distance within the radius. With radius 100, dz 50 and dx, dy of
        /// 60 and 70, 3600 + 4900 = 8500 ≤ 10000, so the button is active.
        /// </summary>
        private bool CanRobberC4Active(PlayerEntity player, BSPClipMap clipMap)
        {
            bool active = false;
            for (int i = 0; i < clipMap.breakData.Count; i++)
            {
                BSPBreakEntity breakEntity = clipMap.breakData[i];
                Vector3D delta = new Vector3D(breakEntity.point.x - player.X, breakEntity.point.y - player.Y, breakEntity.point.z - player.Z);
                // Height is checked first and then dropped, so lengthSquared measures horizontal
                // distance only.
                if (Mathf.Abs(delta.z) > breakEntity.radius)
                    continue;
                delta.z = 0;
                if (delta.lengthSquared <= breakEntity.radius * breakEntity.radius)
                {
                    active = true;
                    break;
                }
            }
            return active;
        }

        /// <summary>
        /// Needs a C4 scene weapon and the battle's c4Active flag, then a 3D distance to the C4 of
        /// at most demolitionDis.
        /// </summary>
        private bool CanPoliceC4Active(PlayerEntity player)
        {
            bool active = false;
            SceneWeapon c4Weapon = SceneWeaponManager.Instance.C4SceneWeapon;
            if (c4Weapon == null || !BattleGameManager.Instance.c4Active)
                return false;
            Vector3D delta = new Vector3D(c4Weapon.entity.X - player.X, c4Weapon.entity.Y - player.Y, c4Weapon.entity.Z - player.Z);
            if (delta.lengthSquared <= demolitionDis * demolitionDis)
                active = true;
            return active;
        }

        /// <summary>
        /// Death camera target found by tracing 300 units from the eye along the death angles; the
        /// camera interpolates toward it.
        /// </summary>
        public BSPLib.Math.Vector3 camareDeadEndPos;

        /// <summary>
        /// Does nothing when ClientEntityManager reports an observer. Otherwise the eye sits
        /// viewOrgHeight above the entity. While dead, the first call after newDead traces the end
        /// position, the next 3000 ms of command time interpolate viewOrg toward it, and after that
        /// the camera follows the command's angles at a traced distance of 300.
        /// </summary>
        public void ComputeViewOrg(UserCmd cmd)
        {
            PlayerEntity localEntity = MyPlayerManager.Instance.MyEntity;

            if (ClientEntityManager.Instance.isObserver) { }
            else
            {
                // Rebuilt every call, so the interpolation below always starts from the current
                // eye point.
                viewOrg = new BSPLib.Math.Vector3(localEntity.X, localEntity.Y, localEntity.Z + viewOrgHeight); //属性不影响射击等逻辑

                if (localEntity.IsDead)
                {
                    if (Instance.newDead)
                    {

                        // MyYaw and MyPitch return the dead camera angles while dead, so the trace
                        // runs toward the killer set in BeingHitProcess.
                        Instance.camareDeadEndPos = CameraManager.calculateCameraEndPos((float)MyYaw, (float)MyPitch,
							viewOrg,
                                BattleGameManager.Instance.World, 300);


                        Instance.newDead = false;
                        Instance.isCalculateEndPos = true;
                    }
                    else
                    {
                        // If the death was not announced through newDead, isCalculateEndPos stays
                        // false and the camera remains at the eye point.
                        if (Instance.isCalculateEndPos)
                        {
                            Instance.transitionTime += cmd.FrameInterval;
                            // After 3000 ms the dead camera angles are taken from the command
                            // (stored times 100), so input can turn the camera around the corpse.
                            if (Instance.transitionTime > 3000)
                            {
                                deadCameraYaw = cmd.CameraYaw / 100;
                                deadCameraPitch = cmd.CameraPitch / 100;
                                viewOrg = CameraManager.calculateCameraEndPos((float)cmd.CameraYaw / 100, (float)cmd.CameraPitch / 100, viewOrg,
                                                                          BattleGameManager.Instance.World, 300);
                            }
                            else
                            {
                                CameraManager.interpolateCamareDeadEndPos(viewOrg, Instance.camareDeadEndPos, viewOrg,
                                                                      transitionTime);
                            }
                        }
                    }
                }

                // Uses the snapshot-based observer check, which can differ from
                // ClientEntityManager's; an observerMode of 1 keeps the first-person view.
                if (isObserver)
                {
                    if (ClientEntityManager.Instance.observerMode != 1)//observerMode为1时是第一视角
                    {
                        calThirdObserverViewPos();
                    }
                }
            }
        }

        /// <summary>
        /// 计算observer的第三视角，重新计算视点位置，碰撞维度进行缩减
        /// </summary>
        public Vector3 calThirdObserverViewPos()
        {
			// Builds the third-person observer camera. The eye offset is rotated by the gap
			// between the model's local yaw and the snapshot yaw (as 90 − yaw), then moved into
			// world space by the model's first child transform, and swapped into game axes for
			// viewOrg. A trace along the snapshot yaw at pitch 0 then checks for blocking; if it
			// is blocked, viewOrg and the returned Unity position move to the traced point.
			PlayerEntity localEntity = MyPlayerManager.Instance.MyEntity ;
			
			
			Vector3 eyePos = eyePositionThird;
			
			
			// The model is found under PlayersAnchor by the entity id as a string; its first child
			// carries the rotation.
			Transform playerTransform = ThirdPlayerManager.Instance.PlayersAnchor.transform.Find(MyEntity.ID.ToString()).GetChild(0);
			float yawDiff = playerTransform.localEulerAngles.y - (90 - (float)SnapshotManager.Instance.GetPlayerEntityYaw(MyEntity.ID));
			
			eyePos = MathUtility.RotateAroundY(eyePos, yawDiff);
			
			eyePos = playerTransform.TransformPoint(eyePos);
			
			// Unity (x, y, z) becomes game (x, z, y) because the game uses Z as height.
			viewOrg = new BSPLib.Math.Vector3(eyePos.x, eyePos.z, eyePos.y);
			
			
			BSPLib.Math.Vector3 cameraWorldPos = new BSPLib.Math.Vector3(localEntity.X, localEntity.Y, localEntity.Z + eyePositionThird.y);
			
			Vector3 tempCmp = new Vector3(cameraWorldPos.X, cameraWorldPos.Z, cameraWorldPos.Y);


			// The trace starts above the entity at the eye height and runs back by |z| of the
			// offset (200 units as initialised).
			cameraWorldPos = CameraManager.calculateCameraEndPos((float)SnapshotManager.Instance.GetPlayerEntityYaw(MyEntity.ID), 0, cameraWorldPos, 
				BattleGameManager.Instance.World, Mathf.Abs(eyePositionThird.z));
			
			
			Vector3 tempCmp2 = new Vector3(cameraWorldPos.X, cameraWorldPos.Z, cameraWorldPos.Y);
			
			float disdis = Vector3.Distance(tempCmp2,tempCmp);

            // An unobstructed trace travels the full distance, so distance plus the negative z
            // offset is near 0; a gap of 0.1 or more means something blocked the camera.
            if (Mathf.Abs(disdis + eyePositionThird.z) < 0.1f)
            { 
                 //碰撞体无效
            }
            else 
			{UnityEngine.Debug.Log("InDoor");
                //存在碰撞则缩减第三人称摄像机位置
                viewOrg = cameraWorldPos;
                eyePos = tempCmp2;
            }

			return eyePos;
        }
    }
}
