/*
 * Defines a melee weapon with damage 20, a 170 reach, speed 645, slash timings of 500 and stab
 * timings of 800. canFire and canSecondaryFire check clientTime against separate primary and
 * secondary timers. Near the end of view animation 30, setOtherFireAnim runs an extra leftAttack
 * with specialMode set, and setFireAnim uses that flag to choose animation 29 over 31.
 */
using System;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;

namespace SSJJ.Model.Weapon
{
    public class Weapon_PHANTOM : BaseWeapon
    {
        public Weapon_PHANTOM()
        {
            WeaponName = "phantom";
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
			// Attacks are refused until clientTime reaches NextAttackTimer, and equal values pass.
			if(clientTime < NextAttackTimer) {
				return false;
			}
			return true;
		}

		public override int shotDistance(int buttons) {
				// Both branches give 170, so bit 64 of buttons does not change the reach.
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
            BaseWeapon w = new Weapon_PHANTOM();
            w.Copy(this);
            return w;
        }
		
		public override void setOtherFireAnim(PlayerEntity player) {
			if(!meleeStartAttack) {
				if(player.ViewAnim == 30) {
					float totalTime = AnimationManager.Instance.GetViewAnimDuration( player, 30);
					// Example: a duration of 500 and a timer of 460 leave 40, which is under 50,
					// so the extra attack runs.
					if(totalTime - player.ViewAnimationTimer < 50) {
						specialMode = true;
						leftAttack (player);
						specialMode = false;
					}
				}
			}
		}
		
		public override void setFireAnim(PlayerEntity player) {
			// specialMode is true only while setOtherFireAnim's leftAttack call is in progress.
			if(specialMode) {
				AnimationManager.Instance.PlayTorsoAnimation( player, 15);
				AnimationManager.Instance.PlayMyAnimation( player, 29, true);
			}else {
				AnimationManager.Instance.PlayTorsoAnimation( player, 15);
				AnimationManager.Instance.PlayMyAnimation( player, 31, true);
			}
		}
    }
}
