/*
 * A pump shotgun that fires once per trigger pull. fire does nothing unless ShotsFired is below 1,
 * and canFire refuses once it reaches 1, so the counter has to be reset elsewhere before the next
 * shot. Spread scales with 1 minus Accuracy, and Accuracy is adjusted by the time between shots.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
	public class Weapon_M500 : BaseWeapon
	{
		public Weapon_M500() : base()
		{
			this.WeaponName = "m500";
			this.AttackInterval = 255;
			this.damage = 71;
			this.Clip = 5;
			this.CarryClip = 30;
			this.MaxClip = 5;
			this.MaxCarryClip = 30;
			this.penetration = 2;
			this.rangeModifier = 0.9f;
			this.spreadScaleY = 1f;

			this.DefaultAccuracy = 0.9f;
			this.Accuracy = this.DefaultAccuracy;

			this.Type = WeaponType.WEAPON_TYPE_SHOTGUN;
		}

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
			if(ShotsFired < 1)
            {
				ShotsFired++;

				if (!player.OnGround && !isWeightlessness)
				{
					// At the default Accuracy of 0.9 this gives: airborne 0.15, horizontal speed
					// over 13 gives 0.009, standing 0.008, ducking 0.009.
					this.spread = 1.5f * (1f - Accuracy);
				}
				else if (player.Length2D > 13f)
				{
					this.spread = 0.09f * (1f - Accuracy);
				}
				else if (player.DuckState == 0)
				{
					this.spread = 0.08f * (1f - Accuracy);
				}
				else
				{
					this.spread = 0.09f * (1f - Accuracy);
				}

				descreseClip(player);

				NextAttackTimer = player.ClientTime + AttackInterval;
				// A LastFire of 0 means there was no earlier shot, so the first shot only records
				// its time.
				if(LastFire == 0)
                {
					LastFire = player.ClientTime;
                }else
                {
					// Shots less than 300 apart lower Accuracy and longer gaps raise it: a 100 gap
					// subtracts 0.35 × 0.2 = 0.07, a 500 gap adds 0.07, and the result is clamped
					// to 0.7–0.92.
					Accuracy -= 0.35f * (0.3f-(player.ClientTime - LastFire)/1000f);
					if (Accuracy > 0.92)
						Accuracy = 0.92f;
					else if (Accuracy < 0.7)
						Accuracy = 0.7f;
					LastFire = player.ClientTime;
				}
				
				fireBullets(player, seed, buttons);
			}
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
            // Each shot adds a fixed upward punch of 3.3, with no random part.
            player.PunchPitch += 3.3;
        }

        public override bool canFire(int clientTime)
        {
			if (ShotsFired < 1)
			{
				return base.canFire(clientTime);
			}
			else
				return false;
        }

        public override BaseWeapon Clone()
        {
			BaseWeapon baseWeapon = new Weapon_M500();

			baseWeapon.Copy(this);

			return baseWeapon;
        }

		public override float GetMaxSpeed(PlayerEntity player)
		{
			// Movement speed cap is 615.
			return 615;
		}
	}
}
