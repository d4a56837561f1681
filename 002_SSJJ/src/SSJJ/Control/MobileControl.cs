/*
 * Turns mobile touch input into a UserCmd each frame, covering movement, camera turning, firing,
 * weapon and bag switching. CreateUserCmd is the entry point. It copies the current camera angles,
 * applies pending one-shot flags, then walks every active touch. Right-half touches turn the
 * camera, left-half touches move, and UI touches go to ProcessUITouch or the tutorial handler.
 * Each finger is tracked by fingerId in the touchs table, so FirstTouch lets buttons act once per
 * press. After the touches, persistent auto modes toggled by buttons add their bits, the final
 * angles are cached and OnDealUserCmd receives the finished command.
 */
using System;
using UnityEngine;
using System.Collections;
using SSJJ.Data;

using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Pve;

namespace SSJJ.Control
{
	public class MobileControl : IControl
	{
		/// <summary>
		/// Maps a Unity fingerId to its MobileTouch. getMobileTouch adds an entry the first time a
		/// finger is seen, CreateUserCmd removes it when the touch ends or is canceled, and Reset
		/// clears every entry.
		/// </summary>
		public Hashtable touchs = new Hashtable();
		
		public const int MOVE_DEG_TOLERENT = 30;

		/// <summary>
		/// Records how the scope was last closed. Initiative is set by the close-attack button.
		/// While it holds, isOpenAim refuses to reopen the scope and the next fire-button release
		/// only sets it back to Passive instead of firing.
		/// </summary>
		private enum CloseType { Initiative, Passive };

		/// <summary>
		/// Pixel offset from where the move touch began to where it is now. It is zeroed when no
		/// direction is active, and JoystickVector scales it for the icon.
		/// </summary>
		private Vector2 joystickPosition = Vector2.zero;
		private Vector2 joystickVector=Vector2.zero;
		/// <summary>
		/// Screen position where the current move touch began, used as the joystick centre.
		/// </summary>
		private Vector2 joystickPos = Vector2.zero;//新摇杆位置
		private bool showJoystick = false;
        private bool pveChangeBagConfirm = false;

		/// <summary>
		/// Scale for JoystickVector. An offset of 54 pixels on a 1080-wide screen gives 54 * 20 /
		/// 1080 = 1.0.
		/// </summary>
		private float SensitiveFactor = 20f;

		public event Action<UserCmd> OnDealUserCmd;

		/// <summary>
		/// Field-of-view values in degrees. isOpenAim and isScdOpenAim treat a Fov equal to V_ANGLE
		/// as the unzoomed view. ProcessRotateTouch divides a zoomed Fov by H_ANGLE to slow
		/// turning.
		/// </summary>
		public const int H_ANGLE = 120;
		public const int V_ANGLE = 90;
		public const int AWP_H_ANGLE = 40;
		public const int AWP_V_ANGLE = 30;

		private CloseType closeType = CloseType.Passive;

		bool duck = false;

		public bool ShowJoystick
		{
			get
			{
                return true;
			}
		}

		public Vector2 JoystickPos//新摇杆的位置
		{
			get 
			{
				return joystickPos;
			}
		}
		
		/// <summary>
		/// Camera angles of the last command built with control enabled, held in the command's
		/// units of hundredths of a degree.
		/// </summary>
		private double yaw;
		private double pitch;
		
		public double Yaw
		{
			get
			{
				return yaw;
			}
		}
		
		public double Pitch
		{
			get
			{
				return pitch;
			}
		}

		public Vector2 JoystickVector
		{
			get
			{
                //由于摇杆顺滑处理，摇杆输入值改到真正需要摇杆输入值的地方，也就是处理角色相对摇杆输入处理。这个get作用域变更，属于摇杆图标显示。
                joystickVector = joystickPosition * SensitiveFactor / Screen.width;
				return joystickVector;
			}
		}

		private Vector2 fireVector;
		private Vector2 firePos;
		private Vector2 Velocity;

		/// <summary>
		/// fireVector is the drag of the fire-button finger from its start, in pixels, and it
		/// decays every frame. FireVector scales it by 8 / Screen.width, so a 135-pixel drag on a
		/// 1080-wide screen gives 1.0.
		/// </summary>
		public Vector2 FireVector { get { return fireVector * 8f / Screen.width; } }
		public Vector2 FirePos { get { return firePos; } }


   

		/// <summary>
		/// Returns the tracked state for a finger and creates it on the finger's first frame.
		/// FirstTouch is true only on that first frame and false on every later one. Many button
		/// handlers test it so that a toggle flips once per press rather than once per frame held.
		/// </summary>
		private MobileTouch getMobileTouch(Touch touch)
		{
			MobileTouch mTouch = touchs[touch.fingerId] as MobileTouch;
			if (mTouch == null)
			{
				mTouch=new MobileTouch(touch);
				touchs[touch.fingerId]=mTouch;
				mTouch.FirstTouch=true;
			}
			else
			{
				mTouch.FirstTouch=false;
			}
			return mTouch;
		}
		/// <summary>
		/// After Reset, a finger that is still down counts as new again, with FirstTouch set, once
		/// control resumes.
		/// </summary>
		public void Reset()
		{
			touchs.Clear();
		}

        DateTime FireTime;

		/// <summary>
		/// True only for a WPN_Foot weapon with rounds in the clip, while the player is at the
		/// unzoomed Fov and the scope was not just closed by the close-attack button. In that case
		/// a fire press sends ATTACK2 to open the scope instead of firing.
		/// </summary>
		bool isOpenAim(PlayerEntity player, BaseWeapon weapon)
		{
			if (player == null || weapon == null)
				return false;

			if (weapon.Type != (int)WeaponClass.WPN_Foot)
				return false;

			if (player.Fov == MobileControl.V_ANGLE && weapon.Clip>0 && closeType != MobileControl.CloseType.Initiative)
				return true;

			return false;
		}

		/// <summary>
		/// True for a WPN_Foot weapon with rounds in the clip while the Fov differs from V_ANGLE,
		/// meaning already zoomed. It gates the two-size and close-attack buttons.
		/// </summary>
		bool isScdOpenAim(PlayerEntity player, BaseWeapon weapon)
		{

			if (weapon.Type != (int)WeaponClass.WPN_Foot)
				return false;

			if (player.Fov !=MobileControl.V_ANGLE && weapon.Clip>0)
			{
				return true;
			}

			return false;
		}

		public void CreateUserCmd(UserCmd cmd)
		{
			if (!ControlManager.Instance.ControlEnabled)
            {
                Reset();
				cmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;
				cmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
				return;
            }
            
            // Yaw and Pitch are sent as hundredths of a degree. Both are copied on every path,
            // above too when control is disabled, so a command always carries the current camera
            // angles. A touch that turns the camera overwrites them later in the frame.
            cmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;
            cmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
			// Halves fireVector every call, so without a fresh fire-button drag it shrinks 100,
			// 50, 25 and so on toward zero.
			fireVector = Vector2.Lerp(fireVector, Vector2.zero, 0.5f);

			PlayerEntity player = MyPlayerManager.Instance.MyEntity;
			BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;

			float hFov = player != null ? player.Fov / 90f : 1f;

			//预处理B
			if(BattleGameManager.Instance.weaponChange == true)
			{
				if(MyPlayerManager.Instance.CurrentWeapon!=null && !MyPlayerManager.Instance.CurrentWeapon.canBeChange() && MyPlayerManager.Instance.CurrentBag!=null)
				{
					int start=(int)WeaponClass.WPN_Throw;
					int id=start%4+1;
					while(MyPlayerManager.Instance.CurrentBag.GetWeapon(id) == null ||(id != (int)WeaponClass.WPN_Stand && MyPlayerManager.Instance.CurrentBag.GetWeapon(id).Clip == 0))
					{
						id=(id)%4+1;
						if(id == start)
							break;
					}
					cmd.Weapon = id;
					BattleGameManager.Instance.weaponChange = false;
				}
			}
			//预处理E

            if (ControlManager.Instance.obtainClip == true) {
				ControlManager.Instance.obtainClip = false;
				int start = MyPlayerManager.Instance.MyEntity.CurrentWeapon;
				int id = (int)WeaponClass.WPN_Primary;
				if (start == (int)WeaponClass.WPN_Secondary && MyPlayerManager.Instance.CurrentBag != null) {
					while (MyPlayerManager.Instance.CurrentBag.GetWeapon (id) == null || (id != (int)WeaponClass.WPN_Stand && MyPlayerManager.Instance.CurrentBag.GetWeapon (id).Clip == 0)) {
						id = (id) % 4 + 1;
						if (id == start)
							break;
					}
					cmd.Weapon = id;
				}
			}
			// In auto-fire mode, AutoSelectWeapon may swap away from an emptied gun every frame.
			// Queen careers are excluded.
			if (BattleGameManager.Instance.IsAutoFireMode && BattleConfig.AutoFire) {
                if (MyPlayerManager.Instance.CurrentWeapon != null && !PlayerCareerConstant.isQueen(MyPlayerManager.Instance.MyEntity.Career))
                {
                    AutoSelectWeapon(cmd);
                }
			}



			// Handles every active touch in turn. The handlers write into the same cmd, so bits
			// from different fingers accumulate, and a later finger's weapon choice replaces an
			// earlier one.
			for (int i = 0; i<Input.touchCount; i++)
			{
				Touch touch=Input.GetTouch(i);


				MobileTouch mTouch=getMobileTouch(touch);

				// This check sits inside the loop, so with four or more fingers Show is called
				// once per touch in that frame.
				if (Input.touchCount > 3)
				{
					if (TestSettingUI.Ins != null)
					{
						TestSettingUI.Ins.Show();
					}
				}

				// In follow mode, a right-half finger held still for longer than 400 units of
				// TouchTime is marked as the follow-mode fire button, if that button is active.
				// The UI branch below then handles it in the same frame, and the camera is still
				// turned by the same finger.
				if (mTouch.InRightScreen)
				{
					if (BattleConfig.ButtonFollowMode && NewBieScene.instance == null && !MyPlayerManager.Instance.PrecisionMode
                        && BeginFire(mTouch, 400)
					)
					{
						if (ButtonUI.Ins.ButtonFire.gameObject.activeSelf)
						{
							mTouch.IsTouchUI = true;
							mTouch.TouchUIName = "FireButton_FollowMode";
						}
					}

					ProcessRotateTouch(mTouch, touch, player, cmd);
				}
				else if (mTouch.InLeftScreen)
				{
					ProcessMoveTouch(mTouch, touch, cmd);
				}

				// UI touches go to the tutorial handler while NewBieController3 exists, and to the
				// full handler otherwise.
				if (mTouch.IsTouchUI)
				{
					if (NewBieController3.Instance != null)
					{
						ProcessNewBieUITouch(mTouch, touch, cmd, player);
					}
					else
					{
						ProcessUITouch(mTouch, touch, cmd, player, weapon);
					}
				}

                // The handlers above read this touch's stored positions and flags before they are
                // refreshed for the frame.
                mTouch.Update(touch);

                // Dropping finished touches means a reused fingerId starts fresh, with FirstTouch
                // set again.
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    touchs.Remove(touch.fingerId);
			}

			//BigHeadUI自动转C
			if (BigHeadUI.isAutoBecomeHero || BattleSceneUI_BIO.isAutoBecomeHero || BattleSceneUI_FinalBio.isAutoBecomeHero) {
				cmd.Buttons |= 2048;
				EventManager.Instance.RaiseEvent ("ChangeToHero", null);
				EventManager.Instance.RaiseEvent ("ChangeToMother", null);
				BigHeadUI.isAutoBecomeHero = false;
				BattleSceneUI_BIO.isAutoBecomeHero = false;
				BattleSceneUI_FinalBio.isAutoBecomeHero = false;
			}

			// Auto-aim hooks run after touch processing, so they receive the command with this
			// frame's touch input already in it.
			if (BattleConfig.AutoAdsorb) {
				AutoAimManager.Ins.Update (cmd);
            }

			if (NewBieController3.Instance != null) {
				NewBieController3.Instance.NewBieAutoAbsorb (cmd);
			}
            if(PveCharacterController.instance!=null)
            {
                if (BattleConfig.AutoAdsorb)
                {
                    PveCharacterController.instance.AutoAbsorb(cmd);
                }

                //处理自动射击
                if (PveCharacterController.instance.IsAutoFire && MyPlayerManager.Instance.CurrentWeapon != null && (cmd.Buttons & (int)ButtonFlags.BTN_ATTACK2) <= 0)
                {
                    if (MyPlayerManager.Instance.CurrentWeapon.WeaponName.Equals("slingshot") || MyPlayerManager.Instance.CurrentWeapon.WeaponName.Equals("slingshot_g")) {
                        if (MyPlayerManager.Instance.CurrentWeapon.IsChargeDone(MyPlayerManager.Instance.MyEntity)) {
                            cmd.Buttons &= ~(int)ButtonFlags.BTN_ATTACK;
                        }
                        else {
                            cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
                        }
                    } else {
                        cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
                    }

                    MyPlayerManager.Instance.CurrentWeapon.AutoFire(cmd);
                }
            }


            // Observers skip this block. The toggles flipped by single taps in ProcessUITouch
            // (squat, fire, second fire, relive, mech attack) are turned into held buttons on
            // every frame here, so one tap keeps a button down until the next tap.
            if (!ClientEntityManager.Instance.isObserver)
            {
                if (MyPlayerManager.Instance.AutoSquatMode) cmd.Buttons |= (int)ButtonFlags.BTN_DUCK;

                if (MyPlayerManager.Instance.MechAutoAttack && !ClientEntityManager.Instance.isObserver)
                {
                    cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
                }


                if (MyPlayerManager.Instance.AutoFireMode) cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;

                if (MyPlayerManager.Instance.AutoSecondFireMode) cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK2;

                if (MyPlayerManager.Instance.AutoReliveMode) cmd.Buttons |= (int)ButtonFlags.BTN_USE;

                // First-person auto-fire follows the same charge rule for every weapon: ATTACK
                // stays held until IsChargeDone, then it is cleared. When this auto-fire does not
                // apply, FireTime is refreshed.
                if (RenderManager.Instance.FirstPerson.IsAutoFire && !MyPlayerManager.Instance.isObserver && MyPlayerManager.Instance.CurrentWeapon != null  && (cmd.Buttons & (int)ButtonFlags.BTN_ATTACK2) <=0)
                {
                    if (MyPlayerManager.Instance.CurrentWeapon.IsChargeDone(MyPlayerManager.Instance.MyEntity))
                    {
                        cmd.Buttons &= ~(int)ButtonFlags.BTN_ATTACK;
                    }
                    else
                    {
                        cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
                    }

                    MyPlayerManager.Instance.CurrentWeapon.AutoFire(cmd);
                }
                else
                {
                    FireTime = DateTime.Now;
                }

                // One-shot request to draw the melee slot. It overrides any weapon chosen earlier
                // this frame.
                if (BattleGameManager.Instance.ChangeKnife)
                {
                    BattleGameManager.Instance.ChangeKnife = false;
                    cmd.Weapon = (int)WeaponClass.WPN_Stand;
                }

                // The weapon bar is told the final weapon choice after every override above.
                if (ButtonUI.Ins != null)
                {
                    ButtonUI.Ins.SelectWepon(cmd.Weapon);
                }
            }

            // Cached only after every step that may alter the angles, so Yaw and Pitch report what
            // was actually sent.
            yaw = cmd.CameraYaw;
            pitch = cmd.CameraPitch;

            // Subscribers receive the finished command as the last step of the frame.
            if (OnDealUserCmd != null)
            {
                OnDealUserCmd(cmd);
                
            }
		}

		// 处理UI触碰
		public void ProcessUITouch(MobileTouch mTouch, Touch touch, UserCmd cmd, PlayerEntity player, BaseWeapon weapon)
		{
            // Reads which control this touch hit from mTouch's flags. It ORs button bits into cmd
            // or sets cmd.Weapon and cmd.BagId. The blocks run in order, so a later match replaces
            // an earlier cmd.Weapon. Some controls act only on FirstTouch (once per press), some
            // on TouchPhase.Ended (on release), and some (reload, fire, fly, skill) on every frame
            // the finger is held.
            if (player == null)
                return;

            if (MyPlayerManager.Instance.MyEntity == null)
                return;

            if (mTouch == null)
                return;
			
			if (cmd == null)
				return;

			if (!mTouch.IsTouchUI)
				return;

			
			// Each bag tap flag is consumed and cleared. If several are set in the same frame, the
			// highest bag id wins.
			if (BagUI.Ins!=null)
			{
				if (BagUI.Ins.IsTouchBag1)
				{
					BagUI.Ins.IsTouchBag1=false;
					cmd.BagId=1;
				}
				
				if (BagUI.Ins.IsTouchBag2)
				{
					BagUI.Ins.IsTouchBag2=false;
					cmd.BagId=2;
				}
				
				if (BagUI.Ins.IsTouchBag3)
				{
					BagUI.Ins.IsTouchBag3=false;
					cmd.BagId=3;
				}
				if (BagUI.Ins.IsTouchBag4)
				{
					BagUI.Ins.IsTouchBag4=false;
					cmd.BagId=4;
				}
			}


			// The slot buttons act on release and store the slot being left in LastWeaponID for
			// the switch button. Tapping the slot already held moves on through SelectNextWeapon.
			if (mTouch.IsTouchSelectFirstWepn && touch.phase == TouchPhase.Ended)
			{
				BattleConfig.LastWeaponID = player.CurrentWeapon;
				cmd.Weapon|=(int)WeaponClass.WPN_Primary;

				if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == (int)WeaponClass.WPN_Primary)
				{
					cmd.Weapon = SelectNextWeapon (cmd.Weapon);
				}

                if (ButtonUI.Ins != null) ButtonUI.Ins.OnSelectFirstWepn();
            }
            else if (mTouch.IsTouchSelectScdWepn && touch.phase == TouchPhase.Ended)
            {
                BattleConfig.LastWeaponID = player.CurrentWeapon;
                cmd.Weapon|=(int)WeaponClass.WPN_Secondary;

				if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == (int)WeaponClass.WPN_Secondary)
				{
					cmd.Weapon = SelectNextWeapon (cmd.Weapon);
				}

                if (ButtonUI.Ins != null) ButtonUI.Ins.OnSelectScdWepn();
            }
            else if (mTouch.IsTouchSelectThirdWepn && touch.phase == TouchPhase.Ended)
			{
                cmd.Weapon|=(int)WeaponClass.WPN_Stand;

				if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == (int)WeaponClass.WPN_Stand)
				{
					cmd.Weapon = SelectNextWeapon (cmd.Weapon);
				}

				BattleConfig.LastWeaponID = player.CurrentWeapon;
                if (ButtonUI.Ins != null) ButtonUI.Ins.OnSelectThirdWepn();
			}
            // Reload is held for every frame the finger stays on the button.
            if (mTouch.IsTouchReloadButton) cmd.Buttons |= (int)ButtonFlags.BTN_RELOAD;

			// First press while not holding the bomb switches to it; pressing while it is held
			// sends ATTACK.
			if (mTouch.IsTouchPlaceC4)
			{
				if(player.CurrentWeapon==(int)WeaponClass.WPN_Bomb)
				{
					cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
				}
				else
				{
					cmd.Weapon=(int)WeaponClass.WPN_Bomb;
				}
			}

            // The fire button's drag offset is recorded every held frame and feeds FireVector.
            if (mTouch.IsTouchFireButton || mTouch.IsTouchObserverChangeButton)
			{
                if (mTouch.IsTouchFireButton)
                {
                    fireVector.x = touch.position.x - mTouch.BeginPosition.x;
                    fireVector.y = touch.position.y - mTouch.BeginPosition.y;
                }

                // For far mech or far hero careers with manual knife attack, the first frame of a
                // fire press flips MechAutoAttack. CreateUserCmd then applies that flag every
                // frame.
                if (BattleConfig.ManualKnifeAttack && mTouch.FirstTouch && (PlayerCareerConstant.isMechFar(MyPlayerManager.Instance.MyEntity.Career) || PlayerCareerConstant.IsHeroFar(MyPlayerManager.Instance.MyEntity.Career)))
                {
                    MyPlayerManager.Instance.MechAutoAttack = !MyPlayerManager.Instance.MechAutoAttack;
                }

				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType) || Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
				// In the tutorial scene with no weapon, the fire button just attacks.
				if(NewBieScene.instance!=null&&weapon==null)
				{
					cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
				}
				else
				{
					// Scoped WPN_Foot weapons. While isOpenAim holds, each held frame sends
					// ATTACK2 to open the scope. Once zoomed, releasing the button fires, unless
					// the scope was closed by close-attack; then the release only resets closeType
					// to Passive. Example: press at Fov 90 with clip 5 sends ATTACK2, the zoom
					// changes the Fov, and the release sends ATTACK.
					if(weapon!=null && weapon.Type==(int)WeaponClass.WPN_Foot)
					{
						if (isOpenAim(player, weapon))
						{
							cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK2;
						}
						else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
							// 关闭狙击镜
							if (closeType == CloseType.Passive)
							{
								cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
							}
							
							closeType = CloseType.Passive;
						}
					}
					else
					{
						// Any other weapon leaves precision mode and fires on every frame the
						// button is held.
						MyPlayerManager.Instance.PrecisionMode = false;
						cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
					}
				}
			}

			// On release, the two-size bit is sent only while already zoomed with rounds in the
			// clip.
			if (mTouch.IsTouchTwoSizeButton && touch.phase == TouchPhase.Ended)
			{
				if (weapon!=null && isScdOpenAim (player, weapon))
				{
					cmd.Buttons |= (int)ButtonFlags.BTN_TWOSIZE;
				}


			}

			// On release while zoomed, this marks the scope as closed by the player, which
			// suppresses the next fire-on-release.
			if (mTouch.IsTouchCloseAttackBtn && touch.phase == TouchPhase.Ended)
			{
				if (weapon!=null && isScdOpenAim(player, weapon))
				{
					closeType = CloseType.Initiative;
					cmd.Buttons|=(int)ButtonFlags.BTN_CLOSE_ATTACK;
				}
			}
				
			// In the tutorial scene without a weapon, this branch returns from the method. Every
			// handler below is then skipped for this touch in this frame.
			if (mTouch.IsTouchPreciseFireButton)
			{
				if(NewBieScene.instance!=null&&weapon==null)
				{
					if (MyPlayerManager.Instance.PrecisionMode == false && mTouch.FirstTouch && mTouch.TouchUIName.Equals("FireButtonPrecise_Aim"))
						MyPlayerManager.Instance.PrecisionMode = true;

					if(mTouch.TouchUIName.Equals("FireButtonPrecise_Fire"))
					{
						cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
					}
					return;
				}

				if(weapon!=null && weapon.Type==(int)WeaponClass.WPN_Foot)
				{
					if (isOpenAim(player, weapon))
						cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK2;
					else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
				}
				else
				{
					// Non-scoped weapons that have a precise mode. The first press enters
					// precision mode and marks this touch, and that touch fires only once
					// IsPrecisionZoomComplete is true. If precision mode is already on, the press
					// fires immediately. Weapons without the mode fire directly.
					if (!mTouch.IsActivePreciseMode)
					{
						if ( weapon!= null && weapon.HasPriciseMode)
						{
							if (MyPlayerManager.Instance.PrecisionMode == false)
							{
								MyPlayerManager.Instance.PrecisionMode = true;
								mTouch.IsActivePreciseMode = true;
							}
							else
								cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
						}
						else
							cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
					}
					else if (mTouch.IsActivePreciseMode)
					{
						if(MyPlayerManager.Instance.IsPrecisionZoomComplete)
							cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
					}
				}
			}

			if( mTouch.IsTouchBayonetButton && mTouch.FirstTouch )
			{
				cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK2;
			}

            // Toggles back to the previous slot. Example: holding slot 1 with LastWeaponID 2 sends
            // 2 and stores 1, so the next tap returns to 1. If there is no previous slot (-1), the
            // bag lacks it, or it equals the current slot, ChangeWeapon cycles instead.
            if (mTouch.IsTouchSwitchWepn && mTouch.FirstTouch)
			{
				if (BattleConfig.LastWeaponID == -1 || (MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(BattleConfig.LastWeaponID) == null))
				{
					ChangeWeapon(cmd);
				}
				else if (BattleConfig.LastWeaponID != player.CurrentWeapon)
				{
					cmd.Weapon = BattleConfig.LastWeaponID;
				}
				else
				{
					ChangeWeapon(cmd);
				}

				BattleConfig.LastWeaponID = player.CurrentWeapon;
			}

			// 观战模式下操作兼容 
			if (!ClientEntityManager.Instance.isObserver) 
			{
                // With manual knife attack, a tap flips AutoFireMode, which CreateUserCmd turns
                // into a held ATTACK. Otherwise a tap sends a single ATTACK on the first frame.
                // The secondary knife does the same with AutoSecondFireMode and ATTACK2.
                if (mTouch.IsTouchKnifeButton && mTouch.FirstTouch)
				{
                    if (BattleConfig.ManualKnifeAttack)
                    {
                        MyPlayerManager.Instance.AutoFireMode = !MyPlayerManager.Instance.AutoFireMode;
                    }
                    else
                    {
                        cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
                    }
				}
                if (mTouch.IsTouchSecondaryKnifeButton && mTouch.FirstTouch)
                {
                    if (BattleConfig.ManualKnifeAttack)
                    {
                        MyPlayerManager.Instance.AutoSecondFireMode = !MyPlayerManager.Instance.AutoSecondFireMode;
                    }
                    else
                    {
                        cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK2;
                    }
                }
			}

			// 复活改成自动
			if (mTouch.IsTouchReliveButton && mTouch.FirstTouch) MyPlayerManager.Instance.AutoReliveMode = !MyPlayerManager.Instance.AutoReliveMode;

			// Each tap flips auto squat, which CreateUserCmd turns into a held BTN_DUCK.
			if (mTouch.IsTouchSquatButton && mTouch.FirstTouch) MyPlayerManager.Instance.AutoSquatMode = !MyPlayerManager.Instance.AutoSquatMode;


			if (mTouch.IsTouchPveReliveButton && mTouch.FirstTouch) cmd.Buttons |= (int)ButtonFlags.BTN_PVERESURGENCE;

			if (mTouch.IsTouchAddClipButton && mTouch.FirstTouch)
			{
				cmd.Buttons|=(int)ButtonFlags.BTN_USE;
			}

			if (mTouch.IsTouchPveSkillButton && mTouch.FirstTouch)
			{
				cmd.Buttons |=(int)ButtonFlags.BTN_SKILL2;
			}

			if (mTouch.IsTouchPveGoldSkillButton && mTouch.FirstTouch)
			{
				cmd.Buttons|=(int)ButtonFlags.BTN_GOLD_SKILL;
			}

			if (mTouch.IsTouchRpkHeroSkillButton && mTouch.FirstTouch)
			{
				cmd.Buttons |= (int)ButtonFlags.BTN_OPTIONAL_WEAPON;
			}
			if (mTouch.IsTouchSandanHeroSkillBtn && mTouch.FirstTouch)
			{
                cmd.Buttons |= (int)ButtonFlags.BTN_OPTIONAL_WEAPON;

			}

			// 手动扔炸弹 自动转投掷物
			if (mTouch.IsTouchBombButton && mTouch.FirstTouch)
			{
				cmd.Weapon = (int)WeaponClass.WPN_Throw;
                BattleConfig.LastWeaponID = player.CurrentWeapon;
			}

			// The confirmation stays pending across frames until the bag-switch block below
			// consumes it. Because && binds tighter than ||, a pending confirmation enters that
			// block whether or not this touch is on the switch-bag button.
			if (mTouch.IsTouchSwitchBagConfirm && mTouch.FirstTouch) {
				pveChangeBagConfirm = true;
			}

			if (mTouch.IsTouchSwitchBag && mTouch.FirstTouch || pveChangeBagConfirm)
			{
				if (MyPlayerManager.Instance.CurrentBag != null) 
				{
					if (MyPlayerManager.Instance.MyEntity.CanChangeBag)
					{
                        // In PVE, bag ids cycle from 1 to count through bagIndex % count + 1: with
                        // count 5, bag 2 becomes 3 and bag 5 becomes 1. count falls back to 5 when
                        // userInfo is missing. When confirmation is required and not yet given,
                        // the confirm panel is shown instead.
                        if(Rule.isPve(BattleGameManager.Instance.RaceType))
                        {
                            if(!PVEUI.shouldConfirmChangeBag || pveChangeBagConfirm)
                            {
                                pveChangeBagConfirm = false;
                            
                                var count = LobbyManager.Instance.userInfo != null ? LobbyManager.Instance.userInfo.bagBeanVec.Count : 5;
                                var bagIndex = MyPlayerManager.Instance.CurrentBag.BagID;
                                var nextIndex = (bagIndex % count) + 1;
                                cmd.BagId = nextIndex;
							    cmd.Weapon = (int)WeaponClass.WPN_Primary;
                            }
                            else
                                EventManager.Instance.RaiseEvent("ShowPveChangeBagPanel", null);
                        }
                        else
                        {
                            // Outside PVE, the bag panel opens, and clearing LastWeaponID makes
                            // the next switch tap cycle through ChangeWeapon.
                            if (BagUI.Ins != null)
                                BagUI.Ins.ShowBagPanel();
                            BattleConfig.LastWeaponID = -1;
                        }
                    }
				}
				else
				{ 	if (NewBieScene.instance != null)
					{
						// In the tutorial scene with no bag, the switch-bag button moves to the
						// throw slot instead.
						EventManager.Instance.RaiseEvent ("HideMask", null);
						cmd.Weapon = (int)WeaponClass.WPN_Throw;
						NewBieScene.instance.buttonNewBieUI.currentbagMode = BagMode.Unkown;
					}
				}
			}
            

            // Jump fires only on the first frame of a press, but fly holds BTN_JUMP for as long as
            // the finger stays down.
            if (mTouch.IsTouchJumpButton && mTouch.FirstTouch) cmd.Buttons |= (int)ButtonFlags.BTN_JUMP;

            if (mTouch.isTouchFlyButton)
            {
                cmd.Buttons |= (int)ButtonFlags.BTN_JUMP;
            }
            // Both the skill bit and SkillEvent repeat on every frame the skill button is held.
            if (mTouch.IsTouchSkillButton)
			{
                cmd.Buttons |= (int)ButtonFlags.BTN_SKILL2;
				EventManager.Instance.RaiseEvent("SkillEvent",null);
				
			}

			if (mTouch.IsTouchDemolitionButton)
			{
                cmd.Buttons |= (int)ButtonFlags.BTN_USE;
                EventManager.Instance.RaiseEvent("ChangeToHero", null);
                EventManager.Instance.RaiseEvent("ChangeToMother", null);
            }


			if ((mTouch.IsTouchThrownButton || mTouch.IsTouchChangeWeaponButton) && mTouch.FirstTouch)
			{
                EventManager.Instance.RaiseEvent("ThrowWeapon", null);
                cmd.Buttons |= (int)ButtonFlags.BTN_GOLD_SKILL;
			}

			// Sends the throw bit only while the bomb is the held weapon.
			if (mTouch.IsTouchThrownC4 && mTouch.FirstTouch)
			{
				{
					if (player.CurrentWeapon == (int)WeaponClass.WPN_Bomb)
					{
						cmd.Buttons |= (int)ButtonFlags.BTN_GOLD_SKILL;
					}
				}
			}

			// Toggles the bomb. While the bomb is held, the search starts at WPN_Primary and steps
			// with start % 4 + 1 to the first occupied slot; the throw slot must also have a
			// non-empty clip. The search stops if it comes back to the current slot. Otherwise it
			// switches to the bomb.
			if(mTouch.IsTouchC4Button && mTouch.FirstTouch)
			{
				if (MyPlayerManager.Instance.MyEntity != null)
				{
					int current = MyPlayerManager.Instance.MyEntity.CurrentWeapon;

					if (current == (int)WeaponClass.WPN_Bomb)
					{
						int start=(int)WeaponClass.WPN_Primary;
						while ((MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(start) == null) || (start == (int)WeaponClass.WPN_Throw && MyPlayerManager.Instance.CurrentBag.GetWeapon(start).Clip == 0))
						{
							start =(start)%4+1;
							if (start == current)
								break;
						}
						cmd.Weapon = start;
					}
					else
					{
						cmd.Weapon = (int)WeaponClass.WPN_Bomb;
					}
				}
			}

			// Switches to the throw slot when it is not already held and slot 4 holds a weapon; in
			// every other case it goes to the primary slot.
			if(mTouch.IsTouchGrenadeButton && mTouch.FirstTouch)
			{
				int current = MyPlayerManager.Instance.MyEntity.CurrentWeapon;

				if (current != (int)WeaponClass.WPN_Throw && MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(4) != null)
					cmd.Weapon = (int)WeaponClass.WPN_Throw;
				else
					cmd.Weapon = (int)WeaponClass.WPN_Primary;
			}

			// The four command buttons pick slots 1 to 4 directly and raise the matching mode
			// events.
			if(mTouch.IsTouchCmd1Button && mTouch.FirstTouch)
			{
				cmd.Weapon = 1;
                EventManager.Instance.RaiseEvent("EndChangeZombi", null);
                EventManager.Instance.RaiseEvent("EndChangeHero", null);
            }
			if(mTouch.IsTouchCmd2Button && mTouch.FirstTouch)
			{
                cmd.Weapon = 2;
                EventManager.Instance.RaiseEvent("SelectDeath_Ray", null);
                EventManager.Instance.RaiseEvent("EndChangeZombi", null);
                EventManager.Instance.RaiseEvent("EndChangeHero", null);
            }
			if(mTouch.IsTouchCmd3Button && mTouch.FirstTouch)
			{
                cmd.Weapon = 3;
                EventManager.Instance.RaiseEvent("SelectQueen", null);
                EventManager.Instance.RaiseEvent("EndChangeZombi", null);
            }
			if(mTouch.IsTouchCmd4Button && mTouch.FirstTouch)
			{
                cmd.Weapon = 4;
                EventManager.Instance.RaiseEvent("EndChangeZombi", null);
            }


			// Direct slot buttons 1 to 6. In the gun king modes they also close the weapon
			// selection panel.
			if (mTouch.IsTouchSltWepn1 && mTouch.FirstTouch)
				{
					cmd.Weapon = 1;	
					if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
					{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
					}
				    if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
				   {
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
					}

				}
			if (mTouch.IsTouchSltWepn2 && mTouch.FirstTouch)
				{
					cmd.Weapon = 2;
                    
					if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
				    if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
                }
			if ( mTouch.IsTouchSltWepn3 && mTouch.FirstTouch)
			{
				cmd.Weapon =3;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
				if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
			}			
			if ( mTouch.IsTouchSltWepn4 && mTouch.FirstTouch)
			{
				cmd.Weapon = 4;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
				if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
			}
			if ( mTouch.IsTouchSltWepn5 && mTouch.FirstTouch)
			{
				cmd.Weapon = 5;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
				if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
			}
			if ( mTouch.IsTouchSltWepn6 && mTouch.FirstTouch)
			{
				cmd.Weapon = 6;
				if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
				{
					EventManager.Instance.RaiseEvent ("HideSelectWeaponPanel", null);
				}
			}

			// Tests the accumulated buttons, so an ATTACK set earlier in the frame or by an
			// earlier finger also lets AutoSelectWeapon swap an emptied gun.
			if ((cmd.Buttons & (int)ButtonFlags.BTN_ATTACK) > 0) {
				if (MyPlayerManager.Instance.CurrentWeapon != null && !PlayerCareerConstant.isQueen(MyPlayerManager.Instance.MyEntity.Career))
                {
                    AutoSelectWeapon(cmd);
				}
			}			
				
			if (mTouch.IsTouchGoodGame && mTouch.FirstTouch)
			{
				cmd.Buttons |= (int)ButtonFlags.BTN_GoodGame;
			}

            // 战术喊话按钮
            if (mTouch.IsTouchTacticsSoundButton && mTouch.FirstTouch)
            {
                // The touched control's name goes with the event so listeners can tell which
                // tactics call was pressed.
                cmd.Buttons |= (int)ButtonFlags.BTN_TACICS;
                EventManager.Instance.RaiseEvent("ClickTacticsSoundButton", mTouch.TouchUIName);
            }

			// The near and far weapon buttons map to slots 3 and 2.
			if (mTouch.IsTouchSelectNearWeapon && mTouch.FirstTouch) 
			{
				cmd.Weapon = 3;
			}

			if (mTouch.IsTouchSelectFarWeapon && mTouch.FirstTouch) 
			{
				cmd.Weapon = 2;
			}
		}

		private int SelectNextWeapon(int current)
		{
			// Returns the first slot after current, in the order 1, 2, 3, 1, that holds a weapon.
			// Example: current 1 with slot 2 empty and slot 3 filled returns 3. With no bag it
			// returns the next slot without checking.
			int next = current % 3 + 1;

			while (next != current && (MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon (next) == null))
			{
				current = current % 3 + 1;
				next = current % 3 + 1;
			}

			return next;
		}

		// 独立按钮条件下的换枪逻辑
		private void ChangeWeapon(UserCmd cmd)
		{
			// Used by the switch button when there is no previous slot to return to. From the
			// throw slot it goes to primary; from any other slot it goes to the next of 1 to 3 (3
			// goes to 1), skipping empty slots until it wraps back to the current one. With no
			// bag, the tutorial scene forces the throw slot. In bomb sub-modes, the melee and
			// throw slots swap with each other, overriding the cycle.
			int current = MyPlayerManager.Instance.MyEntity.CurrentWeapon;
			int next = current;

			if (current == (int)WeaponClass.WPN_Throw )
				next = (int)WeaponClass.WPN_Primary;
			else
				next = current % 3 + 1;

			if (MyPlayerManager.Instance.CurrentBag == null)
			{
				if (NewBieScene.instance != null)
				{
					EventManager.Instance.RaiseEvent ("HideMask", null);
					next = (int)WeaponClass.WPN_Throw;
					NewBieScene.instance.buttonNewBieUI.currentbagMode = BagMode.Unkown;
				}
			}
			else
			{
				while (MyPlayerManager.Instance.CurrentBag.GetWeapon(next) == null)
				{
					next =  next % 3 + 1;
					if (next == current)
						break;
				}
			}

			if (Rule.SubRaceTypeIsBombMode(BattleGameManager.Instance.SubRaceType)) 
			{
				if (current == (int)WeaponClass.WPN_Stand) 
				{
					next = (int)WeaponClass.WPN_Throw;
				} 
				else if (current == (int)WeaponClass.WPN_Throw) 
				{
					next = (int)WeaponClass.WPN_Stand;
				}
			}

			cmd.Weapon = next;
		}

		public void ProcessNewBieUITouch(MobileTouch mTouch, Touch touch, UserCmd cmd, PlayerEntity player)
		{
			// The tutorial handler only reads the fire button and holds ATTACK on every frame it
			// is touched.
			if (mTouch.IsTouchFireButton)
			{
				cmd.Buttons |= (int)ButtonFlags.BTN_ATTACK;
			}
		}

		private void AutoSelectWeapon(UserCmd cmd)
		{
			// Arms canChangeToWeapon2 when the primary is seen fully stocked (clip plus carry at
			// least its maxima), and canChangeToWeapon1 likewise for the secondary. When an armed
			// gun later reaches zero total ammo, it switches once to the other gun if that gun has
			// ammo, or else to melee, and disarms the flag. Example: primary 30 + 90 of 30 + 90
			// arms it; at 0 + 0 it swaps to a secondary holding 12 rounds.
			if (MyPlayerManager.Instance.CurrentBag == null)
				return;

			// 如果弹药不足则切换武器 
			if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == (int)WeaponClass.WPN_Primary && MyPlayerManager.Instance.CurrentWeapon.CarryClip + MyPlayerManager.Instance.CurrentWeapon.Clip >= MyPlayerManager.Instance.CurrentWeapon.MaxClip + MyPlayerManager.Instance.CurrentWeapon.MaxCarryClip)
			{
				canChangeToWeapon2 = true;
			}
			
			if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == (int)WeaponClass.WPN_Secondary && MyPlayerManager.Instance.CurrentWeapon.CarryClip + MyPlayerManager.Instance.CurrentWeapon.Clip >= MyPlayerManager.Instance.CurrentWeapon.MaxClip + MyPlayerManager.Instance.CurrentWeapon.MaxCarryClip)
			{
				canChangeToWeapon1 = true;
			}
			
			if (canChangeToWeapon2 && MyPlayerManager.Instance.MyEntity.CurrentWeapon == (int)WeaponClass.WPN_Primary && MyPlayerManager.Instance.CurrentWeapon.CarryClip + MyPlayerManager.Instance.CurrentWeapon.Clip == 0)
			{
				canChangeToWeapon2 = false;

				if (MyPlayerManager.Instance.CurrentBag.GetWeapon((int)WeaponClass.WPN_Secondary) != null)
				{
					if (MyPlayerManager.Instance.CurrentBag.GetWeapon((int)WeaponClass.WPN_Secondary).CarryClip + MyPlayerManager.Instance.CurrentBag.GetWeapon((int)WeaponClass.WPN_Secondary).Clip == 0)
					{
						cmd.Weapon = (int)WeaponClass.WPN_Stand;
						ButtonUI.Ins.OnSelectThirdWepn();
					}
					else
					{
						cmd.Weapon = (int)WeaponClass.WPN_Secondary;
						ButtonUI.Ins.OnSelectScdWepn();
					}
				}
				else
				{
					cmd.Weapon = (int)WeaponClass.WPN_Stand;
					ButtonUI.Ins.OnSelectThirdWepn();
				}
			}
			
			if (canChangeToWeapon1 && MyPlayerManager.Instance.MyEntity.CurrentWeapon == (int)WeaponClass.WPN_Secondary && MyPlayerManager.Instance.CurrentWeapon.CarryClip + MyPlayerManager.Instance.CurrentWeapon.Clip == 0)
			{
				canChangeToWeapon1 = false;
				
				if (MyPlayerManager.Instance.CurrentBag.GetWeapon((int)WeaponClass.WPN_Primary) != null)
				{
					if (MyPlayerManager.Instance.CurrentBag.GetWeapon((int)WeaponClass.WPN_Primary).CarryClip + MyPlayerManager.Instance.CurrentBag.GetWeapon((int)WeaponClass.WPN_Primary).Clip == 0)
					{
						cmd.Weapon = (int)WeaponClass.WPN_Stand;
						ButtonUI.Ins.OnSelectThirdWepn();
					}
					else
					{
						cmd.Weapon = (int)WeaponClass.WPN_Primary;
						ButtonUI.Ins.OnSelectFirstWepn();
					}
				}
				else
				{
					cmd.Weapon = (int)WeaponClass.WPN_Stand;
					ButtonUI.Ins.OnSelectThirdWepn();
				}
			}
		}

		/// <summary>
		/// tan 30° ≈ 0.577 and tan 60° ≈ 1.732. ProcessMoveTouch compares x / y against them to
		/// snap near-axis drags onto a single axis.
		/// </summary>
		private float minProportion = Mathf.Tan ((float)System.Math.PI / 180f* 30);
		private float maxProportion = Mathf.Tan ((float)System.Math.PI / 180f* 60);
		/// <summary>
		/// These flags persist between AutoSelectWeapon calls and hold a switch armed until the gun
		/// runs dry.
		/// </summary>
		public bool canChangeToWeapon2=false;
		public bool canChangeToWeapon1=false;
		public void ProcessMoveTouch(MobileTouch mTouch, Touch touch, UserCmd cmd)
		{
			if (!ControlManager.Instance.ControlEnabled)
				return;

			if (mTouch.TouchStaticUI)
				return;

			// Left-screen movement is ignored while LeftMoveAttackActive is false.
			if (mTouch.InLeftScreen && !mTouch.LeftMoveAttackActive)    // 反恐精英沙鹰开枪后不能动
				return;

			BaseWeapon tempWeapon = MyPlayerManager.Instance.CurrentWeapon;
			if (tempWeapon != null && tempWeapon.HasPriciseMode && mTouch.IsTouchPreciseFireButton)
				return;

			// The offset is measured from where the finger first landed, not from the previous
			// frame, so holding still away from the start keeps moving.
			float x=touch.position.x - mTouch.BeginPosition.x;
			float y=touch.position.y - mTouch.BeginPosition.y;
			float tanAngle = (float)System.Math.Tan (30 / 180f * System.Math.PI);

			

			bool up;
			bool down;
			bool right;
			bool left;

			// In precision mode an axis counts only once the offset on it reaches a twentieth of
			// the screen size, using integer division: 1080 / 20 = 54 pixels. In that mode up and
			// down (and left and right) switch on together. Otherwise any nonzero offset sets the
			// direction from its sign.
			if (MyPlayerManager.Instance.PrecisionMode)
			{
				float triggerMinHorizontal = Screen.width / 20;
				float triggerMinVertical = Screen.height / 20;
				
				up    = System.Math.Abs(y) >= triggerMinVertical;
				down  = System.Math.Abs(y) >= triggerMinVertical;
				right = System.Math.Abs(x) >= triggerMinHorizontal;
				left  = System.Math.Abs(x) >= triggerMinHorizontal;
				
			}
			else
			{
				up=y > 0;
				down=y < 0;
				right=x > 0;
				left=x < 0;
			}
			// A lifted or canceled finger clears every direction, so the keys below are released
			// and the joystick recentres.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				up	 = false;
				down  = false;
				right = false;
				left  = false;
			}

			// Speed does not depend on drag length. The direction is normalised and each component
			// becomes an integer from -100 to 100: offset (30, 40) gives (0.6, 0.8), so MoveRight
			// is 60 and MoveForward is 80.
			Vector2 tempV = new Vector2(x,y).normalized;


			if(right || left)
			{
				cmd.MoveRight = tempV.x;
				//做过校准处理，值介于-100~+100之间
				cmd.MoveRight=(int)(cmd.MoveRight*100);
			}
			if(up || down)
			{
				cmd.MoveForward = tempV.y;
				//做过校准处理，值介于-100~+100之间
				cmd.MoveForward=(int)(cmd.MoveForward*100);
			}


			// Snaps near-axis drags. When |x / y| is below tan 30°, the drag is within 30° of
			// vertical and strafing is dropped: (10, 100) gives 0.1, so MoveRight becomes 0. Above
			// tan 60°, forward motion is dropped. (30, 40) gives 0.75 and keeps both. With y equal
			// to 0 there is no snapping. The direction flags are then recomputed from the snapped
			// values.
			if (right || left || up||down) 
			{
				if (y!=0)
				{
					float proportion=x/y;
					if (proportion > -minProportion && proportion <minProportion)
					{
						cmd.MoveRight=0;
					}
					right = cmd.MoveRight > 0;
					left  = cmd.MoveRight < 0;
					if (proportion < -maxProportion || proportion > maxProportion)
					{
						cmd.MoveForward=0;
					}
					up 	 = cmd.MoveForward > 0;
					down = cmd.MoveForward < 0;

				}
				
				
			}

			// The flags are broadcast in the order up, down, left, right. They are then passed to
			// ControlManager as W, S, D and A key down or key up events, so every direction is
			// either pressed or released each call.
			EventManager.Instance.RaiseEvent ("JoystickDirection", new bool[]{up,down,left,right });
			
			if (up)
				ControlManager.Instance.OnKeyDown(KeyCode.W,cmd);
			else
				ControlManager.Instance.OnKeyUp(KeyCode.W,cmd);
			
			if (down)
				ControlManager.Instance.OnKeyDown(KeyCode.S,cmd);
			else
				ControlManager.Instance.OnKeyUp(KeyCode.S,cmd);
			
			if (right)
				ControlManager.Instance.OnKeyDown(KeyCode.D,cmd);
			else
				ControlManager.Instance.OnKeyUp(KeyCode.D,cmd);
			
			if (left)
				ControlManager.Instance.OnKeyDown(KeyCode.A,cmd);		
			else
				ControlManager.Instance.OnKeyUp(KeyCode.A,cmd);		

			joystickPosition.x = x;
			joystickPosition.y = y;

			if (!up && !down && !right && !left)
				joystickPosition = Vector2.zero;

			// Any active direction pins the joystick to the touch's start point and leaves
			// precision mode.
			if(up || down || right || left)
			{
				joystickPos.x=mTouch.BeginPosition.x;
				joystickPos.y=mTouch.BeginPosition.y;
				showJoystick = true;   
				MyPlayerManager.Instance.PrecisionMode = false;
			}
			else showJoystick = false;
		}

		public void ProcessRotateTouch(MobileTouch mTouch, Touch touch, PlayerEntity player, UserCmd cmd)
		{
			if (mTouch.TouchStaticUI)
				return;

			if (player == null)
				return;

			double yaw = 0;
			double pitch = 0;

			// A spectator in an observer mode other than 1 starts from the observer camera,
			// converted from its convention (yaw = 90 - cameraYaw, pitch negated). Everyone else
			// starts from UserCmdManager's angles.
			if (MyPlayerManager.Instance.isObserver && ClientEntityManager.Instance.observerMode != 1) {
				yaw = 90 - RenderManager.Instance.FirstPerson.cameraYaw;
				pitch = -RenderManager.Instance.FirstPerson.cameraPitch;
			} else {
				yaw = UserCmdManager.Instance.Yaw;
				pitch = UserCmdManager.Instance.Pitch;
			}

			// Turning uses the finger's movement since its last stored position, unlike movement,
			// which uses the offset from the start.
			float dx = (touch.position.x - mTouch.LastPosition.x);
			float dy = (touch.position.y - mTouch.LastPosition.y);

            // In follow mode, vertical motion is ignored while TouchTime is at most 150.
            if (BattleConfig.ButtonFollowMode && mTouch.TouchTime <= 150) dy = 0;

            dx = mTouch.SmoothRotateYawNew(dx);
            dy = mTouch.SmoothRotatePitchNew(dy);

			// Turning slows while zoomed. At Fov 40 the rate is 40 / 120 = 1/3, the
			// SNIPER_H_ANGLE_1 Fov uses the same ratio, and precision mode halves it.
			float rateFOV = 1;
			if (player.Fov == AWP_H_ANGLE)
				rateFOV = (float)AWP_H_ANGLE / H_ANGLE;
			else if (player.Fov == BattleConfig.SNIPER_H_ANGLE_1)
				rateFOV = (float)BattleConfig.SNIPER_H_ANGLE_1 / H_ANGLE;
			else if (MyPlayerManager.Instance.PrecisionMode)
				rateFOV = 0.5f;
			
			// A swipe across the full screen width is worth 90 × rateFOV degrees before the speed
			// factor. Example: 540 pixels on a 1080-wide screen with rate 1 gives 45.
			dx = dx * rateFOV * 90f / Screen.width;
			dy = dy * rateFOV * V_ANGLE / Screen.height;

            float dYaw = dx * mTouch.RotateYawSpeedFactor;
            float dPitch = dy * mTouch.RotatePitchSpeedFactor(touch);

            // Yaw is subtracted, so dragging right lowers yaw. Pitch grows as the finger moves up.
            yaw -= dYaw;
            pitch += dPitch;
            
            if (ControlManager.Instance.LogYawPitch)
                LogManager.Instance.AddLog("dYaw : " + (-dx * mTouch.RotateYawSpeedFactor) + ", dPitch : " + dy * BattleConfig.SensitivityY);

			// Wraps yaw into -180 to 180, so 190 becomes -170. Pitch is clamped to -90 to 90.
			while (yaw < -180)
			{
				yaw += 360;
			}
			
			while (yaw > 180)
			{
				yaw -= 360;
			}

			while (pitch > 90)
				pitch = 90;

			while (pitch < -90)
				pitch = -90;

			
			// Observers, or players with smoothing on, also write the camera directly, using the
			// inverse of the conversion used when reading it.
			if ((MyPlayerManager.Instance.isObserver && ClientEntityManager.Instance.observerMode != 1) || BattleConfig.SmoothOn) {
				RenderManager.Instance.FirstPerson.cameraYaw = 90 - yaw;
				RenderManager.Instance.FirstPerson.cameraPitch = -pitch;
			}
						
			// Converts to hundredths of a degree, replacing the angles CreateUserCmd copied in.
			// Each right-screen touch starts from the stored angles rather than from cmd, so when
			// two such touches occur in one frame the later result replaces the earlier one.
			cmd.CameraPitch = pitch * 100;
			cmd.CameraYaw = yaw * 100;
			
// In follow mode the floating fire button follows the finger but is kept on the right half: an x
// below Screen.width / 2 is raised to the midpoint.
if (BattleConfig.ButtonFollowMode && NewBieScene.instance == null && !mTouch.TouchStaticUI && !MyPlayerManager.Instance.PrecisionMode && ControlManager.Instance.ControlEnabled)
{
				float[] pos=new float[2];
				pos[0]=touch.position.x;
				pos[1]=touch.position.y;
				
				if (pos[0]<Screen.width/2f)
				{
					pos[0]=Screen.width/2f;
				}
				
				firePos=new Vector2(pos[0],pos[1]);
			}
		}
		
		private bool BeginFire(MobileTouch mTouch,float delay)
		{
			// A touch counts as a stationary hold when it is off static UI, has not moved, and
			// TouchTime exceeds the delay.
			if (!mTouch.TouchStaticUI && !mTouch.IsMoved && mTouch.TouchTime > delay)
			{
				return true;
			}
			return false;
		}
		
		public void ComputeMove(UserCmd cmd)
		{
			// Adds the state of each bound movement key into the command: W and UpArrow add to
			// MoveForward while S and DownArrow subtract, and D and RightArrow add to MoveRight
			// while A and LeftArrow subtract.
			foreach (KeyBinding binding in ControlManager.Instance.KeyBindings)
			{
				if (binding.KeyCode == KeyCode.W)
					cmd.MoveForward += ControlManager.Instance.KeyState(binding);
				else if (binding.KeyCode == KeyCode.S)
					cmd.MoveForward -= ControlManager.Instance.KeyState(binding);
				else if (binding.KeyCode == KeyCode.UpArrow)
					cmd.MoveForward += ControlManager.Instance.KeyState(binding);
				else if (binding.KeyCode == KeyCode.DownArrow)
					cmd.MoveForward -= ControlManager.Instance.KeyState(binding);
				
				if (binding.KeyCode == KeyCode.D)
					cmd.MoveRight += ControlManager.Instance.KeyState(binding);
				else if (binding.KeyCode == KeyCode.A)
					cmd.MoveRight -= ControlManager.Instance.KeyState(binding);
				else if (binding.KeyCode == KeyCode.RightArrow)
					cmd.MoveRight += ControlManager.Instance.KeyState(binding);
				else if (binding.KeyCode == KeyCode.LeftArrow)
					cmd.MoveRight -= ControlManager.Instance.KeyState(binding);
			}
		}
	}
}
