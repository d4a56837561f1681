/*
 * A 150-round machine gun with a fixed movement speed of 505. fire sets spread from Accuracy
 * before calling baseFire and fireBullets. kickBack chooses a recoil profile from the player's
 * movement state. setFireAnim switches animation once a burst passes three shots.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
	public class Weapon_MG3 : BaseWeapon
	{
		public Weapon_MG3()
			: base()
		{
			this.WeaponName = "mg3";
			this.AttackInterval = 96;
			this.NextAttackTimer = 0;
			this.damage = 32;
			this.Clip = 150;
			this.CarryClip = 150;
			this.MaxClip = 150;
			this.MaxCarryClip = 150;
			this.penetration = 2;
			this.rangeModifier = 0.96f;
			this.accuracyDivisor = 180;
			this.accuracyOffset = 0.5f;
			this.maxInaccuracy = 1f;

			this.Type = WeaponType.WEAPON_TYPE_RIFLE;
		}

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
			// Profiles are tested in order: the base running check, then airborne, then standing,
			// then ducking; only the airborne profile passes 6 as its last argument instead of 9.
			if (isRunKickBack(player, isWeightlessness))
			{
				this.baseKickBack(player, seed, 1.1f, 0.26f, 0.30f, 0.015f, 3.0f, 1.7f, 9);
			}
			else if (!player.OnGround)
			{
				this.baseKickBack(player, seed, 1.2f, 1.0f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
			}
			else if (player.DuckState == 0)
			{
				this.baseKickBack(player, seed, 0.9f, 0.18f, 0.2f, 0.01f, 2.2f, 1.5f, 9);
			}
			else
			{
				this.baseKickBack(player, seed, 1.0f, 0.20f, 0.25f, 0.012f, 2.5f, 1.5f, 9);
			}
		}

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
			// When airborne and not weightless, spread is 0.435 times Accuracy; otherwise it is
			// 0.03 times Accuracy, so Accuracy 0.5 gives 0.015 on the ground.
			if (!player.OnGround && !isWeightlessness)
            {
				this.spread = 0.435f * Accuracy;
			}
			else
            {
				this.spread = 0.03f * Accuracy;
			}
			this.baseFire(player);
			this.fireBullets(player, seed, buttons);
		}

		public override void setFireAnim(PlayerEntity player)
		{
			// The fourth and later consecutive shots play animation 32 and earlier shots play 15;
			// the torso animation is 15 either way.
			if (this.ShotsFired > 3)
			{
				//连续攻击时，播放单次射击动画
				AnimationManager.Instance.PlayMyAnimation(player, 32, true);
			}
			else
			{
				AnimationManager.Instance.PlayMyAnimation(player, 15, true);
			}

			AnimationManager.Instance.PlayTorsoAnimation(player, 15);
		}

        /// <summary>
        /// Builds a new instance and lets the base Copy bring over the state of this one.
        /// </summary>
        public override BaseWeapon Clone()
        {
			BaseWeapon baseWeapon = new Weapon_MG3();

			baseWeapon.Copy(this);

			return baseWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
			return 505;
        }
    }
}
