/*
 * A bolt sniper rifle whose secondary attack cycles the zoom through Fov 90, 40 and 10. fire
 * chooses spread from movement, unzooms a scoped player and blocks rezooming for one
 * AttackInterval. Shooting without the scope adds 0.081 of spread, and being scoped lowers the
 * speed cap.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
	public class Weapon_MSR : BaseWeapon
	{
		public Weapon_MSR() : base()
		{
			this.WeaponName = "msr";
			this.AttackInterval = 1200;
			this.NextAttackTimer = 0;
			this.damage = 115;

			this.Clip = 7;
			this.CarryClip = 21;

			this.MaxClip = 7;
			this.MaxCarryClip = 21;
			this.penetration = 3;
			this.rangeModifier = 0.99f;
			this.accuracyDivisor = -1;
			this.accuracyOffset = 0;
			this.maxInaccuracy = 0;

			this.Type = WeaponType.WEAPON_TYPE_SNIPERRIFLE;
		}


		public override void secondaryAttack(PlayerEntity player)
		{

			// The zoom step is rate-limited by NextSecondaryAttackTimer, with a lockout of the
			// base value UPMAX_LENGTH2D.
			if (NextSecondaryAttackTimer > player.ClientTime)
				return;
			NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;
			// The cycle runs 90 → 40 → 10 → 90; any Fov outside that cycle resets to 90.
			if (player.Fov == 90)
			{
				player.Fov = 40;
				player.DelayFov = 40;
			}
			else if (player.Fov == 40)
			{
				player.Fov = 10;
				player.DelayFov = 10;
			}
			else
			{
				player.Fov = 90;
				player.DelayFov = 90;
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
			// Spread tiers, tested in order: airborne 0.85, horizontal speed over 380 gives 0.2,
			// over 50 gives 0.1, standing still 0, ducking still 0.001.
			if (!player.OnGround && !isWeightlessness)
			{
				this.spread = 0.85f;
			}
			else if (player.Length2D > 380f)
			{
				this.spread = 0.2f;
			}
			else if (player.Length2D > 50f)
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
			// A scoped shot stores the zoom in LastFov and returns Fov to 90; an unscoped shot has
			// 0.081 added, so standing unscoped gives 0.081.
			if (player.Fov != 90)
			{
				player.LastFov = player.Fov;
				player.DelayFov = 90;
				player.Fov = 90;
			}
			else
			{
				this.spread = this.spread + 0.081f;
			}

			this.baseFire(player);

			// Zooming is locked for AttackInterval (1200) after each shot.
			this.NextSecondaryAttackTimer = player.ClientTime + this.AttackInterval;
			this.fireBullets(player, seed, buttons);
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// Each shot adds a fixed punch of 1.5.
			player.PunchPitch += 1.5f;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			// Movement speed cap is 380 at any zoom level and 510 unscoped.
			if (player.Fov != 90)
				return 380f;
			else
				return 510f;
		}

		public override BaseWeapon Clone()
		{
			//狙击枪要克隆原来的武器等级
			BaseWeapon weapon = new Weapon_MSR();

			weapon.Copy(this);

			return weapon;
		}
    }
}
