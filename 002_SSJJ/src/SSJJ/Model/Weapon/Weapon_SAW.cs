/*
 * A melee weapon that deals repeated hits while button bit 64 is held and power remains. PostFrame
 * calls checkFire every frame. Holding the button fires a trace every ATTACK_TIME. Releasing it
 * clears specialMode and pushes the secondary cooldown back by slashStabTime.
 */
using System;
using SSJJ.Sound;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
	public class Weapon_SAW : BaseWeapon
	{
		/// <summary>
		/// Minimum gap between repeated hits; with lastAttackTime 1000, a frame at 1050 is skipped
		/// and one at 1100 fires.
		/// </summary>
		public static int ATTACK_TIME = 100;

		private int lastAttackTime = 0;
		public Weapon_SAW()
			: base()
		{
			WeaponName = "saw";
			//远程攻击的时间
			AttackInterval = 1000;
			damage = 20;
			Type = 2;
			slashSlashTime = 0;
			slashStabTime = 520;
			stabSlashTime = 1400;
			stabStabTime = 1400;
			delayAttackSlashTime = 200;
			delayAttackStabTime = 600;
		}

		public override bool hasMuzzleFlash()
		{
			return false;
		}

		public override bool canFire(int clientTime)
		{
            if(specialMode) return false;
			if (power == 0) return false;
			if (clientTime < NextAttackTimer) return false;
			return true;
		}

		public override int shotDistance(int buttons)
		{
			if ((buttons & 64) > 0)
			{
				return 160;
			}
			else
			{
				return 140;
			}
		}

		public override bool canSecondaryFire(int clientTime)
        {
            if (specialMode) return false;
			if (clientTime < NextSecondaryAttackTimer) return false;
			return true;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			// 250 * 2 * 1.23 = 615.
			return 250f * 2f * 1.23f;
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon weapon = new Weapon_SAW();
			weapon.Copy(this);
			return weapon;
		}

		public override void setFireAnim(PlayerEntity player)
		{
		}
        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            checkFire(player, buttons, seed);
        }

        private void checkFire(PlayerEntity player, int buttons, int randomSeed)
        {
            if ((buttons & 64) > 0 && power > 0)
            {
               
            }
            else
            {
                // Releasing the button or running out of power gives a secondary cooldown of
                // slashStabTime (520) from now.
                specialMode = false;
                this.NextSecondaryAttackTimer = player.ClientTime + slashStabTime;
                return;
            }

            //开火无cd
            if (lastAttackTime == 0)
            {
                // While lastAttackTime is still 0, the first held frame only records the time and
                // deals no damage.
                lastAttackTime = player.ClientTime;
            }
            else
            {
                if (player.ClientTime < lastAttackTime + ATTACK_TIME) return;
                this.lastAttackTime = player.ClientTime;
                // Repeated hits use 16 damage, which replaces the constructor's 20 for the rest of
                // this instance's life.
                this.damage = 16;
                this.fireBullets(player, randomSeed, buttons);
            }
        }
	}
}
