/*
 * Each frame Update works out a set of modes (weapon, C4, bag, knife, precise attack, squat,
 * skill, relive) from player, control, battle and config state. Each update method compares the
 * new mode with its cached field and, only when they differ, hides the buttons it owns and shows
 * the ones the new mode needs. Several methods write the same objects (ButtonSquat, ButtonSkill,
 * ButtonFire), so the order of calls in Update decides which write wins within a frame. Other
 * per-frame methods refresh labels, skill cooldowns, scope buttons, bayonet and bomb buttons, the
 * three-slot weapon picker and the hero weapon power gauges. UpdateButtonPosition applies the
 * saved BattleConfig layout.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model.Weapon;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Login;
using SSJJ.UI;
using SSJJ.Data;
using Loader;

namespace SSJJ.Battle
{
	public partial class ButtonUI : MonoBehaviour
	{
		/// <summary>
		/// Cached weapon mode. It starts as None, which currentWeaponMode never returns, so the
		/// first Update always applies a layout. The other mode fields below start as None for the
		/// same reason.
		/// </summary>
		public WeaponMode Mode = WeaponMode.None;

		/// <summary>
		/// Last text written for each label, so drawBagInfo and drawWeaponInfo only recolour or
		/// rewrite a label when its value changes.
		/// </summary>
		string bagText = "";

		string weaponText = "";

		string clipText = "";

		/// <summary>
		/// Authored local positions of the three picker buttons, recorded once in Awake; display
		/// position i always maps to entry i.
		/// </summary>
		public List<Vector3> positionList = new List<Vector3>();

		/// <summary>
		/// Picker buttons in display order, with index 0 as the front (selected) slot. Reset
		/// rebuilds it in authored order; LowerToUpper and UpperToLower rotate it in place.
		/// </summary>
		public List<Button> weaponBtns = new List<Button>();

		public C4Mode C4Mode = C4Mode.None;
		public BagMode BagMode = BagMode.None;
		public KnifeMode KnifeMode = KnifeMode.None;
		public PreciseAttackMode PreciseAttackMode = PreciseAttackMode.None;
		public SkillMode SkillMode = SkillMode.None;
		public ReliveMode ReliveMode = ReliveMode.None;
		public SquatMode SquatMode = SquatMode.None;

		/// <summary>
		/// Collects the bag's three slot weapons; its dirty flag makes WeaponSwitch call Reset to
		/// rebuild the picker.
		/// </summary>
		WeaponSwitch weaponSwitch = new WeaponSwitch();
		bool hasExpland = false;

		/// <summary>
		/// Sorted slot list from the last Reset; its Count tells OnSelectWepn how many buttons take
		/// part in a rotation.
		/// </summary>
		List<SelectWeapon> weapons = new List<SelectWeapon>();
	
	
		/// <summary>
		/// Last slot number passed to SelectWepon (1 to 4); repeats are ignored, and a bag change
		/// puts it back to 1.
		/// </summary>
		int lastId = 1;
		/// <summary>
		/// Last field of view handled by drawSniperBtn. It starts at 0, so the first frame with a
		/// player entity applies the scope layout.
		/// </summary>
		int fov;

		/// <summary>
		/// Visibility last applied to the bayonet and bomb images. Both start true, so the first
		/// frame whose condition fails disables the image, and later frames only write on a change.
		/// </summary>
		bool showBayonet = true;
		bool showBomb = true;
		/// <summary>
		/// True while the powerToZero coroutine started by UpdateSanDanPowerProgress is running.
		/// </summary>
		bool startPowerToZero = false;

		/// <summary>
		/// Picks the weapon layout. Missing career or weapon, disabled control and death give
		/// Empty. An observer gives Observer before the death test. Then career families are
		/// checked in order: heroes, mech near, mech far, empress/queen and doun. Only the other
		/// careers fall back to the weapon type. Example: career "hero" gives HeroKnife, any other
		/// hero career gives HeroGun, and an ordinary player holding a sniper rifle gives
		/// SniperRifle.
		/// </summary>
		WeaponMode currentWeaponMode()
		{
			string career = MyPlayerManager.Instance.MyEntity != null ? MyPlayerManager.Instance.MyEntity.Career : null;
			BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;

			if (career == null || weapon == null)
				return WeaponMode.Empty;

			if (!ControlManager.Instance.ControlEnabled)
				return WeaponMode.Empty;

			if (MyPlayerManager.Instance.isObserver)
				return WeaponMode.Observer;

			if (MyPlayerManager.Instance.MyEntity.IsDead)
				return WeaponMode.Empty;

			if (PlayerCareerConstant.isHero(career))
			{
				if(career == "hero" || career == "herowoman")
					return WeaponMode.HeroKnife;
				else
					return WeaponMode.HeroGun;
			}
			else if (PlayerCareerConstant.isMechNear(career))
			{
				return WeaponMode.MechNear;
			}
			else if (PlayerCareerConstant.isMechFar(career))
			{
				return WeaponMode.MechFar;
			}
			else if (PlayerCareerConstant.isEmpress(career))
			{
				if (PlayerCareerConstant.isQueen(career))
				{

					// Among queen careers the weapon name decides: death_ray gets the gun layout
					// through Death_Ray, and anything else gets Queen.
					if(weapon.WeaponName == "death_ray"){
						return WeaponMode.Death_Ray;
					}else{
						return WeaponMode.Queen;
					}
					
				}
				else
					return WeaponMode.Paw;
			}
			else if (PlayerCareerConstant.isDoun(career))
				return WeaponMode.Paw;
			else if (career != null && weapon != null)
			{
				if (weapon.Type == WeaponType.WEAPONTYPE_KNIFE)
					return WeaponMode.Knife;
				else if (weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE)
					return WeaponMode.SniperRifle;
				else if (weapon.Type == WeaponType.WEAPONTYPE_BOMB)
					return WeaponMode.Bomb;
				else if (weapon.Type == WeaponType.WEAPONTYPE_C4)
					return WeaponMode.C4;
				else
					return WeaponMode.Gun;
			}
			return WeaponMode.Empty;
		}

		/// <summary>
		/// Returns Unkown unless control is on, the race is an explosion rule and the player is a
		/// living non-observer entity. Team 2 then gets PoliceActive or PoliceDeactive from
		/// PoliceC4Active. Any other team is judged by whether the current bag holds a C4 weapon
		/// and, if so, by RobberC4Active.
		/// </summary>
		C4Mode currentC4Mode()
		{
			if (!ControlManager.Instance.ControlEnabled)
				return C4Mode.Unkown;

			if (!Rule.isExploade(BattleGameManager.Instance.RaceType))
				return C4Mode.Unkown;

			if (MyPlayerManager.Instance.MyEntity == null)
				return C4Mode.Unkown;

			if (MyPlayerManager.Instance.isObserver)
				return C4Mode.Unkown;

			if (MyPlayerManager.Instance.MyEntity.IsDead)
				return C4Mode.Unkown;

			if (MyPlayerManager.Instance.MyEntity.Team == 2)
			{
				if (MyPlayerManager.Instance.PoliceC4Active)
					return C4Mode.PoliceActive;
				else
					return C4Mode.PoliceDeactive;
			}

			if (MyPlayerManager.Instance.MyBagList.CurrentBag.c4Weapon == null)
				return C4Mode.RobberWithoutC4;
			else if (MyPlayerManager.Instance.RobberC4Active)
				return C4Mode.RobberWithC4Active;
			else
				return C4Mode.RobberWithC4Deactive;
		}

		/// <summary>
		/// With no entity the result is Unkown. An entity that may change bags gets CanChange on a
		/// test login. Otherwise it needs more than one bag in the lobby user info; for example,
		/// one bag gives CannotChange.
		/// </summary>
		BagMode currentBagMode()
		{
			if (MyPlayerManager.Instance.MyEntity == null)
				return BagMode.Unkown;
			if (MyPlayerManager.Instance.MyEntity.CanChangeBag)
			{
				if (LoginManager.IsTestLogin)
				{
					return BagMode.CanChange;
				}
				else
				{
					if (LobbyManager.Instance.userInfo.bagBeanVec.Count > 1)
					{
						return BagMode.CanChange;
					}
					else
					{
						return BagMode.CannotChange;
					}
				}
			}
			return BagMode.CannotChange;
		}

		/// <summary>
		/// AutoFireMode is checked first, so with both flags set only the main knife indicator is
		/// shown.
		/// </summary>
		KnifeMode currentKinfeMode()
		{
			if (MyPlayerManager.Instance.AutoFireMode)
				return KnifeMode.AutoKnife;
			else if (MyPlayerManager.Instance.AutoSecondFireMode)
				return KnifeMode.AutoSecondaryKnife;
			return KnifeMode.Unkown;
		}

		/// <summary>
		/// Besides returning the mode, a missing or dead entity also clears AutoSquatMode.
		/// Squatting requires canSquat and a visible jump button; updateWeaponMode sets that button
		/// earlier in the same Update.
		/// </summary>
		SquatMode currentSquatMode()
		{
			if (MyPlayerManager.Instance.MyEntity == null || MyPlayerManager.Instance.MyEntity.IsDead)
			{
				MyPlayerManager.Instance.AutoSquatMode = false;
				return SquatMode.Unkown;
			}

			if (MyPlayerManager.Instance.isObserver)
				return SquatMode.CannotSquat;

			// 蹲下
			if (MyPlayerManager.Instance.canSquat && ButtonJump.activeSelf)
			{
				if (MyPlayerManager.Instance.AutoSquatMode)
					return SquatMode.AutoSquat;
				else
					return SquatMode.CanSquat;
			}
			return SquatMode.CannotSquat;
		}

		/// <summary>
		/// First branch: auto-fire race, not big-head, not PvE, and a non-sniper weapon. There the
		/// weapon's CanAutoFire gives NoPrecise, or Unkown to hide the fire button, else Aim.
		/// Otherwise, with precision off, NoPrecise is returned for big-head, manual-fire or PvE
		/// races. The only case that falls through is an auto-fire race whose weapon is null or a
		/// sniper rifle. That case and every precision-on case end in Zooming until the zoom
		/// completes, then Aim or Fire by PrecisionMode.
		/// </summary>
		PreciseAttackMode currentPreciseAttackMode()
		{
			// The null test on CurrentWeapon must come before its Type and CanAutoFire are read; a
			// null weapon drops to the else branch.
			if (BattleGameManager.Instance.IsAutoFireMode && !Rule.isBigHeadMode(BattleGameManager.Instance.RaceType) && !Rule.isPve(BattleGameManager.Instance.RaceType) && MyPlayerManager.Instance.CurrentWeapon != null && MyPlayerManager.Instance.CurrentWeapon.Type != WeaponType.WEAPONTYPE_SNIPER_RIFLE)
			{
				if (MyPlayerManager.Instance.CurrentWeapon.CanAutoFire())
				{
					if (MyPlayerManager.Instance.CurrentWeapon.AutoFireHideFireButton)
						return PreciseAttackMode.Unkown;
					else
						return PreciseAttackMode.NoPrecise;
				}
				else
				{
					return PreciseAttackMode.Aim;
				}
			}
			else
			{
				if (!BattleConfig.IsPrecision)
				{
					if (BattleGameManager.Instance.IsAutoFireMode && Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
					{
						return PreciseAttackMode.NoPrecise;
					}
					if (!BattleGameManager.Instance.IsAutoFireMode)
					{
						return PreciseAttackMode.NoPrecise;
					}
					if (Rule.isPve(BattleGameManager.Instance.RaceType))
					{
						return PreciseAttackMode.NoPrecise;
					}
				}
				if (!MyPlayerManager.Instance.IsPrecisionZoomComplete)
					return PreciseAttackMode.Zooming;
				else
				{
					if (!MyPlayerManager.Instance.PrecisionMode)
						return PreciseAttackMode.Aim;
					else
						return PreciseAttackMode.Fire;
				}
			}
		}

		/// <summary>
		/// The skill button is only offered to empress and doun careers, and only while control is
		/// enabled.
		/// </summary>
		SkillMode currentSkillMode()
		{
			if (MyPlayerManager.Instance.MyEntity == null)
				return SkillMode.Off;

			if (!ControlManager.Instance.ControlEnabled)
			{
				return SkillMode.Off;
			}

			string career = MyPlayerManager.Instance.MyEntity.Career;
			if (PlayerCareerConstant.isEmpress(career) || PlayerCareerConstant.isDoun(career))
				return SkillMode.On;
			else
				return SkillMode.Off;
		}

		/// <summary>
		/// When the mode changes, every button this method owns is hidden first, then the switch
		/// shows the set for the new mode. Empty and any unlisted mode leave them all hidden.
		/// updateSquatMode and updateSkillMode run later in Update and can override ButtonSquat and
		/// ButtonSkill. Example: Queen shows no skill button here, but queen is an empress career,
		/// so updateSkillMode turns it on in the same frame.
		/// </summary>
		void updateWeaponMode()
		{
			WeaponMode mode = currentWeaponMode();
			if (mode == Mode)
				return;

			Mode = mode;

			ObserverPanel.SetActive(false);
			KnifePanel.SetActive(false);
			ManualKnifeAttack.SetActive(false);
			FXPanel.SetActive(false);
			PawPanel.SetActive(false);
			GunPanel.SetActive(false);
			BombPanel.SetActive(false);
			PrecisePanel.SetActive(false);
			ButtonSquat.SetActive(false);
			ButtonJump.SetActive(false);
			BagPanel.SetActive(false);
			ButtonReload.SetActive(false);
			ButtonSkill.SetActive(false);
			// A live mode has updateSkillMode show the skill button again; Empty (as when dead) keeps it hidden.
			if (Mode != WeaponMode.Empty)
				SkillMode = SkillMode.None;

			switch (Mode)
			{
				// Observers get only the observer panel; jump, squat and weapon panels stay
				// hidden.
				case WeaponMode.Observer: ObserverPanel.SetActive(true); break;
				case WeaponMode.HeroKnife:
					KnifePanel.SetActive(true);
					ManualKnifeAttack.SetActive(true);
					FXPanel.SetActive(true);
					ButtonJump.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.HeroGun:
					GunPanel.SetActive(true);
					ManualKnifeAttack.SetActive(true);
					ButtonJump.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.Paw:
					PawPanel.SetActive(true);
					ManualKnifeAttack.SetActive(true);
					FXPanel.SetActive(true);
					ButtonJump.SetActive(true);
					// Paw is the only mode that shows the skill button here; with SkillMode reset
					// to None, updateSkillMode then keeps or hides it according to the career.
					ButtonSkill.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.Gun:
					GunPanel.SetActive(true);
					PrecisePanel.SetActive(true);
					ButtonJump.SetActive(true);
					BagPanel.SetActive(true);
					ButtonReload.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.Knife:
					KnifePanel.SetActive(true);
					ManualKnifeAttack.SetActive(true);
					FXPanel.SetActive(true);
					ButtonJump.SetActive(true);
					BagPanel.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.SniperRifle:
					GunPanel.SetActive(true);
					ButtonJump.SetActive(true);
					BagPanel.SetActive(true);
					ButtonReload.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.Bomb:
					BombPanel.SetActive(true);
					ButtonJump.SetActive(true);
					BagPanel.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.Queen:
					PawPanel.SetActive(true);
					FXPanel.SetActive(true);
					ButtonJump.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.Death_Ray:
					GunPanel.SetActive(true);
					ButtonJump.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.C4:
					ButtonJump.SetActive(true);
					BagPanel.SetActive(true);
					ButtonSquat.SetActive(true);
					break;
				case WeaponMode.MechNear:
					FXPanel.SetActive(true);
					KnifePanel.SetActive(true);
					ButtonSquat.SetActive(true);
					ButtonJump.SetActive(true);
					ManualKnifeAttack.SetActive(true);
					break;
				case WeaponMode.MechFar:
					GunPanel.SetActive(true);
					ButtonSquat.SetActive(true);
					ButtonJump.SetActive(true);
					ManualKnifeAttack.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// The C4 throw button is judged every frame, before the change test. It is shown only when
		/// the entity holds weapon slot 5 with control on, outside the ghost explosion rule and not
		/// as an observer. When MyEntity is null the button keeps its last state.
		/// </summary>
		void updateC4Mode()
		{
			C4Mode mode = currentC4Mode();

			if (MyPlayerManager.Instance.MyEntity != null)
			{
				if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == 5 && ControlManager.Instance.ControlEnabled && !Rule.isGhostExpode(BattleGameManager.Instance.RaceType) && !MyPlayerManager.Instance.isObserver)
				{
					ButtonC4Throw.gameObject.SetActive(true);
				}
				else {
					ButtonC4Throw.gameObject.SetActive(false);
				}
			}
			// Only the plant, defuse and place buttons below are gated by a change of C4 mode.
			if (mode == C4Mode)
				return;

			C4Mode = mode;

			ButtonC4.SetActive(false);
			ButtonDemolition.gameObject.SetActive(false);
			ButtonC4Fire.gameObject.SetActive(false);

			switch (C4Mode)
			{
				case C4Mode.PoliceDeactive:
					ButtonDemolition.gameObject.SetActive(false);
					break;
				case C4Mode.PoliceActive:
					ButtonDemolition.gameObject.SetActive(true);
					break;
				case C4Mode.RobberWithC4Deactive:
					ButtonC4.SetActive(true);
					break;
				case C4Mode.RobberWithC4Active:
					ButtonC4.SetActive(true);
					ButtonC4Fire.gameObject.SetActive(true);
					break;
				case C4Mode.RobberWithoutC4:
					// A robber without C4 gets all three buttons hidden by the reset above, then
					// CloseC4Button.
					CloseC4Button();
					break;
			}

			// Repeats the ghost-explosion rule on mode-change frames; the per-frame block above
			// already hides the throw button under that rule.
			if (Rule.isGhostExpode(BattleGameManager.Instance.RaceType))
			{
				ButtonC4Throw.gameObject.SetActive(false);
			}
		}

		void CloseC4Button()
		{
		}

		/// <summary>
		/// ButtonBag is only shown for CanChange; CannotChange and Unkown leave it hidden.
		/// </summary>
		void updateBagMode()
		{
			BagMode mode = currentBagMode();
			if (mode == BagMode)
				return;

			BagMode = mode;

			ButtonBag.SetActive(false);

			switch (BagMode)
			{
				case BagMode.CanChange:
					ButtonBag.SetActive(true);
					break;
				case BagMode.CannotChange:
					break;
			}
		}

		/// <summary>
		/// Not cached: every frame FireSelected mirrors MechAutoAttack while the player is alive
		/// with control and manual knife attack on, and is hidden otherwise.
		/// </summary>
		void updateFireMode()
		{
			if (FireSelected == null)
				return;

			if (MyPlayerManager.Instance.MyEntity != null &&
				!MyPlayerManager.Instance.MyEntity.IsDead &&
				ControlManager.Instance.ControlEnabled &&
				BattleConfig.ManualKnifeAttack)
			{
				FireSelected.SetActive(MyPlayerManager.Instance.MechAutoAttack);
			}
			else
			{
				FireSelected.SetActive(false);
			}
		}

		/// <summary>
		/// ImageKnife marks automatic main-knife attacks and ImageSecondaryKnife the secondary one;
		/// Unkown hides both.
		/// </summary>
		void updateKnifeMode()
		{
			KnifeMode mode = currentKinfeMode();
			if (mode == KnifeMode)
				return;

			KnifeMode = mode;

			ImageKnife.SetActive(false);
			ImageSecondaryKnife.SetActive(false);

			switch (KnifeMode)
			{
				case KnifeMode.AutoKnife:
					ImageKnife.SetActive(true);
					break;
				case KnifeMode.AutoSecondaryKnife:
					ImageSecondaryKnife.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// Runs after updateWeaponMode, so on the frames where the squat mode changes, this choice
		/// overrides the ButtonSquat value set by the weapon layout. On other frames the weapon
		/// layout's value stands.
		/// </summary>
		void updateSquatMode()
		{
			SquatMode mode = currentSquatMode();
			if (mode == SquatMode)
				return;

			SquatMode = mode;

			ImageSquat.SetActive(false);
			ButtonSquat.SetActive(false);

			switch (SquatMode)
			{
				case SquatMode.CanSquat:
					ButtonSquat.SetActive(true);
					ImageSquat.SetActive(false);
					break;

				case SquatMode.AutoSquat:
					ButtonSquat.SetActive(true);
					ImageSquat.SetActive(true);
					break;
				case SquatMode.None:
				case SquatMode.CannotSquat:
				case SquatMode.Unkown:
					ButtonSquat.SetActive(false);
					ImageSquat.SetActive(false);
					break;
			}
		}

		/// <summary>
		/// Zooming and Unkown hide the normal, aim and attack fire buttons alike. Aim shows the aim
		/// button together with the normal fire button. Fire shows only the precise attack button.
		/// </summary>
		void updatePreciseAttackMode()
		{
			PreciseAttackMode mode = currentPreciseAttackMode();
			if (mode == PreciseAttackMode)
				return;

			PreciseAttackMode = mode;

			ButtonFire.SetActive(false);
			ButtonPreciseFireAim.SetActive(false);
			ButtonPreciseFireAttack.SetActive(false);

			switch (PreciseAttackMode)
			{
				case PreciseAttackMode.Zooming:
					break;
				case PreciseAttackMode.Aim:
					ButtonPreciseFireAim.SetActive(true);
					ButtonFire.SetActive(true);
					break;
				case PreciseAttackMode.Fire:
					ButtonPreciseFireAttack.SetActive(true);
					break;
				case PreciseAttackMode.NoPrecise:
					ButtonFire.SetActive(true);
					break;
				case PreciseAttackMode.None:
					break;
			}
		}

		/// <summary>
		/// updateWeaponMode sets SkillMode to None on a live mode change, which forces this method
		/// to rewrite ButtonSkill in the same frame even when the computed mode is unchanged.
		/// </summary>
		void updateSkillMode()
		{
			SkillMode mode = currentSkillMode();
			if (SkillMode == mode)
				return;

			SkillMode = mode;

			ButtonSkill.SetActive(false);

			switch (SkillMode)
			{
				case SkillMode.On:
					ButtonSkill.SetActive(true);
					break;
				case SkillMode.Off:
					break;
			}
		}

		/// <summary>
		/// Raises the global OnSettingButton event and hides the small-map button while settings
		/// are in use.
		/// </summary>
		public void onSettingButton()
		{
			EventManager.Instance.RaiseEvent("OnSettingButton", null, null, true);

			ButtonSmallMap.gameObject.SetActive(false);
		}

		/// <summary>
		/// Does nothing when no radar UI is registered.
		/// </summary>
		public void onSmallMapButton()
		{
			if (BaseRaderUI.raderUI != null)
				BaseRaderUI.raderUI.ShowSmallMap();
		}

		/// <summary>
		/// The bag label shows the current weapon's name and is only updated while the bag can be
		/// changed. A test login passes the fixed value 2 to WeaponNameColor instead of the name.
		/// </summary>
		void drawBagInfo()
		{
			if (MyPlayerManager.Instance.MyBagList == null)
				return;
			
			if (MyPlayerManager.Instance.CurrentWeapon == null)
				return;

			if (BagText == null)
				return;

			//判断有没有换背包的按钮，PVEroom不能换背包所以BagMode为不可换背包
			if (BagMode == BagMode.CanChange)
			{
                if (bagText != MyPlayerManager.Instance.CurrentWeapon.WeaponName)
                {
                    bagText = MyPlayerManager.Instance.CurrentWeapon.WeaponName;
                    if (LoginManager.IsTestLogin)
                        WeaponNameColor.SetColorName(BagText.gameObject, 2);
                    else
                        WeaponNameColor.SetColorName(BagText.gameObject, bagText);
                }				
			}
		}

		/// <summary>
		/// Each label is written only when its text changes; the clip label reads "magazine /
		/// carried", for example 30 rounds loaded and 90 carried gives "30 / 90".
		/// </summary>
		void drawWeaponInfo()
		{
			BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;
			if (weapon == null)
				return;

			if (weaponText != weapon.WeaponName)
			{
				weaponText = weapon.WeaponName;
				WeaponText.text = weaponText;
				if (LoginManager.IsTestLogin)
					WeaponNameColor.SetColorName(WeaponText.gameObject, 2);
				else
					WeaponNameColor.SetColorName(WeaponText.gameObject, weaponText);
			}

			if (clipText != weapon.Clip + " / " + weapon.CarryClip)
			{
				clipText = weapon.Clip + " / " + weapon.CarryClip;
				ClipText.text = clipText;
			}
		}

		/// <summary>
		/// Acts only when the entity's Fov changes. 90 hides the scope buttons and shows settings.
		/// 40 shows the one-size and close-scope buttons. 10 shows the two-size and close-scope
		/// buttons. Any other value changes no button but is still cached, so it is not handled
		/// again until Fov changes.
		/// </summary>
		void drawSniperBtn()
		{
			if (MyPlayerManager.Instance.MyEntity == null) return;

			if (fov != MyPlayerManager.Instance.MyEntity.Fov)
			{
				fov = MyPlayerManager.Instance.MyEntity.Fov;
				switch (fov)
				{
					case 90:
                        OneSizeButton.gameObject.SetActive(false);
                        TwoSizeButton.gameObject.SetActive(false);
                        ButtonFireClose.gameObject.SetActive(false);
                        if (SettingButton != null)
                        {
                            SettingButton.gameObject.SetActive(true);
                        }
                        break;
                    case 40:
                        OneSizeButton.gameObject.SetActive(true);
                        TwoSizeButton.gameObject.SetActive(false);
                        ButtonFireClose.gameObject.SetActive(true);
                        if (SettingButton != null)
                            SettingButton.gameObject.SetActive(false);
                        break;
                    case 10:
                        OneSizeButton.gameObject.SetActive(false);
                        TwoSizeButton.gameObject.SetActive(true);
                        ButtonFireClose.gameObject.SetActive(true);
                        if (SettingButton != null)
                            SettingButton.gameObject.SetActive(false);
                        break;
				}
			}
		}

        /// <summary>
        /// While shown, the sprite and the usable mark are refreshed every frame; the image's
        /// enabled flag is only written when visibility flips, using showBayonet as the last state.
        /// </summary>
        void updateBayonet()
		{


            if (ControlManager.Instance.ControlEnabled && !MyPlayerManager.Instance.isObserver && MyPlayerManager.Instance.CurrentWeapon != null && MyPlayerManager.Instance.CurrentWeapon.HasBayonet)
            {

                ButtonBayonet.sprite = GetBayonetsSprite();
                IsShowSpecialMode(ButtonBayonet);
                if (showBayonet == false)
                {
                    showBayonet = true;
                    ButtonBayonet.enabled = true;
                }
            }
            else
            {
                IsShowSpecialMode(ButtonBayonet);
                if (showBayonet == true)
                {
                    showBayonet = false;
                    ButtonBayonet.enabled = false;

                    // Hiding the button also hides the usable mark child created by
                    // IsShowSpecialMode.
                    if (ButtonBayonet.transform.childCount > 0)
                    {
                        Image childMark = ButtonBayonet.transform.GetChild(0).GetComponent<Image>();
                        if (childMark != null)
                            childMark.gameObject.SetActive(false);
                    }
                }
            }
		}

        /// <summary>
        /// Picks the secondary-action sprite, tested in this order: FAMAS, GLOCK and QBZ97 share
        /// one sprite, then grenade weapons, then DOUBLE_FMG_DARK, then bows. A bow gets the
        /// change-arrow sprite in PvE and null elsewhere; any other weapon gets the plain bayonet
        /// sprite.
        /// </summary>
        Sprite GetBayonetsSprite()
        {
                if (MyPlayerManager.Instance.CurrentWeapon is Weapon_FAMAS
                || MyPlayerManager.Instance.CurrentWeapon is Weapon_GLOCK
                || MyPlayerManager.Instance.CurrentWeapon is Weapon_QBZ97)
                {
                    return AssetManager.GetSprite("Scenes/scene_battle_asset", "ButtonWeaponFire3");
                }
                else if (WeaponConstant.CurWeaponIsGrenadeWeapon())
                {
                    return AssetManager.GetSprite("Scenes/scene_battle_asset", "ButtonWeaponGrenade");
                }
                else if (MyPlayerManager.Instance.CurrentWeapon is Weapon_DOUBLE_FMG_DARK)
                {
                    return AssetManager.GetSprite("Scenes/scene_battle_asset", "doubleAttack");
                }
                else if (WeaponConstant.IsBowWeapon(MyPlayerManager.Instance.CurrentWeapon.WeaponName))
                {
                    if (Rule.isPve(BattleGameManager.Instance.RaceType))
                        return AssetManager.GetSprite("Scenes/scene_battle_asset", "changeArrow");
                    else
                        return null;
                }
                else
                {
                    return AssetManager.GetSprite("Scenes/scene_battle_asset", "BayonetButton");
                }
        }

        /// <summary>
        /// The first call creates a child named mark with the cannot-use sprite, hidden; later
        /// calls reuse child 0. The parameter hides the field of the same name. The mark shows, at
        /// half the configured alpha, when a special-mode weapon is unusable. For FAMAS, GLOCK,
        /// QBZ97 and the dual gun that means specialMode is off. For grenade weapons it means
        /// specialMode is on. Example: FAMAS with specialMode true shows no mark and full alpha.
        /// </summary>
        void IsShowSpecialMode(Image ButtonBayonet)
        {
            if (ButtonBayonet.transform.childCount == 0)
            {
                GameObject obj = new GameObject("mark");
                // Assigning parent keeps the world position, so local position and scale are reset
                // right after to centre the mark on the button at its natural size.
                obj.transform.parent = ButtonBayonet.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.AddComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "cannotuse");
                obj.SetActive(false);
            }
            Image childMark = ButtonBayonet.transform.GetChild(0).GetComponent<Image>() ?? ButtonBayonet.transform.GetChild(0).gameObject.AddComponent<Image>();

            bool curWeaponIsGrenadeWeapon = WeaponConstant.CurWeaponIsGrenadeWeapon();
            if (MyPlayerManager.Instance.CurrentWeapon is Weapon_FAMAS
                || MyPlayerManager.Instance.CurrentWeapon is Weapon_GLOCK
                || curWeaponIsGrenadeWeapon
                || MyPlayerManager.Instance.CurrentWeapon is Weapon_QBZ97
                || MyPlayerManager.Instance.CurrentWeapon is Weapon_DOUBLE_FMG_DARK
                )
            {
                bool currentSpecialMode = false;
                if (MyPlayerManager.Instance.CurrentWeapon is Weapon_DOUBLE_FMG_DARK)
                    currentSpecialMode = MyPlayerManager.Instance.CurrentWeapon.notResetSpecialMode;
                else
                    currentSpecialMode = MyPlayerManager.Instance.CurrentWeapon.specialMode;

                if ((currentSpecialMode && !curWeaponIsGrenadeWeapon) || (!currentSpecialMode && curWeaponIsGrenadeWeapon))
                {
                    childMark.SetNativeSize(); 
                    childMark.gameObject.SetActive(false);

                    ButtonBayonet.color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
                }
                else
                {
                    childMark.SetNativeSize(); 
                    childMark.gameObject.SetActive(true);
                    // Alpha is half of the configured bayonet alpha, so repeated calls keep the
                    // same value. 1.0 becomes 0.5 on every unusable frame.
                    ButtonBayonet.color = new Color(1, 1, 1, 0.5f * BattleConfig.ButtonBayonetAlpha);
                }

            }
            else
            {
                childMark.SetNativeSize();
                childMark.gameObject.SetActive(false);

                ButtonBayonet.color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
            }
        }

        /// <summary>
        /// The bomb image is enabled only when the player is alive, controlling, not an observer
        /// and not already holding the bomb, and bag slot 4 has ammunition left (Clip above 0);
        /// like the bayonet, it is only written on a change.
        /// </summary>
        void updateBombButton()
		{
			if (ControlManager.Instance.ControlEnabled && !MyPlayerManager.Instance.isObserver && MyPlayerManager.Instance.MyEntity != null &&
				!MyPlayerManager.Instance.MyEntity.IsDead && MyPlayerManager.Instance.CurrentWeapon != null && MyPlayerManager.Instance.CurrentWeapon.Type != WeaponType.WEAPONTYPE_BOMB && MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(4) != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(4).Clip > 0)
			{
				if (showBomb == false)
				{
					showBomb = true;
					BombButton.enabled = true;
				}
			}
			else
			{
				if (showBomb == true)
				{
					showBomb = false;
					BombButton.enabled = false;
				}
			}
		}

		/// <summary>
		/// Mode updates run first and their order matters. updatePreciseAttackMode sets the fire
		/// buttons. updateWeaponMode then lays out panels. updateSquatMode and updateSkillMode come
		/// after it so they can override its squat and skill choices. The draw and gauge steps
		/// follow, and the observer hide runs last so it wins over everything else.
		/// </summary>
		public void Update()
		{
			updateBagMode();
			updateFireMode();
			updateKnifeMode();
			updatePreciseAttackMode();
			updateWeaponMode();
			updateC4Mode();
			updateReliveMode();
			updateSquatMode();
			updateSkillMode();
			drawSkillIcon();

			drawBagInfo();

			drawWeaponInfo();

			drawSniperBtn();

			updateBayonet();
			updateBombButton();

			DrawGoodGame();

			UpdateSelectWeapons();

			UpdateRpkSkill();
            // Only one hero gauge updates per frame, picked by the weapon's class; any other
            // weapon hides the shared power button.
            if (MyPlayerManager.Instance.CurrentWeapon is Weapon_SANDAN_HERO)
                UpdateSanDanPowerProgress();
            else if (MyPlayerManager.Instance.CurrentWeapon is Weapon_AK47_HERO)
            {
                UpdateAkPowerProgress();
            }
            else if (MyPlayerManager.Instance.CurrentWeapon is Weapon_M4A1_HERO)
            {
                UpdateM4PowerProgress();
            }
            else
            {
                HeroWeaponPowerBtn.gameObject.SetActive(false);
            }

			DrawFireButton();
			UpdateManualKnifeButton();
			UpdateAutoFireButton();

			// Uses ClientEntityManager's observer flag, unlike the mode methods, which read
			// MyPlayerManager's.
			if (ClientEntityManager.Instance.isObserver == true)
			{
				SetButtonsActivity(false);
			}
		}

		/// <summary>
		/// Outside PvE the toggle is left as it is, which after Awake means hidden.
		/// </summary>
		void UpdateAutoFireButton()
		{
			if (Rule.isPve(BattleGameManager.Instance.RaceType))
			{
				BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;
				if (weapon != null && (weapon.Type == WeaponType.WEAPONTYPE_PISTOL || weapon.Type == WeaponType.WEAPONTYPE_RIFLE || weapon.Type == WeaponType.WEAPONTYPE_SHOTGUN))
				{
					ManualFire.SetActive(true);
				}
				else
				{
					ManualFire.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Mirrors the config flag every frame, so changes made outside OnKnifeAttackOn also reach
		/// the indicators.
		/// </summary>
		void UpdateManualKnifeButton()
		{
			ManualKnifeAttackOn.SetActive(BattleConfig.ManualKnifeAttack);
			ManualKnifeAttackOff.SetActive(!BattleConfig.ManualKnifeAttack);
		}

        /// <summary>
        /// Slopes of the 60° and 30° lines, about 1.732 and 0.577.
        /// </summary>
        float maxProportion { get { return Mathf.Tan(60f * Mathf.Deg2Rad); } }
        float minProportion { get { return Mathf.Tan(30f * Mathf.Deg2Rad); } }

		#region weapon switch

		/// <summary>
		/// Refreshes the weapon picker. A new bag ID resets lastId and marks the picker dirty. For
		/// slots 1 to 4 the info text shows the name, and the clip as green loaded count plus white
		/// "/carried". Example: 30 and 90 give
		/// "&lt;color=#50f02c&gt;30&lt;/color&gt;&lt;color=#ffffff&gt;/90&lt;/color&gt;", and
		/// MaxCarryClip 0 gives an empty clip text. Picker slots 0, 1 and 2 take the bag's first,
		/// secondary and melee weapons, and a dirty picker is rebuilt by Reset.
		/// </summary>
		void WeaponSwitch()
		{
			PlayerBag bag = MyPlayerManager.Instance.CurrentBag;
			BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;
			if (bag == null || weapon == null)
				return;
			
			if (bagId != bag.BagID)
			{
				lastId = 1;
				bagId = bag.BagID;
				weaponSwitch.dirty = true;
			}

			if (MyPlayerManager.Instance.MyEntity.CurrentWeapon > 0 && MyPlayerManager.Instance.MyEntity.CurrentWeapon < 5)
			{
				WeaponNameColor.SetColorName(SelectWeaponName.gameObject, weapon.WeaponName);
				if (MyPlayerManager.Instance.CurrentWeapon.MaxCarryClip == 0)
				{
					SelectWeaponClip.text = "";
				}
				else {
					SelectWeaponClip.text = string.Format("<color=#50f02c>{0}</color><color=#ffffff>{1}</color>"
						, MyPlayerManager.Instance.CurrentWeapon.Clip, "/" + MyPlayerManager.Instance.CurrentWeapon.CarryClip);
				}

				HideThrownBtn();
			}

			if (bag.firstWeapon != null)
			{
				weaponSwitch.AddWeapon(0, bag.firstWeapon);
			}
			else
			{
				weaponSwitch.RemoveWeapon(0);
			}

			if (bag.secondaryWeapon != null)
			{
				weaponSwitch.AddWeapon(1, bag.secondaryWeapon);
			}
			else
			{
				weaponSwitch.RemoveWeapon(1);
			}
			if (bag.meleeWeapon != null)
			{
				weaponSwitch.AddWeapon(2, bag.meleeWeapon);
			}
			else
			{
				weaponSwitch.RemoveWeapon(2);
			}

			if (weaponSwitch.dirty)
			{
				Reset();
			}
		}

		/// <summary>
		/// Restores the authored button order, hides all three, then takes the sorted slot list.
		/// Each entry's Index (0 to 2) chooses the button and its place in the list chooses the
		/// position. Example: indices [2, 0] put ThirdWeaponBtn in front and FirstWeaponBtn second,
		/// and leave ScdWeaponBtn hidden. The front entry is full size and opaque and becomes
		/// changeButton. Others are shown at 0.8 scale, 0.8 alpha and with a half-transparent icon.
		/// </summary>
		public void Reset()
		{
			weaponBtns.Clear();
			weaponBtns.Add(FirstWeaponBtn);
			weaponBtns.Add(ScdWeaponBtn);
			weaponBtns.Add(ThirdWeaponBtn);

			for (int i = 0; i < weaponBtns.Count; i++)
			{
				weaponBtns[i].gameObject.SetActive(false);
			}
			weapons = weaponSwitch.Sort();

			int count = weapons.Count;
			for (int i = 0; i < count; i++)
			{
				int btnIndex = weapons[i].Index;
				weaponBtns[btnIndex].transform.SetParent(SelectWeaponRoot.transform);
				weaponBtns[btnIndex].transform.localPosition = positionList[i];

				if (i == 0)
				{
					changeButton = weaponBtns[btnIndex];
					weaponBtns[btnIndex].transform.localScale = Vector3.one;
					weaponBtns[btnIndex].image.color = new Color(1, 1, 1, 1f);
					weaponBtns[btnIndex].transform.GetChild(0).GetComponent<Image>().color = Color.white;
				}
				else
				{
					weaponBtns[btnIndex].transform.localScale = Vector3.one * 0.8f;
					weaponBtns[btnIndex].image.color = new Color(1, 1, 1, 0.8f);
					weaponBtns[btnIndex].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				}
				// Icons load through a coroutine from the Weapons/weapon_<name> asset as
				// icon_<name>, so the image may keep its old sprite for a few frames.
				this.StartCoroutine(GameObjectExt.LoadSprite(weaponBtns[btnIndex].transform.GetChild(0).GetComponent<Image>(), "Weapons/weapon_" + weapons[i].Name, "icon_" + weapons[i].Name));
				weaponBtns[btnIndex].gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Ignores 0 and the slot already selected. Leaving slot 4 restores the front icon that
		/// OnSelectForthWepn replaced. Slots 1 to 3 bring that picker button to the front; slot 4
		/// only swaps the front icon. Example: 4 then 1 restores the saved sprite, then runs
		/// OnSelectFirstWepn. Any other id is still recorded in lastId.
		/// </summary>
		public void SelectWepon(int weaponID)
		{
			if (weaponID != 0 && lastId != weaponID)
			{
				if (lastId == 4)
				{
					if (changeSprite != null && changeImage != null)
					{
						changeImage.sprite = changeSprite;
					}
				}

				switch (weaponID)
				{
					case 1:
						OnSelectFirstWepn();
						break;
					case 2:
						OnSelectScdWepn();
						break;
					case 3:
						OnSelectThirdWepn();
						break;
					case 4:
						OnSelectForthWepn();
						break;
				}
				lastId = weaponID;
			}
		}
		/// <summary>
		/// The three slot handlers do nothing while their button is hidden, so an empty slot cannot
		/// be rotated to the front.
		/// </summary>
		public void OnSelectFirstWepn()
		{
			if (FirstWeaponBtn.gameObject.activeSelf)
			{
				OnSelectWepn(FirstWeaponBtn);
			}
		}

		public void OnSelectScdWepn()
		{
			if (ScdWeaponBtn.gameObject.activeSelf)
			{
				OnSelectWepn(ScdWeaponBtn);
			}
		}

		public void OnSelectThirdWepn()
		{
			if (ThirdWeaponBtn.gameObject.activeSelf)
			{
				OnSelectWepn(ThirdWeaponBtn);
			}
		}

		/// <summary>
		/// Needs changeButton from an earlier Reset or rotation. It saves that button's icon image
		/// and sprite, then loads the slot-4 weapon's icon into it.
		/// </summary>
		public void OnSelectForthWepn()
		{
			if (MyPlayerManager.Instance.CurrentBag != null)
			{
				BaseWeapon weapon = MyPlayerManager.Instance.CurrentBag.GetWeapon(4);
				if (weapon != null)
				{
					changeImage = changeButton.transform.GetChild(0).GetComponent<Image>();
					changeSprite = changeImage.sprite;
					this.StartCoroutine(GameObjectExt.LoadSprite(changeImage, "Weapons/weapon_" + weapon.WeaponName, "icon_" + weapon.WeaponName));
				}
			}
		}

		/// <summary>
		/// Acts on the button's current display position, not its slot. At position 0 it is already
		/// in front. At position 1 the list rotates left, (A, B, C) to (B, C, A). At position 2 it
		/// rotates right, (A, B, C) to (C, A, B). With one weapon or no match nothing moves.
		/// </summary>
		public void OnSelectWepn(Button button)
		{
			switch (weaponBtns.IndexOf(button))
			{
				case 0:
					return;
				case 1:
					if (weapons.Count == 2)
					{
						LowerToUpper(weaponBtns);
					}
					else if (weapons.Count == 3)
					{
						LowerToUpper(weaponBtns);
					}
					break;
				case 2:
					UpperToLower(weaponBtns);
					break;
			}

		}

		/// <summary>
		/// 颠倒顺序
		/// </summary>
		/// <param name="list">索引 0代表操作数的第一个，count -1代表操作数的最后一个</param>
		void LowerToUpper(List<Button> list)
		{
			// Callers pass weaponBtns itself, so list and weaponBtns are the same list here. Each
			// entry takes its right neighbour and the last takes the saved first. Example: (A, B,
			// C) becomes (B, C, A). Each button is then moved to positionList[i] and styled as
			// front or back.
			int count = list.Count;
			int index = 0;
			Button temp = list[0];
			for (int i = 0; i < count; i++)
			{

				if (i + 1 >= count)
				{
					index = 0;
					list[i] = temp;
				}
				else
				{
					index = i + 1;
					list[i] = list[index];
				}

				weaponBtns[i].transform.SetParent(SelectWeaponRoot.transform);
				list[i].transform.localPosition = positionList[i];
				if (i == 0)
				{
					changeButton = list[i];
					list[i].transform.localScale = Vector3.one;
					weaponBtns[i].image.color = new Color(1, 1, 1, 1f);
					weaponBtns[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
				}
				else
				{
					list[i].transform.localScale = Vector3.one * 0.8f;
					weaponBtns[i].image.color = new Color(1, 1, 1, 0.8f);
					weaponBtns[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				}
			}
		}

		/// <summary>
		/// 颠倒顺序
		/// </summary>
		/// <param name="list">索引 0代表操作数的第一个，count -1代表操作数的最后一个</param>
		void UpperToLower(List<Button> list)
		{
			// Mirror of LowerToUpper: walking from the end, each entry takes its left neighbour
			// and the first takes the saved last. Example: (A, B, C) becomes (C, A, B). Hidden
			// buttons rotate along with visible ones because the list always holds all three.
			int count = list.Count;
			int index = 0;
			Button temp = list[count - 1];
			for (int i = count - 1; i >= 0; i--)
			{
				if (i == 0)
				{
					index = count - 1;
					list[i] = temp;
				}
				else
				{
					index = i - 1;
					list[i] = list[index];
				}


				weaponBtns[i].transform.SetParent(SelectWeaponRoot.transform);
				list[i].transform.localPosition = positionList[i];
				if (i == 0)
				{
					changeButton = list[i];
					list[i].transform.localScale = Vector3.one;
					weaponBtns[i].image.color = new Color(1, 1, 1, 1f);
					weaponBtns[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
				}
				else
				{
					list[i].transform.localScale = Vector3.one * 0.8f;
					weaponBtns[i].image.color = new Color(1, 1, 1, 0.8f);
					weaponBtns[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				}
			}
		}

		#endregion
		/// <summary>
		/// The operators group as (not 15 and not 26 and not 35) or dagger. On weapon slot 3 the
		/// throw icon is therefore enabled only in race types 15, 26 and 35 with a weapon other
		/// than dagger. On other slots it is disabled in PvE, gun-king races or slot 4.
		/// </summary>
		void HideThrownBtn()
		{
			if (MyPlayerManager.Instance.MyEntity.CurrentWeapon == 3)
			{
				if (BattleGameManager.Instance.RaceType != 15 && BattleGameManager.Instance.RaceType != 26 && BattleGameManager.Instance.RaceType != 35 || MyPlayerManager.Instance.MyEntity.CurrentWeaponName.Equals("dagger"))
					ThrowButton_SelectWeapon.enabled = false;
				else
					ThrowButton_SelectWeapon.enabled = true;
			}
			else
			{
				if (Rule.isPve(BattleGameManager.Instance.RaceType) || Rule.isGunKingMode(BattleGameManager.Instance.RaceType) || MyPlayerManager.Instance.MyEntity.CurrentWeapon == 4)
					ThrowButton_SelectWeapon.enabled = false;
				else
					ThrowButton_SelectWeapon.enabled = true;
			}
		}
		/// <summary>
		/// When the current sprite's name does not start with the career, the skill sprite, pressed
		/// sprite and name are reloaded for careers with a skill. Cooldown for skill 1 drives the
		/// fill and the label. Example: cd 10000 and current 3500 give rest 6500, fill 0.65 and
		/// text "6" (integer division by 1000). A current time past cd clamps rest to 0, and a cd
		/// of 0 or less clears both.
		/// </summary>
		void drawSkillIcon()
		{
			if (MyPlayerManager.Instance.MyEntity != null)
			{
				string career = MyPlayerManager.Instance.MyEntity.Career;
				if (PlayerCareerConstant.hasSkill(career))
				{
					if (this.SkillImage.sprite == null || !this.SkillImage.sprite.name.StartsWith(career))
					{
						SkillImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", career + "_Skill");
						SpriteState ss = new SpriteState();
						ss.pressedSprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", career + "_SkillDown");
						SkillButton.spriteState = ss;
						SkillName.text = GetSkillName(career);
					}
				}
				int skillid = 1;
				long cid = MyPlayerManager.Instance.MyEntity.CharacterID;
				int cdtime = BattleGameManager.Instance.PlayerInfoList.getSkillCdTime(cid, skillid);
				int curTime = BattleGameManager.Instance.PlayerInfoList.getSkillCurrentTime(cid, skillid);
				if (cdtime > 0)
				{
					int restTime = cdtime - curTime >= 0 ? cdtime - curTime : 0;
					Skillmark.fillAmount = (float)restTime / (float)cdtime;
					if (restTime == 0)
						SkillCDText.text = "";
					else
						SkillCDText.text = (restTime / 1000).ToString();
				}
				else
				{
					Skillmark.fillAmount = 0f;
					SkillCDText.text = "";
				}
			}
		}
		/// <summary>
		/// Maps five career ids to fixed display labels; any other career gets an empty name.
		/// </summary>
		string GetSkillName(string career)
		{
			switch (career)
			{
				case "doun":
					return "加速";
				case "phantom":
					return "隐身";
				case "petrified":
					return "践踏";
				case "twine":
					return "缴械";
				case "death":
					return "护盾";
				default:
					return "";

			}
		}

		
		/// <summary>
		/// Saved layouts marked as new data are applied through anchored positions and the method
		/// returns. Otherwise positions go through localPosition. Several buttons share one
		/// setting. The skill button uses the switch button's values. The aim and attack buttons
		/// share the precise values. The one-size and two-size buttons share a value. The RPK skill
		/// and hero power buttons share the hero values.
		/// </summary>
		public void UpdateButtonPosition()
		{
			if (BattleConfig.HasNewData())
			{
				UpdateButtonAnchorPosition();

				return;
			}
			// Bottom fire button
			ButtonFire.transform.localPosition = BattleConfig.ButtonFirePosition;
			ButtonFire.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			ButtonFire.GetComponent<CanvasGroup>().alpha = BattleConfig.ButtonFireAlpha;

			KnifeButton_Human.transform.localPosition = BattleConfig.ButtonFirePosition;
			KnifeButton_Doun.transform.localPosition = BattleConfig.ButtonFirePosition;
			KnifeButton_Doun.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);
			ImageKnife.transform.localPosition = BattleConfig.ButtonFirePosition;
			KnifeButton_Human.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			KnifeButton_Human.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);
			ImageKnife.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			KnifeButton_Doun.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			KnifeButton_Doun.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);

			ButtonPreciseFireAim.transform.localPosition = BattleConfig.ButtonFirePrecisePosition;
			ButtonPreciseFireAim.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1);
			ButtonPreciseFireAim.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFirePreciseAlpha);

			ButtonPreciseFireAttack.transform.localPosition = BattleConfig.ButtonFirePrecisePosition;
			ButtonPreciseFireAttack.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1);
			ButtonPreciseFireAttack.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFirePreciseAlpha);


			ButtonBomb.transform.localPosition = BattleConfig.ButtonFirePosition;
			ButtonBomb.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			ButtonBomb.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);

			// other buttons
			ButtonBag.transform.localPosition = BattleConfig.ButtonSwitchBagPos;
			ButtonBag.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale, BattleConfig.ButtonSwitchBagScale, 1);
			ButtonBag.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchBagAlpha);

			ButtonSwitch.transform.localPosition = BattleConfig.ButtonSwitchPosition;
			ButtonSwitch.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1);
			ButtonSwitch.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchAlpha);


			ButtonReload.transform.localPosition = BattleConfig.ButtonReloadPosition;
			ButtonReload.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale, BattleConfig.ButtonReloadScale, 1);
			ButtonReload.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonReloadAlpha);

			ButtonSkill.transform.localPosition = BattleConfig.ButtonSwitchPosition;
			ButtonSkill.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1);
			ButtonSkill.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchAlpha);

			ButtonJump.transform.localPosition = BattleConfig.ButtonJumpPosition;
			ButtonJump.transform.localScale = new Vector3(BattleConfig.ButtonJumpScale, BattleConfig.ButtonJumpScale, 1);
			ButtonJump.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonJumpAlpha);

			ButtonSquat.transform.localPosition = BattleConfig.ButtonDuckPosition;
			ButtonSquat.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1);
			ButtonSquat.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonDuckAlpha);
			ImageSquat.transform.localPosition = BattleConfig.ButtonDuckPosition;
			ImageSquat.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1);
			ImageSquat.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonDuckAlpha);

			ButtonBayonet.transform.localPosition = BattleConfig.ButtonBayonetPosition;
			ButtonBayonet.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
			ButtonBayonet.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
			ImageSecondaryKnife.transform.localPosition = BattleConfig.ButtonBayonetPosition;
			ImageSecondaryKnife.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
			ImageSecondaryKnife.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
			SecondaryKnifeButton_Human.transform.localPosition = BattleConfig.ButtonBayonetPosition;
			SecondaryKnifeButton_Human.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
			SecondaryKnifeButton_Human.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
			SecondaryKnifeButton_Doun.transform.localPosition = BattleConfig.ButtonBayonetPosition;
			SecondaryKnifeButton_Doun.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
			SecondaryKnifeButton_Doun.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);

			BombButton.transform.localPosition = BattleConfig.ButtonBombPosition;
			BombButton.transform.localScale = new Vector3(BattleConfig.ButtonBombScale, BattleConfig.ButtonBombScale, 1);
			BombButton.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBombAlpha);

			OneSizeButton.transform.localPosition = BattleConfig.ButtonOneSizePosition;
			OneSizeButton.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1);
			OneSizeButton.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonOneSizeAlpha);

			TwoSizeButton.transform.localPosition = BattleConfig.ButtonOneSizePosition;
			TwoSizeButton.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1);
			TwoSizeButton.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonOneSizeAlpha);

			RpkSkillBtn.transform.localPosition = BattleConfig.HeroButtonPosition;
			RpkSkillBtn.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1);
			RpkSkillBtn.GetComponent<CanvasGroup>().alpha = BattleConfig.HeroButtonAlpha;

			HeroWeaponPowerBtn.transform.localPosition = BattleConfig.HeroButtonPosition;
			HeroWeaponPowerBtn.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1);
			HeroWeaponPowerBtn.GetComponent<CanvasGroup>().alpha = BattleConfig.HeroButtonAlpha;

			ButtonFireClose.transform.localPosition = BattleConfig.ButtonCloseFirePosition;
			ButtonFireClose.transform.localScale = new Vector3(BattleConfig.ButtonCloseFireScale, BattleConfig.ButtonCloseFireScale, 1);
			ButtonFireClose.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonCloseFireAlpha);

			ManualKnifeAttack.transform.localPosition = BattleConfig.ButtonManualKnifeAttackPosition;
			ManualKnifeAttack.transform.localScale = new Vector3(BattleConfig.ButtonManualKnifeAttackScale, BattleConfig.ButtonManualKnifeAttackScale, 1);
			ManualKnifeAttack.GetComponent<CanvasGroup>().alpha = BattleConfig.ButtonManualKnifeAttackAlpha;

			SelectWeaponInfo.transform.localPosition = BattleConfig.ButtonSelectWeaponsPosition;
			SelectWeaponInfo.transform.localScale = new Vector3(BattleConfig.ButtonSelectWeaponsScale, BattleConfig.ButtonSelectWeaponsScale, 1);
			SelectWeaponInfo.GetComponent<CanvasGroup>().alpha = BattleConfig.ButtonSelectWeaponsAlpha;
		}

		/// <summary>
		/// Same values as the local-position path, applied to RectTransform.anchoredPosition so
		/// they are measured from each button's anchors.
		/// </summary>
		public void UpdateButtonAnchorPosition()
		{
			// Bottom fire button
			ButtonFire.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePosition;
			ButtonFire.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			ButtonFire.GetComponent<CanvasGroup>().alpha = BattleConfig.ButtonFireAlpha;

			KnifeButton_Human.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePosition;
			KnifeButton_Doun.transform.localPosition = BattleConfig.ButtonFirePosition;
			KnifeButton_Doun.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);
			ImageKnife.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePosition;
			KnifeButton_Human.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			KnifeButton_Human.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);
			ImageKnife.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			KnifeButton_Doun.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			KnifeButton_Doun.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);

			ButtonPreciseFireAim.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePrecisePosition;
			ButtonPreciseFireAim.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1);
			ButtonPreciseFireAim.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFirePreciseAlpha);

			ButtonPreciseFireAttack.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePrecisePosition;
			ButtonPreciseFireAttack.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1);
			ButtonPreciseFireAttack.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFirePreciseAlpha);

			ButtonBomb.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePosition;
			ButtonBomb.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
			ButtonBomb.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);

			// other buttons
			ButtonBag.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSwitchBagPos;
			ButtonBag.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale, BattleConfig.ButtonSwitchBagScale, 1);
			ButtonBag.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchBagAlpha);

			ButtonSwitch.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSwitchPosition;
			ButtonSwitch.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1);
			ButtonSwitch.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchAlpha);


			ButtonReload.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonReloadPosition;
			ButtonReload.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale, BattleConfig.ButtonReloadScale, 1);
			ButtonReload.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonReloadAlpha);

			ButtonSkill.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSwitchPosition;
			ButtonSkill.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1);
			ButtonSkill.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchAlpha);

			ButtonJump.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonJumpPosition;
			ButtonJump.transform.localScale = new Vector3(BattleConfig.ButtonJumpScale, BattleConfig.ButtonJumpScale, 1);
			ButtonJump.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonJumpAlpha);

			ButtonSquat.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonDuckPosition;
			ButtonSquat.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1);
			ButtonSquat.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonDuckAlpha);
			ImageSquat.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonDuckPosition;
			ImageSquat.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1);
			ImageSquat.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonDuckAlpha);

			ButtonBayonet.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBayonetPosition;
			ButtonBayonet.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
			ButtonBayonet.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
			ImageSecondaryKnife.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBayonetPosition;
			ImageSecondaryKnife.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
			ImageSecondaryKnife.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
			SecondaryKnifeButton_Human.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBayonetPosition;
			SecondaryKnifeButton_Human.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
			SecondaryKnifeButton_Human.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
			SecondaryKnifeButton_Doun.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBayonetPosition;
			SecondaryKnifeButton_Doun.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
			SecondaryKnifeButton_Doun.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);

			BombButton.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBombPosition;
			BombButton.transform.localScale = new Vector3(BattleConfig.ButtonBombScale, BattleConfig.ButtonBombScale, 1);
			BombButton.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBombAlpha);

			OneSizeButton.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonOneSizePosition;
			OneSizeButton.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1);
			OneSizeButton.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonOneSizeAlpha);

			TwoSizeButton.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonOneSizePosition;
			TwoSizeButton.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1);
			TwoSizeButton.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonOneSizeAlpha);

			RpkSkillBtn.GetComponent<RectTransform>().anchoredPosition = BattleConfig.HeroButtonPosition;
			RpkSkillBtn.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1);
			RpkSkillBtn.GetComponent<CanvasGroup>().alpha = BattleConfig.HeroButtonAlpha;

			HeroWeaponPowerBtn.GetComponent<RectTransform>().anchoredPosition = BattleConfig.HeroButtonPosition;
			HeroWeaponPowerBtn.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1);
			HeroWeaponPowerBtn.GetComponent<CanvasGroup>().alpha = BattleConfig.HeroButtonAlpha;

			ButtonFireClose.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonCloseFirePosition;
			ButtonFireClose.transform.localScale = new Vector3(BattleConfig.ButtonCloseFireScale, BattleConfig.ButtonCloseFireScale, 1);
			ButtonFireClose.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonCloseFireAlpha);

			ManualKnifeAttack.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonManualKnifeAttackPosition;
			ManualKnifeAttack.transform.localScale = new Vector3(BattleConfig.ButtonManualKnifeAttackScale, BattleConfig.ButtonManualKnifeAttackScale, 1);
			ManualKnifeAttack.GetComponent<CanvasGroup>().alpha = BattleConfig.ButtonManualKnifeAttackAlpha;

			SelectWeaponInfo.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSelectWeaponsPosition;
			SelectWeaponInfo.transform.localScale = new Vector3(BattleConfig.ButtonSelectWeaponsScale, BattleConfig.ButtonSelectWeaponsScale, 1);
			SelectWeaponInfo.GetComponent<CanvasGroup>().alpha = BattleConfig.ButtonSelectWeaponsAlpha;
		}

		/// <summary>
		/// A position of exactly (0, 0) is ignored. Otherwise the screen-pixel point is taken
		/// relative to the screen centre and scaled by 1280 / Screen.width. Example: on 1920×1080,
		/// a touch at (1440, 270) gives (480, -270) × 0.667, which is (320, -180). Only the fire,
		/// knife and knife-indicator objects follow it.
		/// </summary>
		public void SetFireButtonPosition(Vector2 pos)
		{
			if (pos.Equals(Vector2.zero))
			{
				return;
			}
			ButtonFire.GetComponent<RectTransform>().anchoredPosition = 1280f / Screen.width * (pos - new Vector2(Screen.width / 2f, Screen.height / 2f));
			KnifeButton_Human.GetComponent<RectTransform>().anchoredPosition = 1280f / Screen.width * (pos - new Vector2(Screen.width / 2f, Screen.height / 2f));
			KnifeButton_Doun.GetComponent<RectTransform>().anchoredPosition = 1280f / Screen.width * (pos - new Vector2(Screen.width / 2f, Screen.height / 2f));
			ImageKnife.GetComponent<RectTransform>().anchoredPosition = 1280f / Screen.width * (pos - new Vector2(Screen.width / 2f, Screen.height / 2f));
		}

		/// <summary>
		/// The mode is stored before the switch, and the switch reads the local copy. Modes that
		/// cannot relive also clear AutoReliveMode, so auto-relive does not carry over after death
		/// or a rule change.
		/// </summary>
		void updateReliveMode()
		{
			ReliveMode mode = currentReliveMode();
			if (ReliveMode != mode)
				ReliveMode = mode;
			else
				return;

			ImageRelive.SetActive(false);

			switch (mode)
			{
				case ReliveMode.None:
				case ReliveMode.CannotRelive:
				case ReliveMode.Unkown:
					ButtonRelive.SetActive(false);
					MyPlayerManager.Instance.AutoReliveMode = false;
					break;

				case ReliveMode.CanRelive:
					ButtonRelive.SetActive(true);
					break;

				case ReliveMode.AutoRelive:
					ButtonRelive.SetActive(true);
					ImageRelive.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// Relive is only offered in death-rule races to a living, controlling, non-observer
		/// entity. ReliveActive then chooses between CanRelive and CannotRelive, and AutoReliveMode
		/// upgrades CanRelive to AutoRelive.
		/// </summary>
		ReliveMode currentReliveMode()
		{
			if (!ControlManager.Instance.ControlEnabled)
				return ReliveMode.Unkown;

			if (!Rule.isDeathRule(BattleGameManager.Instance.RaceType))
				return ReliveMode.Unkown;

			if (MyPlayerManager.Instance.MyEntity == null)
				return ReliveMode.Unkown;

			if (MyPlayerManager.Instance.isObserver)
				return ReliveMode.Unkown;

			if (MyPlayerManager.Instance.MyEntity.IsDead)
				return ReliveMode.Unkown;

			if (MyPlayerManager.Instance.ReliveActive)
			{
				if (MyPlayerManager.Instance.AutoReliveMode)
					return ReliveMode.AutoRelive;
				else
					return ReliveMode.CanRelive;
			}
			else
				return ReliveMode.CannotRelive;
		}

		/// <summary>
		/// Only human careers with control, a bag and no observer flag get the picker, and only
		/// then does WeaponSwitch run.
		/// </summary>
		void UpdateSelectWeapons()
		{
			if (MyPlayerManager.Instance.MyEntity != null &&
				PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career) &&
				ControlManager.Instance.ControlEnabled &&
				!MyPlayerManager.Instance.isObserver &&
				MyPlayerManager.Instance.CurrentBag != null)
			{
				WeaponSwitch();
				SelectWeapons.SetActive(true);
			}
			else
			{
				SelectWeapons.SetActive(false);
			}
		}
		#region Bio Uniform
		/// <summary>
		/// Only race type 2 is handled; other races leave GoodGame untouched. The button shows
		/// while the snapshot has a non-zero Observer. It stays until the player info list says the
		/// snapshot's own character already has likes.
		/// </summary>
		void DrawGoodGame()
		{
			if (2 == BattleGameManager.Instance.RaceType)
			{
				if (ControlManager.Instance.ControlEnabled && MyPlayerManager.Instance.MyEntity != null &&
					SnapshotManager.Instance.NowSnapshot != null && BattleGameManager.Instance.PlayerInfoList != null &&
					SnapshotManager.Instance.NowSnapshot.Observer != 0)
				{
					long uid = BattleGameManager.Instance.PlayerInfoList.getCidFromId(SnapshotManager.Instance.NowSnapshot.Self);
					bool hasLikes = BattleGameManager.Instance.PlayerInfoList.getHasLikes(uid);
					bool visible = (!hasLikes);
					GoodGame.gameObject.SetActive(visible);
				}
				else
				{
					GoodGame.gameObject.SetActive(false);
				}
			}
		}
		#endregion

		/// <summary>
		/// The RPK skill button appears only for the weapon named rpk_hero in races that allow its
		/// skill, with control on; its cooldown is then refreshed every frame.
		/// </summary>
		void UpdateRpkSkill()
		{
			BaseWeapon currentWeapon = MyPlayerManager.Instance.CurrentWeapon;
			if (currentWeapon == null)
				return;
			if (currentWeapon.WeaponName == "rpk_hero" && Rule.rpkHeroSkillRule(BattleGameManager.Instance.RaceType)
				&& ControlManager.Instance.ControlEnabled)
			{
				RpkSkillBtn.SetActive(true);
				updateRestTime();
			}
			else
				RpkSkillBtn.SetActive(false);
		}

		/// <summary>
		/// Cooldown of skill 13 for this character. While time remains the label shows rest divided
		/// by 1000 (integer division) and the button is greyed to 0.3; at zero, or with no
		/// cooldown, the label clears and the colour returns to white.
		/// </summary>
		private void updateRestTime()
		{
			int skillId = 13;
			long cid = MyPlayerManager.Instance.MyEntity.CharacterID;
			int cdtime = BattleGameManager.Instance.PlayerInfoList.getSkillCdTime(cid, skillId);
			int curTime = BattleGameManager.Instance.PlayerInfoList.getSkillCurrentTime(cid, skillId);
			if (cdtime > 0)
			{
				int restTime = cdtime - curTime >= 0 ? cdtime - curTime : 0;
				if (restTime == 0)
				{
					RestTime.text = "";
					RpkSkillBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				}
				else
				{
					RestTime.text = (restTime / 1000).ToString();
					RpkSkillBtn.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
				}
			}
			else
			{
				RestTime.text = "";
				RpkSkillBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			}
		}

		#region SanDanHero

		/// <summary>
		/// The button is hidden first and shown again only when canVisible passes with control on.
		/// In special mode the gauge is left to powerToZero, which starts once, and the label shows
		/// bombs left; max 3 with 1 used gives "2/3". Otherwise the coroutine is stopped and
		/// power/max drives the gauge. Example: 45/90 gives fill 0.5, "50%" and a grey icon; only a
		/// full gauge turns the icon white.
		/// </summary>
		void UpdateSanDanPowerProgress()
		{
			if (HeroWeaponPowerBtn)
			{
				PowerIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "sandan_power_icon");
				HeroWeaponPowerBtn.gameObject.SetActive(false);
				Weapon_SANDAN_HERO weapon = MyPlayerManager.Instance.CurrentWeapon as Weapon_SANDAN_HERO;
				if (weapon == null)
				{
					return;
				}
				if (canVisible(weapon, "sandan_hero") && ControlManager.Instance.ControlEnabled)
				{
					HeroWeaponPowerBtn.gameObject.SetActive(true);
					if (weapon.specialMode)
					{
						if (!startPowerToZero)
						{
							// Started by name, because StopCoroutine with a string can only stop a
							// coroutine that was started with that same string.
							StartCoroutine("powerToZero");
							startPowerToZero = true;
						}
						bombNumText.gameObject.SetActive(true);
						int bombNum = weapon.getMaxSuperBoomNum();
						bombNumText.text = (bombNum - weapon.getBombNum()) + "/" + bombNum;
						PowerIcon.color = new Color(0.3f, 0.3f, 0.3f, 1f);
					}
					else
					{
						if (startPowerToZero)
						{
							StopCoroutine("powerToZero");
							startPowerToZero = false;
						}

						float percent = (float)weapon.getPower() / (float)weapon.getMaxPower();
						PowerProgressImage.fillAmount = percent;
						powerText.text = ((int)(percent * 100f)) + "%";
						bombNumText.gameObject.SetActive(false);
						if (percent >= 1)
							PowerIcon.color = new Color(1f, 1f, 1f, 1f);
						else
							PowerIcon.color = new Color(0.3f, 0.3f, 0.3f, 1f);
					}

				}
			}
		}

		/// <summary>
		/// Drains the gauge in ten steps, each 12 seconds apart, setting fill to 0.9, 0.8 and so on
		/// down to 0 over 120 seconds and updating the percentage text at each step.
		/// </summary>
		IEnumerator powerToZero()
		{

			for (int i = 0; i < 10; i++)
			{
				yield return new WaitForSeconds(12);
				PowerProgressImage.fillAmount = 1f - (i + 1) * 0.1f;
				powerText.text = (int)((1f - (i + 1) * 0.1f) * 100f) + "%";
			}
			yield return null;
		}
		#endregion
		#region M4A1Hero
		/// <summary>
		/// Power is measured against a fixed 200 per bomb. Example: power 450 gives a percent of
		/// 2.25; the gauge shows full because Image.fillAmount clamps to 1. The text reads "225%"
		/// and the bomb label shows floor(450 / 200) = 2 over the maximum. A maximum of 0 hides the
		/// bomb label.
		/// </summary>
		private void UpdateM4PowerProgress()
		{
			if (HeroWeaponPowerBtn)
			{
				HeroWeaponPowerBtn.gameObject.SetActive(false);
				var weapon = MyPlayerManager.Instance.CurrentWeapon as Weapon_M4A1_HERO;
				if (weapon == null)
				{
					return;
				}
				if (canVisibleM4(weapon, "m4a1_hero") && ControlManager.Instance.ControlEnabled)
				{
					HeroWeaponPowerBtn.gameObject.SetActive(true);
					PowerIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "m4a1hero_power_icon");
					PowerIcon.SetNativeSize();
					float percent = weapon.getPower() / 200f;
					PowerProgressImage.fillAmount = percent;
					powerText.text = ((int)(percent * 100f)) + "%";
					int maxBombNum = weapon.getMaxSuperBoomNum();
					if (maxBombNum != 0)
					{
						bombNumText.gameObject.SetActive(true);
						bombNumText.text = Mathf.FloorToInt(weapon.getPower() * 1f / 200f) + "/" + maxBombNum;
					}
					else
					{
						bombNumText.gameObject.SetActive(false);
					}
					if (percent >= 1)
						PowerIcon.color = new Color(1f, 1f, 1f, 1f);
					else
						PowerIcon.color = new Color(0.3f, 0.3f, 0.3f, 1f);

				}
			}
		}
		#endregion
		#region AK47hero
		/// <summary>
		/// Like the shotgun gauge without special mode: percent is power / max power, the bomb
		/// label is always hidden, and the icon turns white only when the gauge is full.
		/// </summary>
		private void UpdateAkPowerProgress()
		{
			if (HeroWeaponPowerBtn)
			{
				HeroWeaponPowerBtn.gameObject.SetActive(false);
				var weapon = MyPlayerManager.Instance.CurrentWeapon as Weapon_AK47_HERO;
				if (weapon == null)
				{
					return;
				}
				if (canVisibleAK47(weapon, "ak47_hero") && ControlManager.Instance.ControlEnabled)
				{
					HeroWeaponPowerBtn.gameObject.SetActive(true);
					PowerIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "akhero_power_icon");
					PowerIcon.SetNativeSize();
					float percent = (float)weapon.getPower() / (float)weapon.getMaxPower();
					PowerProgressImage.fillAmount = percent;
					powerText.text = ((int)(percent * 100f)) + "%";
					bombNumText.gameObject.SetActive(false);
					if (percent >= 1)
						PowerIcon.color = new Color(1f, 1f, 1f, 1f);
					else
						PowerIcon.color = new Color(0.3f, 0.3f, 0.3f, 1f);
				}
			}
		}
		#endregion
		#region 显示信息
		/// <summary>
		/// Each visibility check first needs the exact weapon name. The shotgun gauge then needs
		/// PvE or bio races, the M4 gauge PvE, bio or mech races, and the AK gauge bio, rob-chicken
		/// or mech races.
		/// </summary>
		private bool canVisible(BaseWeapon weapon, String showWeaponName)
		{
			if (weapon != null && weapon.WeaponName == showWeaponName)
			{
				if (Rule.isPve(BattleGameManager.Instance.RaceType) || Rule.isBioMode(BattleGameManager.Instance.RaceType))
					return true;
				else
					return false;
			}
			else
				return false;
		}
		private bool canVisibleM4(BaseWeapon weapon, String showWeaponName)
		{
			if (weapon != null && weapon.WeaponName == showWeaponName)
			{
				if (Rule.isPve(BattleGameManager.Instance.RaceType) || Rule.isBioMode(BattleGameManager.Instance.RaceType)
					|| Rule.isMechRule(BattleGameManager.Instance.RaceType))
					return true;
				else
					return false;
			}
			else
				return false;
		}
		private bool canVisibleAK47(BaseWeapon weapon, String showWeaponName)
		{
			if (weapon != null && weapon.WeaponName == showWeaponName)
			{
				if (Rule.isBioMode(BattleGameManager.Instance.RaceType) || Rule.isRobChickenRule(BattleGameManager.Instance.RaceType)
					|| Rule.isMechRule(BattleGameManager.Instance.RaceType))
					return true;
				else
					return false;
			}
			else
				return false;
		}
		#endregion
	}
}
