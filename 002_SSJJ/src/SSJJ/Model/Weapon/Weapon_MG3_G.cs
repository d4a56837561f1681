/*
 * A machine gun with 180 rounds in both the clip and the reserve, and a movement speed cap of 505.
 * Spread comes from Accuracy and is set before baseFire and fireBullets. The recoil profile
 * depends on movement state, and the animation changes after three consecutive shots.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
	public class Weapon_MG3_G : BaseWeapon
	{
		public Weapon_MG3_G()
			: base()
		{
			this.WeaponName = "mg3_g";
			this.AttackInterval = 96;
			this.NextAttackTimer = 0;
			this.damage = 32;
			this.Clip = 180;
			this.CarryClip = 180;
			this.MaxClip = 180;
			this.MaxCarryClip = 180;
			this.penetration = 2;
			this.rangeModifier = 0.96f;
			this.accuracyDivisor = 180;
			this.accuracyOffset = 0.5f;
			this.maxInaccuracy = 1f;

			this.Type = WeaponType.WEAPON_TYPE_RIFLE;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// Tested in order: the base running check, airborne, standing, ducking; the airborne
			// profile uses the largest values and passes 6 as its last argument instead of 9.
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
			// 0.03 times Accuracy, for example 0.018 at Accuracy 0.6.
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
			// The fourth and later shots in a burst play animation 32 and earlier ones play 15;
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
			BaseWeapon baseWeapon = new Weapon_MG3_G();

			baseWeapon.Copy(this);

			return baseWeapon;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 505;
		}
	}
}
