/*
 * A 150-round machine gun with an AttackInterval of 90 and a movement speed cap of 505. fire sets
 * spread from Accuracy and then calls baseFire and fireBullets. kickBack chooses a profile from
 * the player's movement state. It keeps the base fire animation.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
	public class Weapon_MK_ROADMASTER : BaseWeapon
	{
		public Weapon_MK_ROADMASTER() : base()
		{
			this.WeaponName = "mk_roadmaster";
			this.AttackInterval = 90;
			this.NextAttackTimer = 0;
			this.damage = 32;
			this.Clip = 150;
			this.CarryClip = 150;
			this.MaxClip = 150;
			this.MaxCarryClip = 150;
			this.penetration = 2;
			this.rangeModifier = 0.96f;
			this.accuracyDivisor = 175;
			this.accuracyOffset = 0.4f;
			this.maxInaccuracy = 1.25f;

			this.Type = WeaponType.WEAPON_TYPE_RIFLE;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// The running check comes first, then airborne; the standing and ducking branches pass
			// identical values, so ducking gives no recoil benefit.
			if(isRunKickBack(player, isWeightlessness))
            {
				this.baseKickBack(player, seed, 1.0f, 0.175f, 0.3f, 0.01f, 2.0f, 1.5f, 9);
			}
			else if (!player.OnGround)
			{
				this.baseKickBack(player, seed, 1.2f, 1.0f, 0.35f, 0.15f, 5.0f, 3.0f, 6);
			}
			else if (player.DuckState == 0)
			{
				this.baseKickBack(player, seed, 0.9f, 0.1f, 0.25f, 0.01f, 1.5f, 1.0f, 9);
			}
			else
			{
				this.baseKickBack(player, seed, 0.9f, 0.1f, 0.25f, 0.01f, 1.5f, 1.0f, 9);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// When airborne and not weightless, spread is 0.435 times Accuracy; otherwise it is
			// 0.03 times Accuracy, for example 0.012 at Accuracy 0.4.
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

        /// <summary>
        /// Builds a new instance and lets the base Copy bring over the state of this one.
        /// </summary>
        public override BaseWeapon Clone()
        {
			BaseWeapon baseWeapon = new Weapon_MK_ROADMASTER();

			baseWeapon.Copy(this);

			return baseWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
			return 505;
        }
    }
}
