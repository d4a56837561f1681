/*
 * A submachine gun whose fire sets spread from the current Accuracy, runs baseFire, then
 * recomputes Accuracy from the shot count before firing bullets. Because spread is taken before
 * the recompute, each new Accuracy value first affects the next shot.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
	public class Weapon_MP5 : BaseWeapon
	{

		public Weapon_MP5() : base()
		{
			this.WeaponName = "mp5";
			this.AttackInterval = 80;
			this.NextAttackTimer = 0;
			this.damage = 23;
			this.Clip = 30;
			this.CarryClip = 60;
			this.MaxClip = 30;
			this.MaxCarryClip = 60;
			this.penetration = 2;
			this.rangeModifier = 0.84f;
			this.spreadScaleY = 1f;
			this.accuracyDivisor = 180;
			this.accuracyOffset = 0.45f;
			this.maxInaccuracy = 0.75f;

			this.Type = WeaponType.WEAPON_TYPE_RIFLE;
		}

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
			// The base running check is tested first, then airborne, standing and ducking; the
			// standing profile passes 7 as its last argument and the others pass 6.
			if(isRunKickBack(player, isWeightlessness))
            {
				this.baseKickBack(player, seed, 0.58f, 0.20f, 0.14f, 0.023f, 2.5f, 1.2f, 6);
			}
			else if (!player.OnGround)
			{
				this.baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
			}
			else if (player.DuckState == 0)
			{
				this.baseKickBack(player, seed, 0.45f, 0.14f, 0.1f, 0.016f,2.0f, 1.0f, 7);
			}
			else
			{
				this.baseKickBack(player, seed, 0.5f, 0.175f, 0.125f, 0.02f, 2.0f, 1.0f, 6);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// When airborne and not weightless, spread is 0.435 times Accuracy; otherwise it is
			// 0.04 times Accuracy.
			if (!player.OnGround && !isWeightlessness)
			{
				this.spread = 0.435f * Accuracy;
			}
			else
			{
				this.spread = 0.04f * Accuracy;
			}
			this.baseFire(player);
			// A divisor of -1 would turn off the ramp; here it is 180, so Accuracy =
			// ShotsFired²/180 + 0.45. Five shots give 0.589, and eight shots give 0.806, which is
			// capped to 0.75.
			if (this.accuracyDivisor != -1)
			{
				this.Accuracy = ((float)(ShotsFired * ShotsFired) / (float)accuracyDivisor) + accuracyOffset;


				if (this.Accuracy > this.maxInaccuracy)
				{
					this.Accuracy = this.maxInaccuracy;
				}
			}
			this.fireBullets(player, seed, buttons);
		}

        /// <summary>
        /// Builds a new instance and lets the base Copy bring over the state of this one.
        /// </summary>
        public override BaseWeapon Clone()
        {
			BaseWeapon baseWeapon = new Weapon_MP5();

			baseWeapon.Copy(this);

			return baseWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
			// Movement speed cap is 580.
			return 580;
        }
    }
}
