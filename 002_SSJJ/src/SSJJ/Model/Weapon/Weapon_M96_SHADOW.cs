/*
 * A sniper rifle with one scope level (Fov 40), toggled by secondary attack. player.Fov links
 * secondaryAttack, fire and GetMaxSpeed. Firing while scoped returns Fov to 90 and records
 * ResumeZoom and LastFov; shots fired unscoped get extra spread. Frame sets isStartFov and
 * startFovTime once Fov leaves 90, and both fire and unscoping clear them. Kill, level and
 * permanent values are compared in judgeWeapon and copied in CopyNetSpecial.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Model.Weapon
{
	public class Weapon_M96_SHADOW : BaseWeapon
	{
		private bool isStartFov = false;
		private int startFovTime = -1;
		private int magnifyLevel = 0;

		public Weapon_M96_SHADOW() : base()
		{
			this.WeaponName = "m96_shadow";
			this.AttackInterval = 1500;
			this.NextAttackTimer = 0;
			this.damage = 125;
			this.Clip = 12;
			this.CarryClip = 24;
			this.MaxClip = 12;
			this.MaxCarryClip = 24;
			this.penetration = 3;
			this.rangeModifier = 0.99f;
			this.accuracyDivisor = -1;
			this.accuracyOffset = 0;
			this.maxInaccuracy = 0;

			this.Type = WeaponType.WEAPON_TYPE_SNIPERRIFLE;
		}


		public override void secondaryAttack(PlayerEntity player)
		{
			// Secondary attack is rate-limited: after a toggle, another toggle is locked out for
			// the base value UPMAX_LENGTH2D.
			if (NextSecondaryAttackTimer > player.ClientTime)
				return;
			NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;
			// Only Fov values of 90 and 40 are handled; any other Fov leaves the zoom unchanged
			// but still uses up the cooldown.
			if (player.Fov == 90)
			{
				player.Fov = 40;
				player.DelayFov = 40;
			}
			else if (player.Fov == 40)
			{
				player.Fov = 90;
				player.DelayFov = 90;
				isStartFov = false;
				startFovTime = player.ClientTime + AttackInterval;
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// Spread tiers, tested in order: airborne 0.85, horizontal speed over 350 gives 0.2,
			// over 25 gives 0.1, standing still 0, ducking still 0.001.
			if (!player.OnGround && !isWeightlessness)
			{
				this.spread = 0.85f;
			}
			else if (player.Length2D > 350f)
			{
				this.spread = 0.2f;
			}
			else if (player.Length2D > 25f)
			{
				this.spread = 0.1f;
			}
			else if (player.DuckState == 0)
			{
				this.spread = 0.0f;
			}
			else
			{
				this.spread = 0.001f;
			}
			// A scoped shot unzooms and keeps the old Fov, for example 40, in LastFov. An unscoped
			// shot gets 0.08 added, so standing still unscoped gives 0.08.
			if (player.Fov != 90)
			{
				player.ResumeZoom = true;
				player.LastFov = player.Fov;
				player.DelayFov = 90;
				player.Fov = 90;
			}
			else
			{
				this.spread = this.spread + 0.080f;
			}

			this.baseFire(player);

			// Scoping is locked for one AttackInterval (1500) after a shot.
			this.NextSecondaryAttackTimer = player.ClientTime + this.AttackInterval;
			this.fireBullets(player, seed, buttons);
			isStartFov = false;
			startFovTime = player.ClientTime + AttackInterval;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			player.PunchPitch += 2.0f;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			// Movement speed cap is 380 while scoped and 480 otherwise.
			if (player.Fov != 90)
				return 380f;
			else
				return 480f;
		}

		public override BaseWeapon Clone()
		{
			//狙击枪要克隆原来的武器等级
			BaseWeapon weapon = new Weapon_M96_SHADOW();

			weapon.Copy(this);

			return weapon;
		}

        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            base.Frame(player, cmd);

			// Set only once: the first frame with Fov not equal to 90 records startFovTime, and
			// isStartFov stays true until fire or unscoping clears it.
			if(!isStartFov)
            {
				if(player.Fov != 90)
                {
					isStartFov = true;
					startFovTime = player.ClientTime + UPMAX_LENGTH2D;
				}

			}
		}

		/// <summary>
		/// Reports a difference if the base comparison finds one, or if kill or level differs from
		/// the copy in the bag.
		/// </summary>
		public override bool judgeWeapon(BaseWeapon bagWeapon, int clipNum)
		{
			if (base.judgeWeapon(bagWeapon, clipNum))
			{
				return true;
			}
			else if (this.kill != bagWeapon.kill)
			{
				return true;
			}
			else if (this.level != bagWeapon.level)
			{
				return true;
			}
			return false;
		}


		public override void CopyNetSpecial(BaseWeaponData newWeaponData, BaseWeapon baseWeapon)
		{
			// Network data takes priority and only fields flagged as specified are copied; without
			// it, all three fields come from baseWeapon; if both are null, nothing changes.
			if (newWeaponData != null)
			{
				//击杀
				if (newWeaponData.KillSpecified)
				{
					this.kill = newWeaponData.Kill;
				}
				//等级
				if (newWeaponData.LevelSpecified)
				{
					this.level = newWeaponData.Level;
				}

				if (newWeaponData.PermanentSpecified)
				{
					this.permanent = newWeaponData.Permanent;
				}
			}
			else if (baseWeapon != null)
			{
				this.kill = baseWeapon.kill;
				this.level = baseWeapon.level;
				this.permanent = baseWeapon.permanent;
			}
		}

		public override void CopySpecial(BaseWeapon w)
		{
		}
	}
}
