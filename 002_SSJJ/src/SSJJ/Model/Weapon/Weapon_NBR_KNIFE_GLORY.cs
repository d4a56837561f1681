/*
 * The fastest knife in this set: slash timings are 520 and stab timings 1400. fire only calls
 * fireBullets, and secondaryAttack is an empty override. After a hit, the post-attack hooks add 50
 * or 100 to the timers and clear hitPlayer. Reach is 140 and the speed cap is 635.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_NBR_KNIFE_GLORY : BaseWeapon
	{
		public Weapon_NBR_KNIFE_GLORY() : base()
		{
			this.WeaponName = "nbr_knife_glory";
			this.AttackInterval = 1000;
			this.damage = 20;


			this.Type = WeaponType.WEAPON_TYPE_KNIFE;

			// 520 and 1400 are shorter than the 600 and 1500 used by nbr_knife.
			this.slashSlashTime = 520;
			this.slashStabTime = 520;
			this.stabSlashTime = 1400;
			this.stabStabTime = 1400;

			this.delayAttackSlashTime = 200;
			this.delayAttackStabTime = 600;
		}

        public override bool hasMuzzleFlash()
        {
			return false;
        }


        public override void secondaryAttack(PlayerEntity player)
        {
		}

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
			this.fireBullets(player, seed, buttons);
		}


        public override void postFire()
        {
			//近战击中玩家，设置时间
			if (this.hitPlayer)
			{
				// A primary hit delays the next primary attack by 50, and resetting hitPlayer
				// means the delay is applied once.
				this.NextAttackTimer += 50;
				this.hitPlayer = false;
			}
		}

        public override void postSecondaryAttack()
        {
			//近战击中玩家，设置时间
			if (this.hitPlayer)
			{
				// A secondary hit delays both timers by 100.
				this.NextAttackTimer += 100;
				this.NextSecondaryAttackTimer += 100;
				this.hitPlayer = false;
			}
		}

        public override bool canFire(int clientTime)
        {
			// The knife is ready when clientTime is at or past NextAttackTimer.
			if (clientTime < this.NextAttackTimer)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		public override int shotDistance(int buttons)
        {
			// Reach is 140 for both buttons.
			if ((buttons & (int)ButtonsBitType.BUTTONS_ATTACK2) > 0)
			{
				return 140;
			}
			else
			{
				return 140;
			}
		}

		public override bool canSecondaryFire(int clientTime)
		{
			if (clientTime < NextSecondaryAttackTimer)
			{
				return false;
			}
			else
			{
				return true;
			}
		}



		public override float GetMaxSpeed(PlayerEntity player)
        {
			return 635;
		}

        public override BaseWeapon Clone()
        {
			BaseWeapon baseWeapon = new Weapon_NBR_KNIFE_GLORY();

			baseWeapon.Copy(this);

			return baseWeapon;
        }
    }
}
