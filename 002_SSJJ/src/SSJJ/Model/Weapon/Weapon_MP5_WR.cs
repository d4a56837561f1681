/*
 * A submachine gun with a 45-round clip. fire sets spread from the current Accuracy, runs
 * baseFire, then raises Accuracy quadratically with ShotsFired, capped at 0.75, so the new value
 * affects the next shot. Recoil is the same whenever the player is on the ground, and the
 * animation changes after three shots.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
	public class Weapon_MP5_WR : BaseWeapon
	{
		public Weapon_MP5_WR() : base()
		{
			this.WeaponName = "mp5_wr";
			this.AttackInterval = 80;
			this.NextAttackTimer = 0;
			this.damage = 27;
			this.Clip = 45;
			this.CarryClip = 90;
			this.MaxClip = 45;
			this.MaxCarryClip = 90;
			this.penetration = 2;
			this.rangeModifier = 0.9f;
			this.spreadScaleY = 1f;
			this.accuracyDivisor = 190;
			this.accuracyOffset = 0.4f;
			this.maxInaccuracy = 0.75f;

			this.Type = WeaponType.WEAPON_TYPE_RIFLE;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
			// The running, standing and ducking profiles pass identical values; only the airborne
			// branch is different.
			if(isRunKickBack(player, isWeightlessness))
            {
				this.baseKickBack(player, seed, 0.9f, 0.06f, 0.18f, 0.01f, 1.6f, 0.7f, 7);
			}
			else if (!player.OnGround)
			{
				this.baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
			}
			else if (player.DuckState == 0)
			{
				this.baseKickBack(player, seed, 0.9f, 0.06f, 0.18f, 0.01f, 1.6f, 0.7f, 7);
			}
			else
			{
				this.baseKickBack(player, seed, 0.9f, 0.06f, 0.18f, 0.01f, 1.6f, 0.7f, 7);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// When airborne and not weightless, spread is 0.435 times Accuracy; otherwise it is
			// 0.03 times Accuracy.
			if (!player.OnGround && !isWeightlessness)
			{
				this.spread = 0.435f * Accuracy;
			}
			else
			{
				this.spread = 0.03f * Accuracy;
			}
			this.baseFire(player);
			// Accuracy = ShotsFired²/190 + 0.4: eight shots give 0.737, and nine give 0.826, which
			// is capped to 0.75.
			if (this.accuracyDivisor != -1)
			{
				this.Accuracy = (float)(ShotsFired * ShotsFired) / (float)accuracyDivisor + accuracyOffset;

				if (this.Accuracy > this.maxInaccuracy)
				{
					this.Accuracy = this.maxInaccuracy;
				}
			}
			this.fireBullets(player, seed, buttons);
		}

		public override void setFireAnim(PlayerEntity player)
		{
			// The fourth and later consecutive shots play animation 32 and earlier ones play 15;
			// unlike the MG3, no torso animation is played here.
			if (this.ShotsFired > 3)
			{
				//连续攻击时，播放单次射击动画
				AnimationManager.Instance.PlayMyAnimation(player, 32, true);
			}
			else
			{
				AnimationManager.Instance.PlayMyAnimation(player, 15, true);
			}
		}

		/// <summary>
		/// Builds a new instance and lets the base Copy bring over the state of this one.
		/// </summary>
		public override BaseWeapon Clone()
        {
			BaseWeapon baseWeapon = new Weapon_MP5_WR();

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
