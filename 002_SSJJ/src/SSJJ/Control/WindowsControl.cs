using UnityEngine;
using SSJJ.Pve;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Utility;

using System;
using System.Threading;
using SSJJ.Battle;

namespace SSJJ.Control
{
	public class WindowsControl : IControl
	{
		/// <summary>
		/// Bounds, in degrees, of the yaw-step band that ProcessRotate treats differently when
		/// computing yawFactor.
		/// </summary>
		private const float deltaMaxYaw = 10f;
		private const float deltaMinYaw = 2f;
		/// <summary>
		/// Backing delegate for OnDealUserCmd; CreateUserCmd invokes it as its last step.
		/// </summary>
		private Action<UserCmd> aup;

		public event Action<UserCmd> OnDealUserCmd {
			// Lock-free add: builds the combined list from a snapshot and stores it only if the
			// field still holds that snapshot, retrying otherwise, so concurrent add and remove
			// calls cannot drop a handler.
			add
			{
				Action<UserCmd> action = this.aup;
				Action<UserCmd> action2;
				do
				{
					action2 = action;
					Action<UserCmd> value2 = (Action<UserCmd>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange<Action<UserCmd>>(ref this.aup, value2, action2);
				}
				while (action != action2);
			}
			// Same compare-and-retry pattern as add; removing a handler that is not subscribed
			// leaves the list as it was.
			remove
			{
				Action<UserCmd> action = this.aup;
				Action<UserCmd> action2;
				do
				{
					action2 = action;
					Action<UserCmd> value2 = (Action<UserCmd>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange<Action<UserCmd>>(ref this.aup, value2, action2);
				}
				while (action != action2);
			}
		}

		private Vector2 joystickPos = new Vector2(0f, 0f);

		public Vector2 JoystickPos {
			get {
				return joystickPos;
			}
		}

		public bool ShowJoystick {
			get {
				return true;
			}
		}

		/// <summary>
		/// Returns the keyboard-derived vector written by ComputeJoystickPosition, not joystickPos;
		/// each component is -1, 0 or 1.
		/// </summary>
		public Vector2 JoystickVector {
			get {
				return joystickPosition;
			}
		}

		private Vector2 fireVector;
		private Vector2 firePos;

		public Vector2 FireVector {
			get {
				return fireVector;
			}
		}

		public Vector2 FirePos {
			get {
				return firePos;
			}
		}

		private Vector2 joystickPosition = Vector2.zero;
		/// <summary>
		/// Camera angles in hundredths of a degree, copied from the command at the end of each
		/// enabled CreateUserCmd; the disabled path does not update them.
		/// </summary>
		private double yaw;
		private double pitch;
		/// <summary>
		/// Stamped with the current time on each call where first-person auto-fire is off.
		/// </summary>
		private DateTime FireTime;

		public double Yaw {
			get {
				return yaw;
			}
		}

		public double Pitch {
			get {
				return pitch;
			}
		}
		
		private WindowsTouch windowsTouch = new WindowsTouch();
		
		/// <summary>
		/// Reading this property changes state, so it should be read once per frame. A left-button
		/// press starts a touch at the mouse position, and a release clears Active and IsTouchUI.
		/// Any other read clears FirstTouch, so FirstTouch lasts only until the next read that sees
		/// neither a press nor a release.
		/// </summary>
		public WindowsTouch WindowsTouch {
			get {
				if(Input.GetMouseButtonDown(0))
				{
					this.windowsTouch.BeginTouch(Input.mousePosition);
				}
				else if(Input.GetMouseButtonUp(0))
				{
					this.windowsTouch.Active = false;
					this.windowsTouch.IsTouchUI = false;
				}
				else
					this.windowsTouch.FirstTouch = false;
			
				return this.windowsTouch;
			}
		}
		
		public void Reset()
		{
		}
		
		/// <summary>
		/// Toggled by F1 in CreateUserCmd and starts off. It gates most touch-button branches in
		/// ProcessUITouch; keyboard shortcuts joined with || still act when it is off.
		/// </summary>
		private bool enableTouchUI = false;

		public void CreateUserCmd(UserCmd cmd)
		{
			// Disabled path: converts the stored degrees to the same hundredths-of-a-degree units
			// that ProcessRotate writes.
			if (!ControlManager.Instance.ControlEnabled)
			{
				Reset();

				cmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;
				cmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
			}
			else
			{
				PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
				// Refreshed every enabled frame so JoystickVector reflects the current keys even
				// when movement is skipped below.
				ComputeJoystickPosition();
				
				if (Input.GetKeyDown(KeyCode.F1))
				{
					enableTouchUI = !enableTouchUI;
				}
				//Auto select weapon
				if(BattleGameManager.Instance.weaponChange && MyPlayerManager.Instance.CurrentWeapon != null && !MyPlayerManager.Instance.CurrentWeapon.canBeChange())
				{
					// The search starts from a fixed slot 4, so it first tries 4 % 4 + 1 = 1 and
					// cycles 1, 2, 3, 4. Because && binds tighter than ||, a slot is skipped when
					// it is empty, or when it is not slot 3 and its Clip is 0. Example: slot 1
					// empty and slot 2 with Clip 0 gives slot 3. If nothing qualifies, the loop
					// stops on reaching 4 and selects 4.
					int currentWeaponNo = 4;
					int nextWeaponNo = currentWeaponNo % 4 + 1;
					while (MyPlayerManager.Instance.CurrentBag.GetWeapon(nextWeaponNo)==null	|| nextWeaponNo!=3 && MyPlayerManager.Instance.CurrentBag.GetWeapon(nextWeaponNo).Clip == 0)
					{
						nextWeaponNo = nextWeaponNo % 4 + 1;
						if (nextWeaponNo == currentWeaponNo) 
						{
							break;
						}
					}
					cmd.Weapon = nextWeaponNo;
					BattleGameManager.Instance.weaponChange = false;
				}
				// One-shot request flag, cleared before use. Only when the player is on slot 2
				// does it search from slot 1 with the same skip rule. The break fires at slot 2,
				// so the result is slot 1 if it exists with a loaded clip, otherwise it stays at
				// 2.
				if(ControlManager.Instance.obtainClip)
				{
					ControlManager.Instance.obtainClip = false;
					int currentWeaponNo = MyPlayerManager.Instance.MyEntity.CurrentWeapon;
					int nextWeaponNo = 1;
					if(currentWeaponNo == 2)
					{
						while (MyPlayerManager.Instance.CurrentBag.GetWeapon(nextWeaponNo)==null
							|| nextWeaponNo!=3 && MyPlayerManager.Instance.CurrentBag.GetWeapon(nextWeaponNo).Clip == 0)
						{
							nextWeaponNo = nextWeaponNo % 4 + 1;
							if (nextWeaponNo == currentWeaponNo)
							{
								break;
							}
						}
						cmd.Weapon = nextWeaponNo;
					}
				}
				//	Key control + mouse
				ProcessUITouch(cmd);
				ProcessRotate(cmd, entity);
				GetKeyState(cmd);

				// Movement is computed in every mode except ghost-explode before that round has
				// started, where the move fields stay as the earlier steps left them.
				if (Rule.isGhostExpode(BattleGameManager.Instance.RaceType) && BattleGameManager.Instance.isGEStart)
				{
					ComputeMove(cmd);
				}
				else
				{
					if (!Rule.isGhostExpode(BattleGameManager.Instance.RaceType))
					{
						ComputeMove(cmd);
					}
				}
				// Aim-assist precedence: the PVE controller if one exists, else the newbie
				// controller, else the general auto-aim manager when the AutoAdsorb setting is on.
				if (PveCharacterController.instance != null)
				{
					if (BattleConfig.AutoAdsorb)
					{
						PveCharacterController.instance.WindowsAutoAbsorb(cmd);
					}

					if (PveCharacterController.instance.IsAutoFire && MyPlayerManager.Instance.CurrentWeapon != null)
					{
						// Skipped while the gear-reload bit is set. For a charged weapon, attack
						// is released once the charge is done and held otherwise, so auto-fire
						// alternates between charging and firing.
						if ((cmd.Buttons & UserCmd.IN_GEAR_RELOAD) <= 0)//不是换挡
						{
							if (MyPlayerManager.Instance.CurrentWeapon.IsChargeDone(MyPlayerManager.Instance.MyEntity))
							{
								cmd.Buttons &= ~UserCmd.IN_ATTACK;
							}
							else
							{
								cmd.Buttons |= UserCmd.IN_ATTACK;
							}
							MyPlayerManager.Instance.CurrentWeapon.AutoFire(cmd);
						}
					}
				}
				else if (NewBieController3.Instance != null)
				{
					NewBieController3.Instance.NewBieAutoAbsorb(cmd);
				}
				else if (BattleConfig.AutoAdsorb)
				{
					AutoAimManager.Ins.WindowsUpdate(cmd);
				}

				// First-person auto-fire for a non-observer holding a weapon. Slingshot variants
				// use the same charge-and-release toggle; any other weapon keeps attack held every
				// frame.
				if (!ClientEntityManager.Instance.isObserver && MyPlayerManager.Instance.CurrentWeapon != null)
				{
					if (RenderManager.Instance.FirstPerson.IsAutoFire)
					{
						if ((cmd.Buttons & UserCmd.IN_GEAR_RELOAD) <= 0)//不是换挡
						{
							if (MyPlayerManager.Instance.CurrentWeapon.WeaponName.Equals("slingshot")	|| MyPlayerManager.Instance.CurrentWeapon.WeaponName.Equals("slingshot_g"))
							{
								if (MyPlayerManager.Instance.CurrentWeapon.IsChargeDone(MyPlayerManager.Instance.MyEntity))
								{
									cmd.Buttons &= ~UserCmd.IN_ATTACK;
								}
								else
								{
									cmd.Buttons |= UserCmd.IN_ATTACK;
								}
							}
							else
							{
								cmd.Buttons |= UserCmd.IN_ATTACK;
							}
							MyPlayerManager.Instance.CurrentWeapon.AutoFire(cmd);
						}
						
					}
					else
					{
						FireTime = DateTime.Now;
					}
					
					// Keeps the button UI's highlighted slot in step with the slot requested in
					// this command, which may be 0 when nothing changed.
					if(ButtonUI.Ins != null)
					{
						ButtonUI.Ins.SelectWepon(cmd.Weapon);
					}
				}
				//	UserCmd该下发消息了
				yaw = cmd.CameraYaw;
				pitch = cmd.CameraPitch;
				
				if(aup != null)
				{
					aup(cmd);
				}
			}
		}
		
		/// <summary>
		/// Keeps only the sign of each axis, so analogue values collapse to full steps: Vertical
		/// 0.3 gives y = 1, and 0 gives 0.
		/// </summary>
		public void ComputeJoystickPosition()
		{
			if (Input.GetAxis("Vertical") > 0)
				joystickPosition.y = 1f;
			else if (Input.GetAxis("Vertical") < 0)
				joystickPosition.y = -1f;
			else
				joystickPosition.y = 0;

			if (Input.GetAxis("Horizontal") > 0)
				joystickPosition.x = 1f;
			else if (Input.GetAxis("Horizontal") < 0)
				joystickPosition.x = -1f;
			else
				joystickPosition.x = 0;
		}
		
		/// <summary>
		/// Held keys report OnKeyDown every frame; Space reports only on the frame it is pressed.
		/// Releases report OnKeyUp once, so the ControlManager sees both edges for most keys.
		/// </summary>
		public void GetKeyState(UserCmd cmd)
		{
			if (Input.GetKey(KeyCode.W)) ControlManager.Instance.OnKeyDown(KeyCode.W, cmd);
			if (Input.GetKey(KeyCode.S)) ControlManager.Instance.OnKeyDown(KeyCode.S, cmd);
			if (Input.GetKey(KeyCode.A)) ControlManager.Instance.OnKeyDown(KeyCode.A, cmd);
			if (Input.GetKey(KeyCode.D)) ControlManager.Instance.OnKeyDown(KeyCode.D, cmd);
			if (Input.GetKey(KeyCode.R)) ControlManager.Instance.OnKeyDown(KeyCode.R, cmd);
			if (Input.GetKey(KeyCode.Q)) ControlManager.Instance.OnKeyDown(KeyCode.Q, cmd);
			if (Input.GetKeyDown(KeyCode.Space)) ControlManager.Instance.OnKeyDown(KeyCode.Space, cmd);
			if (Input.GetKey(KeyCode.LeftShift)) ControlManager.Instance.OnKeyDown(KeyCode.LeftShift, cmd);
			
			if (Input.GetKeyUp(KeyCode.W)) ControlManager.Instance.OnKeyUp(KeyCode.W, cmd);
			if (Input.GetKeyUp(KeyCode.S)) ControlManager.Instance.OnKeyUp(KeyCode.S, cmd);
			if (Input.GetKeyUp(KeyCode.A)) ControlManager.Instance.OnKeyUp(KeyCode.A, cmd);
			if (Input.GetKeyUp(KeyCode.D)) ControlManager.Instance.OnKeyUp(KeyCode.D, cmd);
			if (Input.GetKeyUp(KeyCode.R)) ControlManager.Instance.OnKeyUp(KeyCode.R, cmd);
			if (Input.GetKeyUp(KeyCode.Space)) ControlManager.Instance.OnKeyUp(KeyCode.Space, cmd);
			if (Input.GetKeyUp(KeyCode.LeftShift)) ControlManager.Instance.OnKeyUp(KeyCode.LeftShift, cmd);
			
			// With auto-fire mode and the AutoFire setting on, this block runs without the mouse.
			// IN_ATTACK is still added only for a real left-button hold, but the empty-weapon
			// auto-switch and the panel hiding run either way.
			if (Input.GetMouseButton(0) || BattleGameManager.Instance.IsAutoFireMode  && BattleConfig.AutoFire)
			{
				if (Input.GetMouseButton(0)) cmd.Buttons |= UserCmd.IN_ATTACK;
				if (MyPlayerManager.Instance.CurrentWeapon != null && !PlayerCareerConstant.isQueen(MyPlayerManager.Instance.MyEntity.Career))
				{
					AutoSelectWeapon(cmd);
				}
				//如果点击开火后，需要隐藏出差panel
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
				}

                if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                {
                    EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
                }
            }
			if (Input.GetMouseButton(1)) 
			{
				cmd.Buttons |= UserCmd.IN_ATTACK2;
			}
		}

		/// <summary>
		/// Armed when slot 1 or 2 is seen fully stocked (clip plus carry at or above both maxima)
		/// and cleared when the switch happens. This way a weapon that was never full does not
		/// trigger an automatic switch when it runs dry.
		/// </summary>
		public bool canChangeToWeapon2 = false;
		public bool canChangeToWeapon1 = false;

		/// <summary>
		/// Example: on slot 1 with 30 + 90 of a 30 + 90 maximum, canChangeToWeapon2 is set. When
		/// clip plus carry later reaches 0, the command selects slot 2 if that slot holds any ammo,
		/// and slot 3 if slot 2 is empty or missing. The slot 2 case mirrors this back toward slot
		/// 1.
		/// </summary>
		void AutoSelectWeapon(UserCmd cmd)
		{
			if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == 1 && MyPlayerManager.Instance.CurrentWeapon.CarryClip + MyPlayerManager.Instance.CurrentWeapon.Clip >= MyPlayerManager.Instance.CurrentWeapon.MaxClip + MyPlayerManager.Instance.CurrentWeapon.MaxCarryClip)
			{
				canChangeToWeapon2 = true;
			}
			if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == 2 && MyPlayerManager.Instance.CurrentWeapon.CarryClip + MyPlayerManager.Instance.CurrentWeapon.Clip >= MyPlayerManager.Instance.CurrentWeapon.MaxClip + MyPlayerManager.Instance.CurrentWeapon.MaxCarryClip)
			{
				canChangeToWeapon1 = true;
			}
			if (canChangeToWeapon2 && MyPlayerManager.Instance.MyEntity.CurrentWeapon == 1 && MyPlayerManager.Instance.CurrentWeapon.CarryClip + MyPlayerManager.Instance.CurrentWeapon.Clip == 0)
			{
				canChangeToWeapon2 = false;
				if (MyPlayerManager.Instance.CurrentBag.GetWeapon(2) != null)
				{
					if (MyPlayerManager.Instance.CurrentBag.GetWeapon(2).CarryClip + MyPlayerManager.Instance.CurrentBag.GetWeapon(2).Clip == 0)
					{
						cmd.Weapon = 3;
						ButtonUI.Ins.OnSelectThirdWepn();
					}
					else
					{
						cmd.Weapon = 2;
						ButtonUI.Ins.OnSelectScdWepn();
					}
				}
				else
				{
					cmd.Weapon = 3;
					ButtonUI.Ins.OnSelectThirdWepn();
				}
			}
			if (canChangeToWeapon1 && MyPlayerManager.Instance.MyEntity.CurrentWeapon == 2 && MyPlayerManager.Instance.CurrentWeapon.CarryClip + MyPlayerManager.Instance.CurrentWeapon.Clip == 0)
			{
				canChangeToWeapon1 = false;
				if (MyPlayerManager.Instance.CurrentBag.GetWeapon(1) != null)
				{
					if (MyPlayerManager.Instance.CurrentBag.GetWeapon(1).CarryClip + MyPlayerManager.Instance.CurrentBag.GetWeapon(1).Clip == 0)
					{
						cmd.Weapon = 3;
						ButtonUI.Ins.OnSelectThirdWepn();
					}
					else
					{
						cmd.Weapon = 1;
						ButtonUI.Ins.OnSelectFirstWepn();
					}
				}
				else
				{
					cmd.Weapon = 3;
					ButtonUI.Ins.OnSelectThirdWepn();
				}
			}
		}

		/// <summary>
		/// Smoothed camera angles in degrees, kept between calls and starting at 0; ProcessRotate
		/// outputs these, not the raw mouse-driven angles.
		/// </summary>
		private double tempYaw = 0;
		private double tempPitch = 0;
		//处理镜头移动
		public void ProcessRotate(UserCmd cmd, PlayerEntity player)
		{
            if (player == null)
                return;
			float defaultControlSensitively = 50f;
			float fDiff = 0f;
			
            double currentYaw = 0;
            double currentPitch = 0;
            if (MyPlayerManager.Instance.isObserver && ClientEntityManager.Instance.observerMode != 1)
            {
                currentYaw = 90 - RenderManager.Instance.FirstPerson.cameraYaw;
                currentPitch = -RenderManager.Instance.FirstPerson.cameraPitch;
            }
            else
            {
                currentYaw = UserCmdManager.Instance.Yaw;
                currentPitch = UserCmdManager.Instance.Pitch;
            }
			
			// Mouse deltas are scaled to a 1280x720 reference. On a 1920-wide screen, Mouse X of 1
			// gives 1 * (1280/1920) * 1280 / 50 ≈ 17.07.
			float dYaw = Input.GetAxis("Mouse X") * (1280f / Screen.width) * 1280f / 50;
			float dPitch = Input.GetAxis("Mouse Y") * (720f / Screen.height) * 720f / 50;
			
			// Zooming slows turning: at Fov 90 the factor is 1, at Fov 45 it is 0.5.
			float lSpeedMod = player.Fov / 90f;

            // With the fixed sensitivity of 50, sens = 0.01 + 0.1 * 0.5 = 0.06. The 17.07 example
            // then turns yaw by -1.02 degrees, since moving the mouse right lowers yaw.
            float sens = 0.01f + 0.1f * defaultControlSensitively / 100f;
            float moveYaw = -dYaw * sens * lSpeedMod;
            float movePitch = dPitch * sens * lSpeedMod;
            
            currentYaw = MathUtility.makeAngleInRange(currentYaw + moveYaw);
            currentPitch += movePitch;
			
			// Pitch is clamped to straight down and straight up and, unlike yaw, is not wrapped.
			double minPitch = -90;
			double maxPitch = 90;
			if (currentPitch < minPitch)
			{
				currentPitch = minPitch;
			}
			if (currentPitch > maxPitch)
			{
				currentPitch = maxPitch;
			}

			// A step larger than 300 degrees is treated as crossing the ±180 seam. Example:
			// currentYaw 179 and tempYaw -179 give 358, reduced to -2; currentYaw -179 and tempYaw
			// 179 give -358, raised to 2.
			double deltaYaw = currentYaw - tempYaw;
			
			// With fDiff at 0, every branch below yields yawFactor = 1. In general, steps strictly
			// between 2 and 10 degrees get 1 - fDiff*0.009, while steps of 10 or more and steps
			// under 2 add back part of that damping in proportion to how far they lie outside the
			// band.
			double yawFactor = 1 - fDiff * 0.009f;

			if(Math.Abs(deltaYaw) > 300)
			{
				if(currentYaw > 0)
				{
					deltaYaw -= 360;
				}
				else
				{
					deltaYaw = 360 + deltaYaw;
				}
			}

			if (((deltaYaw < deltaMaxYaw) && (deltaYaw > deltaMinYaw)) || (deltaYaw > -deltaMaxYaw && deltaYaw < -deltaMinYaw))
			{
				yawFactor = 1 - fDiff * 0.009f;
			}
			else
			{
				if(Math.Abs(deltaYaw) > 300)
				{
					yawFactor = 1;
				}
				else
				{
					double temp = 0, factor = 0;
					if ((deltaYaw >= deltaMaxYaw) || (deltaYaw <= -deltaMaxYaw))
					{
						temp = System.Math.Abs(deltaYaw);
						factor = fDiff * 0.009f;
						yawFactor += factor * (temp - deltaMaxYaw) / temp;
					}
					else
					{
						temp = System.Math.Abs(deltaYaw);
						factor = fDiff * 0.009f;
						yawFactor += factor * (deltaMinYaw - temp) / deltaMinYaw;
					}
				}
			}

			if(ControlManager.Instance.LogYawPitch)
				LogManager.Instance.AddLog("dYaw : " + deltaYaw * yawFactor + ", dPitch : " + (currentPitch - tempPitch) * yawFactor);
			
			// Moves the smoothed angles by the scaled step; with yawFactor 1 they land exactly on
			// the new target angles.
			tempYaw = deltaYaw * yawFactor + tempYaw;
			tempYaw = MathUtility.makeAngleInRange(tempYaw);
			tempPitch = (currentPitch - tempPitch) * yawFactor + tempPitch;
			
			currentYaw = tempYaw;
			currentPitch = tempPitch;
			
			// Final normalisation: yaw is wrapped into [-180, 180], and the pitch loops run at
			// most once, acting as clamps.
			while (currentYaw < -180)
			{
				currentYaw += 360;
			}
			while (currentYaw > 180)
			{
				currentYaw -= 360;
			}
			while (currentPitch > 90)
			{
				currentPitch = 90;
			}
			while (currentPitch < -90)
			{
				currentPitch = -90;
			}

			// Writes back to the first-person camera when observing in a mode other than 1, or
			// when smoothing is on, using the inverse of the earlier conversion.
			if ((MyPlayerManager.Instance.isObserver && ClientEntityManager.Instance.observerMode != 1) || (BattleConfig.SmoothOn))
			{
				RenderManager.Instance.FirstPerson.cameraYaw = 90 - currentYaw;
				RenderManager.Instance.FirstPerson.cameraPitch = -currentPitch;
			}

			// Math.Floor rounds toward negative infinity: 12.345 degrees becomes 1234, and -0.005
			// becomes -1.
			cmd.CameraPitch = (int)Math.Floor(currentPitch * 100);
			cmd.CameraYaw = (int)Math.Floor(currentYaw * 100);
		}

		/// <summary>
		/// Adds each bound key's state onto whatever the command already holds: W and Up add to
		/// forward, S and Down subtract, D and Right add to right, A and Left subtract. Opposite
		/// keys with equal states cancel. Any non-zero movement turns precision mode off, and each
		/// axis is then snapped to -100, 0 or 100 by its sign.
		/// </summary>
		public void ComputeMove(UserCmd cmd)
		{
			if (!ControlManager.Instance.ControlEnabled)
				return;

			foreach (KeyBinding key in ControlManager.Instance.KeyBindings)
			{
				if (key.KeyCode == KeyCode.W)
					cmd.MoveForward += ControlManager.Instance.KeyState(key);
				else if (key.KeyCode == KeyCode.S)
					cmd.MoveForward -= ControlManager.Instance.KeyState(key);
				else if (key.KeyCode == KeyCode.UpArrow)
					cmd.MoveForward += ControlManager.Instance.KeyState(key);
				else if (key.KeyCode == KeyCode.DownArrow)
					cmd.MoveForward -= ControlManager.Instance.KeyState(key);

				if (key.KeyCode == KeyCode.D)
					cmd.MoveRight += ControlManager.Instance.KeyState(key);
				else if (key.KeyCode == KeyCode.A)
					cmd.MoveRight -= ControlManager.Instance.KeyState(key);
				else if (key.KeyCode == KeyCode.RightArrow)
					cmd.MoveRight += ControlManager.Instance.KeyState(key);
				else if (key.KeyCode == KeyCode.LeftArrow)
					cmd.MoveRight -= ControlManager.Instance.KeyState(key);
			}

			if (cmd.MoveForward != 0 || cmd.MoveRight != 0)
			{
				MyPlayerManager.Instance.PrecisionMode = false;
			}
			
			if (cmd.MoveForward > 0)
			{
				cmd.MoveForward = 100;
			}
			if (cmd.MoveForward < 0)
			{
				cmd.MoveForward = -100;
			}
			if (cmd.MoveRight > 0)
			{
				cmd.MoveRight = 100;
			}
			if (cmd.MoveRight < 0)
			{
				cmd.MoveRight = -100;
			}
		}

		/// <summary>
		/// True only for a sniper rifle at the unzoomed Fov of 90 with rounds in the clip; with the
		/// fire touch this adds IN_PRIMARYFIRE to open the first zoom.
		/// </summary>
		bool isOpenAim(PlayerEntity player, BaseWeapon weapon)
		{
			if (player == null || weapon == null)
				return false;
			if (weapon.Type != WeaponType.WEAPONTYPE_SNIPER_RIFLE)
				return false;

			if (player.Fov == 90 && weapon.Clip > 0)
				return true;
			return false;
		}

		/// <summary>
		/// True for a sniper rifle that is already zoomed (Fov not 90) with rounds in the clip; it
		/// selects between the two second-zoom sub-flags.
		/// </summary>
		public static bool isScdOpenAim(PlayerEntity player, BaseWeapon weapon)
		{//是否是开第二个瞄准镜
			if (weapon.Type != WeaponType.WEAPONTYPE_SNIPER_RIFLE)
				return false;
			if (player.Fov != 90 && weapon.Clip > 0)
				return true;
			return false;
		}

		/// <summary>
		/// Set by the confirm touch; the bag-switch branch later in the same call reads it and
		/// clears it on the PVE path.
		/// </summary>
		private bool pveChangeBagConfirm = false;

		/// <summary>
		/// Reads the touch state once, then checks many independent branches in sequence. Because
		/// &amp;&amp; binds tighter than ||, a form such as enableTouchUI &amp;&amp; touch
		/// &amp;&amp; FirstTouch || key lets the key act with the touch UI off. When several
		/// branches set cmd.Weapon, the last one run wins, and most touch branches require
		/// FirstTouch so they act once per press.
		/// </summary>
		public void ProcessUITouch(UserCmd cmd)
		{
			WindowsTouch lWindowsTouch = this.WindowsTouch;
			BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;
			PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
			if(entity == null)
				return;

			if (enableTouchUI)
			{
				// Touching place-C4 attacks if slot 5 is already in hand; otherwise it requests
				// slot 5 first.
				if (lWindowsTouch.IsTouchPlaceC4)
				{
					if (entity.CurrentWeapon == 5)
					{
						cmd.Buttons |= UserCmd.IN_ATTACK;
					}
					else
					{
						cmd.Weapon = 5;
					}
				}
			}

			// Each bag touch flag is consumed when read; if several are set at once, the highest
			// bag number wins.
			if (BagUI.Ins != null)
			{
				if (BagUI.Ins.IsTouchBag1)
				{
					BagUI.Ins.IsTouchBag1 = false;
					cmd.BagId = 1;
				}
				if (BagUI.Ins.IsTouchBag2)
				{
					BagUI.Ins.IsTouchBag2 = false;
					cmd.BagId = 2;
				}
				if (BagUI.Ins.IsTouchBag3)
				{
					BagUI.Ins.IsTouchBag3 = false;
					cmd.BagId = 3;
				}
				if (BagUI.Ins.IsTouchBag4)
				{
					BagUI.Ins.IsTouchBag4 = false;
					cmd.BagId = 4;
				}
			}

			if (enableTouchUI && lWindowsTouch.IsTouchFireButton)
			{
				// For far-range mech or hero careers with manual knife attack, the first frame of
				// a fire press toggles persistent mech auto-attack; attack is still held while
				// touched.
				if(BattleConfig.ManualKnifeAttack && lWindowsTouch.FirstTouch && (PlayerCareerConstant.isMechFar(MyPlayerManager.Instance.MyEntity.Career) || PlayerCareerConstant.IsHeroFar(MyPlayerManager.Instance.MyEntity.Career)))
				{
					MyPlayerManager.Instance.MechAutoAttack = !MyPlayerManager.Instance.MechAutoAttack;
				}
				cmd.Buttons |= UserCmd.IN_ATTACK;
			}

			if (enableTouchUI && lWindowsTouch.IsTouchSelectFirstWepn && lWindowsTouch.FirstTouch)
			{
				// ORs the slot onto cmd.Weapon, which yields the slot number when nothing was
				// requested yet (0 | 1 = 1). Pressing the slot already in hand moves on via
				// SelectNextWeapon. LastWeaponID keeps the slot being left for the switch-weapon
				// touch.
				cmd.Weapon |= 1;
				if(MyPlayerManager.Instance.MyEntity.CurrentWeapon == 1)
				{
					cmd.Weapon =  SelectNextWeapon(cmd.Weapon);
				}
				BattleConfig.LastWeaponID = entity.CurrentWeapon;
				ButtonUI.Ins.OnSelectFirstWepn();
			}
			else if (enableTouchUI && lWindowsTouch.IsTouchSelectScdWepn && lWindowsTouch.FirstTouch)
			{
				cmd.Weapon |= 2;
				if(MyPlayerManager.Instance.MyEntity.CurrentWeapon == 2)
				{
					cmd.Weapon =  SelectNextWeapon(cmd.Weapon);
				}
				BattleConfig.LastWeaponID = entity.CurrentWeapon;
				ButtonUI.Ins.OnSelectScdWepn();
			}
			else if (enableTouchUI && lWindowsTouch.IsTouchSelectThirdWepn && lWindowsTouch.FirstTouch)
			{
				cmd.Weapon |= 3;
				if(MyPlayerManager.Instance.MyEntity.CurrentWeapon == 3)
				{
					cmd.Weapon =  SelectNextWeapon(cmd.Weapon);
				}
				BattleConfig.LastWeaponID = entity.CurrentWeapon;
				ButtonUI.Ins.OnSelectThirdWepn();
			}

			if (enableTouchUI && lWindowsTouch.IsTouchPreciseFireButton)
			{
				if (weapon != null && weapon.HasPriciseMode)
				{
					if (!MyPlayerManager.Instance.PrecisionMode) MyPlayerManager.Instance.PrecisionMode = true;
					else cmd.Buttons |= UserCmd.IN_ATTACK;
				}
				else
				{
					if (NewBieScene.instance != null)
					{
						if (!MyPlayerManager.Instance.PrecisionMode) MyPlayerManager.Instance.PrecisionMode = true;
						else cmd.Buttons |= UserCmd.IN_ATTACK;
					}
				}
			}

			// Toggles between grenade slot 4 and slot 1: slot 4 is chosen only when it is not
			// already in hand and the bag holds it.
			if (enableTouchUI && lWindowsTouch.IsTouchGrenadeButton && lWindowsTouch.FirstTouch || Input.GetKeyDown(KeyCode.Alpha4))
			{
				int currentWeapon = MyPlayerManager.Instance.MyEntity.CurrentWeapon;
				if (currentWeapon != 4
					&& MyPlayerManager.Instance.CurrentBag != null
				    && MyPlayerManager.Instance.CurrentBag.GetWeapon(4) != null)
					cmd.Weapon = 4;
				else
					cmd.Weapon = 1;
			}

			if (Input.GetKeyDown(KeyCode.Alpha5))
			{
				int currentWeapon = MyPlayerManager.Instance.MyEntity.CurrentWeapon;
				if (currentWeapon != 5
					&& MyPlayerManager.Instance.CurrentBag != null
				    && MyPlayerManager.Instance.CurrentBag.GetWeapon(5) != null)
					cmd.Weapon = 5;
				else
					cmd.Weapon = 1;
			}

			if (Input.GetKeyDown(KeyCode.G))
			{
				BaseWeapon lCurWeapon = MyPlayerManager.Instance.CurrentWeapon;
				if (lCurWeapon != null)
				{
					cmd.Buttons |= UserCmd.IN_THEOWNWEP;
				}
			}

			// Revive is requested by the Y key or the first frame of the PVE relive touch.
			if (Input.GetKeyDown(KeyCode.Y) || (enableTouchUI && lWindowsTouch.IsTouchPveReliveButton && lWindowsTouch.FirstTouch))
			{
				cmd.Buttons |= UserCmd.IN_PVE_RELIVE;
			}

			if (enableTouchUI && lWindowsTouch.IsTouchBombButton && lWindowsTouch.FirstTouch)
			{
				cmd.Weapon = 4;
				BattleConfig.LastWeaponID = entity.CurrentWeapon;
			}

			// Returns to LastWeaponID when it names an existing slot other than the current one.
			// Otherwise it cycles with ChangeWeapon. Either way it records the slot being left, so
			// repeated presses alternate between two slots.
			if (enableTouchUI && lWindowsTouch.IsTouchSwitchWepn && lWindowsTouch.FirstTouch )
			{
				if(BattleConfig.LastWeaponID == -1 || (MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(BattleConfig.LastWeaponID) == null))
				{
					ChangeWeapon(cmd);
				}
				else if(BattleConfig.LastWeaponID != entity.CurrentWeapon)
				{
					cmd.Weapon = BattleConfig.LastWeaponID;
				}
				else
				{
					ChangeWeapon(cmd);
				}
				BattleConfig.LastWeaponID = entity.CurrentWeapon;
			}

			if (enableTouchUI && lWindowsTouch.IsTouchSwitchBagConfirm && lWindowsTouch.FirstTouch)
			{
				pveChangeBagConfirm = true;
			}

			// In PVE, bags cycle through the user's bag count, defaulting to 5 without user info:
			// bag 5 of 5 gives 5 % 5 + 1 = 1. If confirmation is required and not yet given, the
			// confirm panel is requested instead. Outside PVE the bag panel opens and LastWeaponID
			// is reset to -1.
			if (enableTouchUI && (lWindowsTouch.IsTouchSwitchBag && lWindowsTouch.FirstTouch) || Input.GetKeyDown(KeyCode.B) ||  pveChangeBagConfirm)
			{
				if (MyPlayerManager.Instance.CurrentBag != null)
				{
					if(MyPlayerManager.Instance.MyEntity.CanChangeBag)
					{
						if(Rule.isPve(BattleGameManager.Instance.RaceType))
						{
							if (!PVEUI.shouldConfirmChangeBag || pveChangeBagConfirm)
							{
								pveChangeBagConfirm = false;
								int bagCount = LobbyManager.Instance.userInfo != null ? LobbyManager.Instance.userInfo.bagBeanVec.Count : 5;
								int currentBag = MyPlayerManager.Instance.CurrentBag.BagID;
								int nextBagNo = currentBag % bagCount + 1;
								cmd.BagId = nextBagNo;
							}
							else
								EventManager.Instance.RaiseEvent("ShowPveChangeBagPanel",null);
						}
						else
						{
							BagUI.Ins.ShowBagPanel();
							BattleConfig.LastWeaponID = -1;
						}
					}
				}
				else
				{
					// Without a bag, the newbie scene hides its mask, requests slot 4 and resets
					// the tutorial bag mode.
					if (NewBieScene.instance != null)
					{
						EventManager.Instance.RaiseEvent("HideMask", null);
						cmd.Weapon = 4;
						NewBieScene.instance.buttonNewBieUI.currentbagMode = BagMode.Unkown;
					}
				}
			}

			if (enableTouchUI && lWindowsTouch.IsTouchFireButton)
			{
				if(isOpenAim(MyPlayerManager.Instance.MyEntity, MyPlayerManager.Instance.CurrentWeapon))
				{
					cmd.Buttons |= UserCmd.IN_PRIMARYFIRE;
				}
			}

			// Both zoom touches work only while already zoomed, and each adds its own sub-flag
			// next to IN_PRIMARYFIRE.
			if (enableTouchUI && lWindowsTouch.IsTouchTwoSizeButton && lWindowsTouch.FirstTouch)
			{
				if(isScdOpenAim(MyPlayerManager.Instance.MyEntity, MyPlayerManager.Instance.CurrentWeapon))
				{
					cmd.Buttons |= UserCmd.IN_PRIMARYFIRE | UserCmd.IN_PRIMARYFIRE_FIRST;
				}
			}

			if (enableTouchUI && lWindowsTouch.IsTouchCloseFireBtn && lWindowsTouch.FirstTouch)
			{
				if(isScdOpenAim(MyPlayerManager.Instance.MyEntity, MyPlayerManager.Instance.CurrentWeapon))
				{
					cmd.Buttons |= UserCmd.IN_PRIMARYFIRE | UserCmd.IN_PRIMARYFIRE_SECOND;
				}
			}

			if (enableTouchUI && (lWindowsTouch.IsTouchReloadButton && lWindowsTouch.FirstTouch) || Input.GetKeyDown(KeyCode.R))
				cmd.Buttons |= UserCmd.IN_RELOAD;

			// F also matches the two later skill branches, so one F press sets both IN_SKILLBTN1
			// and IN_SKILLBTN2 and raises SkillEvent.
			if (enableTouchUI && (lWindowsTouch.IsTouchSkillButton && lWindowsTouch.FirstTouch) || Input.GetKeyDown(KeyCode.F))
			{
				cmd.Buttons |= UserCmd.IN_SKILLBTN1;
				EventManager.Instance.RaiseEvent("SkillEvent", null);
			}

			if (enableTouchUI && lWindowsTouch.IsTouchJumpButton || Input.GetKey(KeyCode.Space))
				cmd.Buttons |= UserCmd.IN_JUMP;

			if (Input.GetKey(KeyCode.LeftShift) || MyPlayerManager.Instance.AutoSquatMode)
				cmd.Buttons |= UserCmd.IN_DUCK;

			// E held, or any of the three auto-become-hero flags, sets IN_SCRIPT0 and raises both
			// transform events. The flags are cleared here, so the automatic path fires once per
			// setting.
			if (enableTouchUI && lWindowsTouch.IsTouchDemolitionButton || Input.GetKey(KeyCode.E)
			    || BigHeadUI.isAutoBecomeHero || BattleSceneUI_BIO.isAutoBecomeHero
				|| BattleSceneUI_FinalBio.isAutoBecomeHero)
			{
				cmd.Buttons |= UserCmd.IN_SCRIPT0;
				EventManager.Instance.RaiseEvent("ChangeToHero", null);
				EventManager.Instance.RaiseEvent("ChangeToMother", null);
				BigHeadUI.isAutoBecomeHero = false;
				BattleSceneUI_BIO.isAutoBecomeHero = false;
				BattleSceneUI_FinalBio.isAutoBecomeHero = false;
			}

			if (enableTouchUI && lWindowsTouch.IsTouchAddClipButton && lWindowsTouch.FirstTouch || Input.GetKeyDown(KeyCode.E))
			{
				cmd.Buttons |= UserCmd.IN_SCRIPT0;
			}

			//pev按钮技能
			if (enableTouchUI && lWindowsTouch.IsTouchPveSkillButton && lWindowsTouch.FirstTouch || Input.GetKeyDown(KeyCode.F))
			{
				cmd.Buttons |= UserCmd.IN_SKILLBTN1;
			}

			if (enableTouchUI && lWindowsTouch.IsTouchRpkHeroSkillButton && lWindowsTouch.FirstTouch || Input.GetKeyDown(KeyCode.F))
			{
				cmd.Buttons |= UserCmd.IN_SKILLBTN2;
			}

			if (enableTouchUI && lWindowsTouch.IsTouchSandanHeroSkillBtn)
			{
				cmd.Buttons |= UserCmd.IN_SKILLBTN2;
			}

			// Number keys set the slot directly, overwriting any touch-based choice made above.
			// When RaceType is 14, keys 2 and 3 also raise the queen and death-ray selection
			// events.
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				cmd.Weapon = 1;
				EventManager.Instance.RaiseEvent("EndChangeZombi", null);
				EventManager.Instance.RaiseEvent("EndChangeHero", null);
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				cmd.Weapon = 2;
				EventManager.Instance.RaiseEvent("EndChangeZombi", null);
				EventManager.Instance.RaiseEvent("EndChangeHero", null);
				//女生王权模式
				if (BattleGameManager.Instance != null && BattleGameManager.Instance.RaceType == 14)
				{
					EventManager.Instance.RaiseEvent("SelectQueen", null);
				}
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				cmd.Weapon = 3;
				EventManager.Instance.RaiseEvent("EndChangeZombi", null);
				//女生死亡射线模式
				if (BattleGameManager.Instance != null && BattleGameManager.Instance.RaceType == 14)
				{
					EventManager.Instance.RaiseEvent("SelectDeath_Ray", null);
				}
			}
			// Repeats the Alpha4 toggle above with the same result, also raising EndChangeZombi.
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				cmd.Weapon = (MyPlayerManager.Instance.MyEntity.CurrentWeapon != 4 && MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(4) != null) ? 4 : 1;
				EventManager.Instance.RaiseEvent("EndChangeZombi", null);
			}

			// Unlike most touch branches, this one and the knife, relive and squat toggles below
			// do not depend on enableTouchUI.
			if (lWindowsTouch.IsTouchBayonetButton && lWindowsTouch.FirstTouch)
			{
				cmd.Buttons |= UserCmd.IN_PRIMARYFIRE;
			}
			
			if(!ClientEntityManager.Instance.isObserver)
			{
				if (lWindowsTouch.IsTouchKnifeButton && lWindowsTouch.FirstTouch)
				{
					// With manual knife attack, the knife touches toggle persistent auto modes;
					// otherwise they attack only on the first frame.
					if(BattleConfig.ManualKnifeAttack)
					{
						MyPlayerManager.Instance.AutoFireMode = !MyPlayerManager.Instance.AutoFireMode;
					}
					else
					{
						cmd.Buttons |= UserCmd.IN_ATTACK;
					}
				}
				if (lWindowsTouch.IsTouchSecondaryKnifeButton && lWindowsTouch.FirstTouch)
				{
					if(BattleConfig.ManualKnifeAttack)
					{
						MyPlayerManager.Instance.AutoSecondFireMode = !MyPlayerManager.Instance.AutoSecondFireMode;
					}
					else
					{
						cmd.Buttons |= UserCmd.IN_ATTACK;
					}
				}
				if (lWindowsTouch.IsTouchReliveButton && lWindowsTouch.FirstTouch)
					MyPlayerManager.Instance.AutoReliveMode = !MyPlayerManager.Instance.AutoReliveMode;
				if (lWindowsTouch.IsTouchSquatButton && lWindowsTouch.FirstTouch)
					MyPlayerManager.Instance.AutoSquatMode = !MyPlayerManager.Instance.AutoSquatMode;

				// Persistent modes keep adding their buttons on every call until toggled off,
				// whether or not anything is pressed.
				if(MyPlayerManager.Instance.MechAutoAttack && !ClientEntityManager.Instance.isObserver)
				{
					cmd.Buttons |= UserCmd.IN_ATTACK;
				}
				if (MyPlayerManager.Instance.AutoFireMode && !ClientEntityManager.Instance.isObserver)
					cmd.Buttons |= UserCmd.IN_ATTACK;
				if (MyPlayerManager.Instance.AutoSecondFireMode)
					cmd.Buttons |= UserCmd.IN_PRIMARYFIRE;
			}

			// Checked outside the observer guard, so auto-relive keeps sending IN_SCRIPT0 every
			// call while on.
			if (MyPlayerManager.Instance.AutoReliveMode)
				cmd.Buttons |= UserCmd.IN_SCRIPT0;

			if (enableTouchUI &&( (lWindowsTouch.IsTouchThrownButton || lWindowsTouch.IsTouchChangeWeaponButton)
			    && lWindowsTouch.FirstTouch))
			{
				EventManager.Instance.RaiseEvent("ThrowWeapon", null);
				cmd.Buttons |= UserCmd.IN_THEOWNWEP;
			}

			if (enableTouchUI && lWindowsTouch.IsTouchThrownC4 && lWindowsTouch.FirstTouch)
			{
				if (entity.CurrentWeapon == 5)
				{
					cmd.Buttons |= UserCmd.IN_THEOWNWEP;
				}
			}
				
			// From slot 5, picks the first slot from 1 upward that holds a weapon, passing over
			// slot 4 when its clip is empty; from any other slot it requests slot 5.
			if (enableTouchUI && (lWindowsTouch.IsTouchC4Button && lWindowsTouch.FirstTouch))
			{
				if (MyPlayerManager.Instance.MyEntity != null)
				{
					int currentWeaponNo = MyPlayerManager.Instance.MyEntity.CurrentWeapon;
					if (currentWeaponNo == 5)
					{
						int nextWeaponNo = 1;
						while (MyPlayerManager.Instance.CurrentBag.GetWeapon(nextWeaponNo) == null || nextWeaponNo == 4 && MyPlayerManager.Instance.CurrentBag.GetWeapon(nextWeaponNo).Clip == 0)
						{
							nextWeaponNo = nextWeaponNo % 4 + 1;
							if (nextWeaponNo == currentWeaponNo) 
							{
								break;
							}
						}
						cmd.Weapon = nextWeaponNo;
					}
					else
					{
						cmd.Weapon = 5;
					}
				}
			}
			// Selection-panel touches set the slot and hide the panel in either gun-king mode;
			// slot 6 hides it only in the group mode.
			if (enableTouchUI && (lWindowsTouch.IsTouchSltWepn1 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 1;
				
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
				}
                if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                {
                    EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
                }
            }
			if (enableTouchUI && (lWindowsTouch.IsTouchSltWepn2 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 2;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
				}
                if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                {
                    EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
                }
            }
			if (enableTouchUI && (lWindowsTouch.IsTouchSltWepn3 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 3;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
				}
                if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                {
                    EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
                }
            }
			if (enableTouchUI && (lWindowsTouch.IsTouchSltWepn4 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 4;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
				}
                if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                {
                    EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
                }
            }
			if (enableTouchUI && (lWindowsTouch.IsTouchSltWepn5 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 5;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
				}
                if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                {
                    EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
                }
            }
			if (enableTouchUI && (lWindowsTouch.IsTouchSltWepn6 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 6;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent("HideSelectWeaponPanel", null);
				}
			}

			if (enableTouchUI && (lWindowsTouch.IsTouchChangeDoun1 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 1;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchChangeDoun2 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 2;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchChangeDoun3 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 3;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchChangeDoun4 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 4;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchChangeHero1 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 1;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchChangeHero2 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 2;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchChangeWomanHero1 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 1;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchChangeWomanHero2 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 2;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchSelectQueen1 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 3;
				EventManager.Instance.RaiseEvent("SelectQueen", null);
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchSelectQueen2 && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 2;
				EventManager.Instance.RaiseEvent("SelectDeath_Ray", null);
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchSelectNearWeapon && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 3;
			}
			if (enableTouchUI && (lWindowsTouch.IsTouchSelectFarWeapon && lWindowsTouch.FirstTouch))
			{
				cmd.Weapon = 2;
			}
			// One-shot request from the battle manager, consumed here, to switch to slot 3.
			if (BattleGameManager.Instance.ChangeKnife)
			{
				BattleGameManager.Instance.ChangeKnife = false;
				cmd.Weapon = 3;
			}
			if (enableTouchUI && lWindowsTouch.IsTouchGoodGame)
			{
				cmd.Buttons |= UserCmd.IN_GOODGAME;
			}


			// Passes the touched UI element's name with the event so listeners can tell which
			// sound button fired.
			if (enableTouchUI && (lWindowsTouch.IsTouchTacticsSoundButton && lWindowsTouch.FirstTouch) || Input.GetKeyDown(KeyCode.U))
			{
				cmd.Buttons |= UserCmd.IN_TACTICSSOUND;
				EventManager.Instance.RaiseEvent("ClickTacticsSoundButton", lWindowsTouch.TouchUIName);
			}
		}

		/// <summary>
		/// Cycles through slots 1 to 3 after current, skipping slots the bag lacks, and stops on
		/// returning to current or after one full lap. Example: current 1 with slot 2 empty and
		/// slot 3 present returns 3. Without a bag it returns current % 3 + 1 unchecked.
		/// </summary>
		private int SelectNextWeapon(int current)
		{
			int next = current % 3 + 1;
			while(next != current
				&& MyPlayerManager.Instance.CurrentBag != null
			    && MyPlayerManager.Instance.CurrentBag.GetWeapon(next) == null)
			{
				next = next % 3 + 1;
				if (next == current % 3 + 1) break;
				
			}
			
			return next;
		}

		/// <summary>
		/// Next slot: 4 goes to 1, and any other goes to current % 3 + 1 (1→2, 2→3, 3→1). Empty
		/// slots are then skipped until the search returns to the current or starting slot. In bomb
		/// sub-race modes, slots 3 and 4 swap with each other regardless of that search.
		/// </summary>
		private void ChangeWeapon(UserCmd cmd)
		{
			int currenWeapon = MyPlayerManager.Instance.MyEntity.CurrentWeapon;
			int nextWeaponNo = currenWeapon;
			if(currenWeapon == 4)
			{
				nextWeaponNo = 1;
			}
			else
				nextWeaponNo = currenWeapon % 3 + 1;
			
			if(MyPlayerManager.Instance.CurrentBag == null)
			{
				if (NewBieScene.instance != null)
				{
					EventManager.Instance.RaiseEvent("HideMask", null);
					nextWeaponNo = 4;
					NewBieScene.instance.buttonNewBieUI.currentbagMode = BagMode.Unkown;
				}
			}
			else
			{
				int firstWeaponNo = nextWeaponNo;
				while (MyPlayerManager.Instance.CurrentBag.GetWeapon(nextWeaponNo) == null) {
					nextWeaponNo = nextWeaponNo % 3 + 1;
					if (nextWeaponNo == currenWeapon || nextWeaponNo == firstWeaponNo) {
						break;
					}
				}
			}
			if (Rule.SubRaceTypeIsBombMode(BattleGameManager.Instance.SubRaceType))
			{
				if (currenWeapon == 3)
				{
					nextWeaponNo = 4;
				}
				else if (currenWeapon == 4)
				{
					nextWeaponNo = 3;
				}
			}

			cmd.Weapon = nextWeaponNo;
		}
	}


}
