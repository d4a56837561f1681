/*
 * Defines a melee weapon with damage 20, a 170 reach, speed 645, slash timings of 500 and stab
 * timings of 800. Unlike the other melee weapons here, it overrides no fire-animation methods, so
 * those come from BaseWeapon.
 */
using System;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;

namespace SSJJ.Model.Weapon
{
    public class Weapon_TWINE : BaseWeapon
    {
        public Weapon_TWINE()
        {
            WeaponName = "twine";
            AttackInterval = 1000;
			damage = 20;
			Type = 2;
			
			slashSlashTime = 500;
			slashStabTime = 500;
			stabSlashTime = 800;
			stabStabTime = 800;
			
			delayAttackSlashTime = 200;
			delayAttackStabTime = 200;
        }
		
		public override bool hasMuzzleFlash() {
			return false;
		}

		public override bool canFire(int clientTime) {
			// A primary attack is refused until clientTime reaches NextAttackTimer.
			if(clientTime < NextAttackTimer) {
				return false;
			}
			return true;
		}

		public override int shotDistance(int buttons) {
				// Reach is 170 with or without bit 64 in buttons.
				if((buttons & 64) > 0) {
					return 170;
				}
				return 170;
			}
	
			public override bool canSecondaryFire(int clientTime) {
			if(clientTime < NextSecondaryAttackTimer) {
				return false;
			}
			return true;
		}

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 645;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon w = new Weapon_TWINE();
            w.Copy(this);
            return w;
        }
    }
}
