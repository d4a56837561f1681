/*
 * Tracks one finger on the touch screen from when it lands and turns its motion into camera turn
 * values. The constructor records the start position and which half of the screen it is in. It
 * also raycasts the UI once to fix which named control, if any, the finger began on, and every
 * IsTouch property then only tests that stored name. Each Update call appends a MobileTouchState
 * to a capped history. The smoothing and speed-factor members read that history, the player's
 * current weapon and precision mode, and BattleConfig sensitivities to scale yaw and pitch.
 */
using System;
using System.Collections.Generic;
using SSJJ.Manager;
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Model;
using UnityEngine.EventSystems;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Battle;
using SSJJ.Common;

namespace SSJJ.Control
{
	public class MobileTouch
	{
		/// <summary>
		/// Matched as prefixes in TouchActiveUI, so "FireButton" also covers names such as
		/// "FireButtonPrecise_..." and "FireButton_...".
		/// </summary>
		public string[] ActiveUIName = new string[] { "FireButton", "SecondaryFireButton", "KnifeButton_", "SecondaryKnifeButton" };
		/// <summary>
		/// Upper bound on History; Update drops the oldest entry once the list grows past this, so
		/// at one Update per frame and 60 frames per second about two seconds are kept.
		/// </summary>
		public const int MaxHistorySize = 120;
		/// <summary>
		/// Shared by every touch and read only through LeftScreenRect.
		/// </summary>
		static Rect _leftScreenRect;

		public int FingerID;
		public DateTime BeginTime;
		/// <summary>
		/// This class assigns it only in the constructor, and only when the first sample already
		/// ends the touch; otherwise it keeps DateTime's default value.
		/// </summary>
		public DateTime EndTime;

		public Vector2 BeginPosition;
		public Vector2 LastPosition;
		/// <summary>
		/// Phase from the most recent Update; the constructor does not set it, so it keeps its
		/// default until the first Update.
		/// </summary>
		public TouchPhase LastPhase;

		public bool InLeftScreen = false;
		public bool InRightScreen = false;

		//point history
		public IList<MobileTouchState> History = new List<MobileTouchState>();

		/// <summary>
		/// Set only by checkTouchUI; every IsTouch property tests it first, so TouchUIName, which
		/// stays null when no UI was hit, is never read without a name.
		/// </summary>
		public bool IsTouchUI = false;
		public string TouchUIName;

		/// <summary>
		/// 第一次触碰，攻击模式时如果移动一定距离，也算第一次触碰
		/// 是否是第一次触碰，如果是第一次触碰则在touch更新时会塞进下一次的计算，效果就是水平方向，和竖直方向要同时移动
		/// 如果是，每帧就不会做更新
		/// </summary>
		public bool FirstTouch = true;

		/// <summary>
		/// 移动后左屏幕是否可用，当攻击模式left一直是null，这里得处理
		/// </summary>
		bool leftMoveAttackActive = false;

		public static Rect LeftScreenRect
		{
			get
			{
				//屏幕尺寸变化后需要重新计算左半屏幕的大小
				//每次使用这个值时都重新计算
				if (_leftScreenRect.width != Screen.width || _leftScreenRect.height != Screen.height)
				{
					// Covers x from 0 to Screen.width / 2 with integer division (a width of 1081
					// gives 540) and the full screen height.
					_leftScreenRect = new Rect(0, 0, Screen.width / 2, Screen.height);
				}
				return _leftScreenRect;
			}
		}
		//触摸持续的时间毫秒
		public double TouchTime
		{
			get
			{
				return (DateTime.Now - BeginTime).TotalMilliseconds;
			}
		}
		/// <summary>
		/// 手指松开后到现在经过的毫秒数
		/// </summary>
		public double EndTouchTime
		{
			get
			{
				return (DateTime.Now - EndTime).TotalMilliseconds;
			}
		}
		//移动距离
		public Vector2 PositionDelta = default(Vector2);
		/// <summary>
		/// 左屏幕移动和攻击时是不是Active
		/// </summary>
		public bool LeftMoveAttackActive
		{
			// A left-half touch that began on a fire button reports false until the finger has
			// moved a straight-line distance of more than OriginalScreenWidth / 30 from
			// BeginPosition, then latches true for the rest of the touch; a width of 1200 would
			// give a 40 pixel threshold. Every other touch reports true.
			get
			{
				if (InLeftScreen)
				{
					if (IsTouchFireButton || IsTouchSecondaryFireButton)
					{
						if (leftMoveAttackActive)
						{
							return true;
						}
						var dis = (float)Math.Sqrt(Math.Pow((LastPosition.x - BeginPosition.x), 2) + Math.Pow((LastPosition.y - BeginPosition.y), 2));
						if (dis > QualityManager.OriginalScreenWidth / 30f)
						{
							leftMoveAttackActive = true;
						}
						return leftMoveAttackActive;
					}
					return true;
				}
				return true;
			}
		}

		// UI action //GUI ACTION
		public bool IsTouchPriorOne
		{
			get
			{
				// Suffix test, unlike most members here, which use prefixes or exact names.
				return IsTouchUI && TouchUIName.EndsWith("PriorOne");
			}
		}

		public bool IsTouchLastOne
		{
			get
			{
				return IsTouchUI && TouchUIName.EndsWith("LastOne");
			}
		}

		/// <summary>
		/// 主角射击中
		/// </summary>
		public bool IsTouchFireButton
		{
			get
			{
				// The underscore is required, so "FireButtonPrecise_..." and
				// "SecondaryFireButton..." names do not match here.
				return IsTouchUI && TouchUIName.StartsWith("FireButton_");
			}
		}

		/// <summary>
		/// 选择临近的武器
		/// </summary>
		public bool IsTouchSelectNearWeapon
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("SelectNearWeapon");
			}
		}

		/// <summary>
		/// 选择最远的武器
		/// </summary>
		public bool IsTouchSelectFarWeapon
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("SelectFarWeapon");
			}
		}

		/// <summary>
		/// 布雷
		/// </summary>
		public bool IsTouchPlaceC4
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("PlaceC4");
			}
		}

		/// <summary>
		/// 选择第一把枪
		/// </summary>
		public bool IsTouchSelectFirstWepn
		{
			get
			{
				return IsTouchUI && TouchUIName.Equals("FirstWeaponBtn");
			}
		}

		/// <summary>
		/// 选择第二把枪
		/// </summary>
		public bool IsTouchSelectScdWepn
		{
			get
			{
				return IsTouchUI && TouchUIName.Equals("ScdWeaponBtn");
			}
		}

		/// <summary>
		/// 选择第三把枪
		/// </summary>
		public bool IsTouchSelectThirdWepn
		{
			get
			{
				return IsTouchUI && TouchUIName.Equals("ThirdWeaponBtn");
			}
		}

		/// <summary>
		/// 再来一局
		/// </summary>
		public bool IsTouchGoodGame
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("GoodGame");
			}
		}

		/// <summary>
		/// 两倍积分点击,满刺客按钮不在这里判断
		/// </summary>
		public bool IsTouchTwoSizeButton
		{
			get
			{
				return IsTouchUI && (TouchUIName.StartsWith("TwoSizeButton") ||
					TouchUIName.StartsWith("OneSizeButton"));
			}
		}
		/// <summary>
		/// 关闭瞄准按钮
		/// </summary>
		public bool IsTouchCloseAttackBtn
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("CloseFire");
			}
		}

		/// <summary>
		/// 主角狙击射击瞄准
		/// </summary>
		public bool IsTouchPreciseFireButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("FireButtonPrecise_");
			}
		}

		/// <summary>
		/// 切换观战目标点击活动
		/// </summary>
		public bool IsTouchObserverChangeButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("ObserverButton");
			}
		}

		/// <summary>
		/// 主角次武器射击中
		/// </summary>
		public bool IsTouchSecondaryFireButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("SecondaryFireButton");
			}
		}

		public bool IsTouchReloadButton
		{
			get
			{
				return IsTouchUI && (TouchUIName == "ReloadButton" || TouchUIName == "ButtonReload");
			}
		}

		public bool IsTouchSkillButton
		{
			get
			{
				return IsTouchUI && (TouchUIName == "SkillButton" || TouchUIName == "ButtonSkill");
			}
		}

		public bool IsTouchJumpButton
		{
			get
			{
				return IsTouchUI && TouchUIName == "ButtonJump";
			}
		}

		/// <summary>
		/// 开始飞行/结束飞行按钮
		/// </summary>
		public bool isTouchFlyButton
		{
			get
			{
				return IsTouchUI && TouchUIName == "FlyButton";
			}
		}

		public bool IsTouchSwitchBag
		{
			get
			{
				return IsTouchUI && TouchUIName == "ButtonBag";
			}
		}

		public bool IsTouchSwitchBagConfirm
		{
			get
			{
				return IsTouchUI && TouchUIName == "ButtonBagConfirm";
			}
		}

		public bool IsTouchSwitchWepn
		{
			get
			{
				return IsTouchUI && TouchUIName == "ButtonSwitch";
			}
		}

		public bool IsTouchBombButton
		{
			get
			{
				return IsTouchUI && TouchUIName == "ButtonBomb";
			}
		}

		public bool IsTouchSquatButton
		{
			get
			{
				return IsTouchUI && TouchUIName == "ButtonSquat";
			}
		}

		/// <summary>
		/// 切换到领主，胜利女神
		/// </summary>
		public bool IsTouchCmd1Button
		{
			get
			{
				return IsTouchUI && ((TouchUIName == "Doun1") || (TouchUIName == "Hero1") || TouchUIName == "WomanHero1");
			}
		}

		/// <summary>
		/// 时空破坏切换到冲锋队长
		/// </summary>
		public bool IsTouchCmd2Button
		{
			get
			{
				return IsTouchUI && ((TouchUIName == "Petrified2") || (TouchUIName == "Hero2") || TouchUIName == "WomanHero2" || TouchUIName == "SelectQueen2");
			}
		}

		public bool IsTouchCmd3Button
		{
			get
			{
				return IsTouchUI && (TouchUIName == "Twine3" || TouchUIName == "SelectQueen1");
			}
		}

		public bool IsTouchCmd4Button
		{
			get
			{
				return IsTouchUI && TouchUIName == "Phantom4";
			}
		}

		public bool IsTouchGrenadeButton
		{
			get
			{
				return IsTouchUI && TouchUIName == "ButtonGrenade";
			}
		}

		public bool IsTouchDemolitionButton
		{
			get
			{
				return IsTouchUI &&
					(TouchUIName.StartsWith("ButtonHero") ||
						TouchUIName == "ButtonDemolition" ||
						TouchUIName.StartsWith("ButtonQueen") ||
						TouchUIName.StartsWith("AntidoteSelect") ||
						TouchUIName == "ChangeGhost" || TouchUIName.Equals("ChangeMech") ||
						TouchUIName.StartsWith("EnergyCharge"));
			}
		}

		public bool IsTouchBayonetButton
		{
			get
			{
				return IsTouchUI && TouchUIName.Equals("BayonetButton");
			}
		}

		/// <summary>
		/// 冲锋队长刺刀
		/// </summary>
		public bool IsTouchKnifeButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("KnifeButton_");
			}
		}

		public bool IsTouchSecondaryKnifeButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("SecondaryKnifeButton_");
			}
		}

		public bool IsTouchReliveButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("ButtonRelive");
			}
		}

		public bool IsTouchC4Button
		{
			get
			{
				return IsTouchUI && TouchUIName == "ButtonC4";
			}
		}

		public bool IsTouchThrownButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("ThrowButton_SelectWeapon");
			}
		}

		public bool IsTouchThrownC4
		{
			get
			{
				return IsTouchUI && TouchUIName.Equals("ThrowButton_C4");
			}
		}

		public bool IsTouchChangeWeaponButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("ChangeWeaponButton");
			}
		}

		public bool IsTouchSltWepn1
		{
			get
			{
				return IsTouchUI && TouchUIName == "Select1";
			}
		}

		public bool IsTouchSltWepn2
		{
			get
			{
				return IsTouchUI && TouchUIName == "Select2";
			}
		}

		public bool IsTouchSltWepn3
		{
			get
			{
				return IsTouchUI && TouchUIName == "Select3";
			}
		}

		public bool IsTouchSltWepn4
		{
			get
			{
				return IsTouchUI && TouchUIName == "Select4";
			}
		}

		public bool IsTouchSltWepn5
		{
			get
			{
				return IsTouchUI && TouchUIName == "Select5";
			}
		}

		public bool IsTouchSltWepn6
		{
			get
			{
				return IsTouchUI && TouchUIName == "Select6";
			}
		}

		/// <summary>
		/// PVE复活按钮
		/// </summary>
		public bool IsTouchPveReliveButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("PveRelive");
			}
		}

		public bool IsTouchAddClipButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("PveAddClip");
			}
		}

		public bool IsTouchPveSkillButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("PveSkillButton");
			}
		}

		public bool IsTouchPveGoldSkillButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("GoldSkill");
			}
		}

		public bool IsTouchRpkHeroSkillButton
		{
			get
			{
				return IsTouchUI && TouchUIName.Equals("RpkSkillBtn");
			}
		}

		public bool IsTouchSandanHeroSkillBtn
		{
			get
			{
				return IsTouchUI && TouchUIName.Equals("HeroWeaponPower");
			}
		}

		public bool IsTouchAddSkillButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("PveAddSkill");
			}
		}

		public bool TouchActiveUI
		{
			get
			{
				if (!IsTouchUI)
				{
					return false;
				}
				// Returns on the first matching prefix, so the order of ActiveUIName does not
				// change the result.
				foreach (var uiname in ActiveUIName)
				{
					if (TouchUIName.StartsWith(uiname))
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool TouchStaticUI
		{
			get
			{
				if (!IsTouchUI)
				{
					return false;
				}
				// A UI touch whose name matches none of the ActiveUIName prefixes.
				return !TouchActiveUI;
			}
		}

		public bool IsTouchTacticsSoundButton
		{
			get
			{
				return IsTouchUI && TouchUIName.StartsWith("TacticsSound");
			}
		}

		// END GUI ACTION

		public int LastStationaryCount
		{
			get
			{
				int count = 0;
				// Looks at no more than the five newest entries, since i stays above Count - 6.
				// Non-stationary entries before the first stationary one are skipped, and after
				// that the first non-stationary entry ends the run. Newest-first phases Moved,
				// Stationary, Stationary, Moved give 2.
				for (int i = History.Count - 1; i >= 0 && i > History.Count - 6; i--)
				{
					MobileTouchState state = History[i];
					if (state.Phase == TouchPhase.Stationary)
					{
						count++;
					}

					if (state.Phase != TouchPhase.Stationary && count > 0)
					{
						break;
					}
				}

				return count;
			}
		}

		public float SmoothFactor
		{
			get
			{
				// Maps the stationary run to a damping multiplier: 0 gives 1, 1 gives 0.8, 2 gives
				// 0.6, 3 gives 0.4, and 4 or 5 give 0.2. The last return is reached only by a
				// negative count, which LastStationaryCount never produces.
				int count = LastStationaryCount;
				if (count == 0)
				{
					return 1f;
				}
				if (count == 1)
				{
					return 0.8f;
				}
				if (count == 2)
				{
					return 0.6f;
				}
				if (count == 3)
				{
					return 0.4f;
				}
				if (count >= 4)
				{
					return 0.2f;
				}
				return 1f;
			}
		}

		/// <summary>
		/// 第一次的方向加在上一次的方向累加结果中
		/// </summary>
		/// <param name="delta">Delta.</param>
		public float SmoothRotateYawNew(float delta)
		{
			// With no history, the incoming delta is ignored and 0 is returned.
			if (History.Count == 0)
			{
				return 0f;
			}

			float sum = 0f;
			int count = 0;

			// Takes at most the two newest x deltas, stopping right after one that is exactly
			// zero, and averages them with delta. Newest deltas 6 then 4 with delta 8 give (6 + 4
			// + 8) / 3 = 6; a newest delta of 0 gives (0 + 8) / 2 = 4.
			for (int i = History.Count - 1; i >= 0 && count < 2; i--)
			{
				MobileTouchState st = History[i];
				sum += st.PositionDelta.x;
				count++;
				if (st.PositionDelta.x == 0f)
				{
					break;
				}
			}

			sum += delta;
			count++;

			return sum / count;
		}

		/// <summary>
		/// 第一次的方向加在上一次的方向累加结果中
		/// </summary>
		/// <param name="delta">Delta.</param>
		public float SmoothRotatePitchNew(float delta)
		{
			if (History.Count == 0)
			{
				return 0f;
			}

			float sum = 0f;
			int count = 0;

			// Same averaging as SmoothRotateYawNew, applied to the y component.
			for (int i = History.Count - 1; i >= 0 && count < 2; i--)
			{
				MobileTouchState st = History[i];
				sum += st.PositionDelta.y;
				count++;
				if (st.PositionDelta.y == 0f)
				{
					break;
				}
			}

			sum += delta;
			count++;

			return sum / count;
		}

		public float SmoothRotateYaw
		{
			get
			{
				if (History.Count == 0)
				{
					return 0f;
				}

				float sum = 0f;
				int count = 0;

				// Plain mean of up to the five newest x deltas; three entries of 3, 6 and 9 give
				// 6.
				for (int i = History.Count - 1; i >= 0 && count < 5; i--)
				{
					MobileTouchState state = History[i];
					sum += state.PositionDelta.x;
					count++;
				}

				return sum / count;
			}
		}

		public float SmoothRotatePitch
		{
			get
			{
				if (History.Count == 0)
				{
					return 0f;
				}

				float sum = 0f;
				int count = 0;

				// Same mean as SmoothRotateYaw over the y component.
				for (int i = History.Count - 1; i >= 0 && count < 5; i--)
				{
					MobileTouchState state = History[i];
					sum += state.PositionDelta.y;
					count++;
				}

				return sum / count;
			}
		}

		public float RotatePitchSpeedFactor(Touch touch)
		{
			// Returns a pitch multiplier as an X sensitivity divided by SensitivityY. The X
			// setting is chosen in the same order as RotateYawSpeedFactor: scoped sniper rifle
			// (Fov not 90), then precision mode, then fire-button touches, then the default.
			BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;
			PlayerEntity entity = MyPlayerManager.Instance.MyEntity;

			if (weapon == null || entity == null)
			{
				return 1f;
			}

			if (weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE && entity.Fov != 90)
			{
				// While scoped, and also in precision mode below, pitch drops to 0 when the step
				// is more than twice as horizontal as vertical; dx 30 with dy 10 gives a ratio of
				// 3.
				if (horizontalRatio(touch) > 2f)
				{
					return 0f;
				}
				return BattleConfig.SensitivityXRifle / BattleConfig.SensitivityY;
			}
			else if (MyPlayerManager.Instance.PrecisionMode)
			{
				if (horizontalRatio(touch) > 2f)
				{
					return 0f;
				}
				return BattleConfig.SensitivityXPrecise / BattleConfig.SensitivityY;
			}
			else if (IsTouchFireButton || IsTouchSecondaryFireButton)
			{
				return BattleConfig.SensitivityXShoot / BattleConfig.SensitivityY;
			}
			else
			{
				return BattleConfig.SensitivityX / BattleConfig.SensitivityY;
			}
		}

		/// <summary>
		/// 水平移动与竖直移动的比值，竖直不动时为0
		/// </summary>
		float horizontalRatio(Touch touch)
		{
			// Measures against LastPosition, so it must run before Update stores this touch
			// position; afterwards dx and dy would both be 0.
			float dx = touch.position.x - LastPosition.x;
			float dy = touch.position.y - LastPosition.y;
			return dy != 0f ? Math.Abs(dx) / Math.Abs(dy) : 0f;
		}

		public float RotateYawSpeedFactor
		{
			get
			{
				// Base yaw sensitivity with no distance tiering, chosen in the same order as
				// GetRotateYawSpeedFactor.
				BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;
				PlayerEntity entity = MyPlayerManager.Instance.MyEntity;

				if (weapon != null && entity != null
				    && weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE && entity.Fov != 90)
				{

					return BattleConfig.SensitivityXRifle;
				}
				else if (MyPlayerManager.Instance.PrecisionMode)
				{
					return BattleConfig.SensitivityXPrecise;
				}
				else if (IsTouchFireButton || IsTouchSecondaryFireButton)
				{
					return BattleConfig.SensitivityXShoot;
				}
				else
				{
					return BattleConfig.SensitivityX;
				}
			}
		}

		public bool IsActivePreciseMode = false;

		public bool IsMoved = false;
		public bool IsMoveThisFrame = false;

		public float GetRotateYawSpeedFactor(float distance, float halfScreen)
		{
			// Picks a distance-tiered factor by mode. Fire-button touches outside scope and
			// precision mode get SensitivityXShoot with no tiering.
			BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;
			PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
			if (weapon != null && entity != null
			    && weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE && entity.Fov != 90)
			{
				return sniperRifleSpeedFactor(distance, halfScreen);
			}
			else if (MyPlayerManager.Instance.PrecisionMode)
			{
				return precisionModeSpeedFactor(distance, halfScreen);
			}
			else if (IsTouchFireButton || IsTouchSecondaryFireButton)
			{
				return BattleConfig.SensitivityXShoot;
			}
			else
			{
				return normalModeSpeedFactor(distance, halfScreen);
			}

		}

		float knifeYawSpeedFactor(float distance, float halfScreen)
		{
			// Uses thirds of halfScreen: 6, 4 or 2 times SensitivityX when BattleConfig.YawSpeed
			// is on, and 1 times otherwise.
			float factor;
			if (!BattleConfig.YawSpeed)
			{
				factor = 1;
			}
			else
			{
				if (distance >= 2 * halfScreen / 3f)
				{
					factor = 6;
				}
				else if (distance >= halfScreen / 3f)
				{
					factor = 4;
				}
				else
				{
					factor = 2;
				}
			}

			return factor * BattleConfig.SensitivityX;
		}

		float sniperRifleSpeedFactor(float distance, float halfScreen)
		{
			float factor;
			if (!BattleConfig.YawSpeed)
			{
				factor = 1;
			}
			else if (IsTouchFireButton || IsTouchSecondaryFireButton || IsTouchPreciseFireButton)
			{
				factor = 1;
			}
			else
			{
				// With halfScreen 600, a distance of 400 or more gives 6, 200 or more gives 4, and
				// less gives 2, so even the lowest tier doubles SensitivityXRifle.
				if (distance >= 2 * halfScreen / 3f)
				{
					factor = 6;
				}
				else if (distance >= halfScreen / 3f)
				{
					factor = 4;
				}
				else
				{
					factor = 2;
				}
			}

			return factor * BattleConfig.SensitivityXRifle;
		}

		float normalModeSpeedFactor(float distance, float halfScreen)
		{
			float factor = 1;

			if (IsTouchFireButton || IsTouchSecondaryFireButton)
			{
				factor = 1;
			}
			else if (!BattleConfig.YawSpeed)
			{
				factor = 1;
			}
			else
			{
				// Quarter tiers. The two upper multipliers are read live from TestSettingUI
				// sliders, with defaults of 2.2 and 1.4 once its InitData has run and 0 before
				// that. With halfScreen 400, a distance of 320 passes the 300 mark and uses
				// TurnAroundValue4.
				if (distance >= 3 * halfScreen / 4f)
				{
					factor = TestSettingUI.TurnAroundValue4;
				}
				else if (distance >= halfScreen / 2f)
				{
					factor = TestSettingUI.TurnAroundValue3;
				}
				else if (distance >= halfScreen / 4f)
				{
					factor = 1.5f;
				}
				else
				{
					factor = 1;
				}
			}

			if (IsTouchFireButton || IsTouchSecondaryFireButton)
			{
				return factor * BattleConfig.SensitivityXShoot;
			}
			else
			{
				return factor * BattleConfig.SensitivityX;
			}
		}

		float precisionModeSpeedFactor(float distance, float halfScreen)
		{
			float factor = 1f;
			if (IsTouchFireButton || IsTouchSecondaryFireButton)
			{
				factor = 1;
			}
			else if (!BattleConfig.YawSpeed)
			{
				factor = 1;
			}
			else
			{
				// Quarter tiers of 6, 3, 1.5 and 1 times SensitivityXPrecise; halfScreen 400 with
				// distance 250 passes the 200 mark and gives 3.
				if (distance >= 3 * halfScreen / 4f)
				{
					factor = 6;
				}
				else if (distance >= 2 * halfScreen / 4f)
				{
					factor = 3;
				}
				else if (distance >= halfScreen / 4f)
				{
					factor = 1.5f;
				}
				else
				{
					factor = 1;
				}
			}

			return factor * BattleConfig.SensitivityXPrecise;
		}

		public MobileTouch(Touch touch)
		{
			BeginTime = DateTime.Now;
			FingerID = touch.fingerId;
			BeginPosition = touch.position;
			LastPosition = touch.position;
			// Stamped only when the first sample already ends the touch, so a one-event tap still
			// has an end time.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				EndTime = DateTime.Now;
			}

			// Classed once by the starting position; later movement across the middle does not
			// change these flags.
			if (LeftScreenRect.Contains(touch.position))
				InLeftScreen = true;
			else
				InRightScreen = true;

			// UI hit detection runs only here, so the control name stays fixed even if the finger
			// slides onto another control.
			checkTouchUI(touch);
		}

		/// <summary>
		/// 使用touch的位置将所有包含这个位置的UI都挑出来，然后选取距离最近的一个作为触碰的UI
		/// </summary>
		/// <param name="touch">Touch.</param>
		private void checkTouchUI(Touch touch)
		{
			PointerEventData pointer = new PointerEventData(EventSystem.current);
			pointer.position = touch.position;
			List<RaycastResult> list = new List<RaycastResult>();
			// Needs an active EventSystem; RaycastAll fills list with every UI hit under the
			// point.
			EventSystem.current.RaycastAll(pointer, list);
			bool flag = false;
			GameObject topGameObject = null;
			float distance = 0f;
			foreach (RaycastResult rst in list)
			{
				// Only the UITouch layer counts. Buttons that are not interactable are skipped, so
				// the next candidate can win, while objects without a Button are always eligible.
				if (rst.gameObject.layer == LayerMask.NameToLayer("UITouch"))
				{
					var btn = rst.gameObject.GetComponent<Button>();
					if (btn != null && !btn.interactable)
					{
						continue;
					}
					// The first eligible hit is taken outright; a later hit replaces it only with
					// a strictly smaller distance, so ties keep the earlier one.
					if (!flag || rst.distance < distance)
					{
						flag = true;
						topGameObject = rst.gameObject;
						distance = rst.distance;
					}
				}
			}

			if (flag)
			{
				IsTouchUI = true;
				TouchUIName = topGameObject.name;
			}
		}

		public void Update(Touch touch)
		{
			// Measured from the previous call's position, so each history entry holds one step of
			// motion.
			PositionDelta = touch.position - LastPosition;
			// Counts as moved only when both axes change by more than 0.01, so a purely horizontal
			// or vertical step leaves IsMoveThisFrame false; IsMoved latches and is not cleared
			// here.
			if (Mathf.Abs(PositionDelta.x) > 0.01f && Mathf.Abs(PositionDelta.y) > 0.01f)
			{
				IsMoved = true;
				IsMoveThisFrame = true;
			}
			else
			{
				IsMoveThisFrame = false;
			}

			// One entry per call, including stationary and end phases, which LastStationaryCount
			// depends on.
			History.Add(new MobileTouchState(touch.position, PositionDelta, touch.phase));

			// Removing index 0 keeps at most MaxHistorySize entries, with the newest last.
			if (History.Count > MaxHistorySize)
				History.RemoveAt(0);

			// Updated only after the delta and history use the old value.
			LastPosition = touch.position;
			LastPhase = touch.phase;
		}

	}

	/// <summary>
	/// Snapshot of one Update call: position, step delta and phase.
	/// </summary>
	public class MobileTouchState
	{
		public Vector2 Position;
		public Vector2 PositionDelta;
		public TouchPhase Phase;

		public MobileTouchState(Vector2 pos, Vector2 delta, TouchPhase ph)
		{
			Position = pos;
			PositionDelta = delta;
			Phase = ph;
		}
	}
}
