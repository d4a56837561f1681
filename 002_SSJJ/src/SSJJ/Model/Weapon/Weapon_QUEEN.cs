/*
 * Defines a melee weapon with damage 20, a 170 reach, speed 645, slash timings of 733 and stab
 * timings of 1100. Its stab delay of 500 is longer than its slash delay of 200. canFire and
 * canSecondaryFire compare clientTime with their own timers. setOtherFireAnim can chain a
 * leftAttack at the tail of view animation 30 under specialMode, which steers setFireAnim to
 * animation 29 rather than 31.
 */
using System;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;

namespace SSJJ.Model.Weapon
{
    public class Weapon_QUEEN : BaseWeapon
    {
        public Weapon_QUEEN()
        {
            WeaponName = "queen";
            AttackInterval = 1000;
			damage = 20;
			Type = 2;
			
			slashSlashTime = 733;
			slashStabTime = 733;
			stabSlashTime = 1100;
			stabStabTime = 1100;
			
			delayAttackSlashTime = 200;
			delayAttackStabTime = 500;
        }
		
		public override bool hasMuzzleFlash() {
			return false;
		}

		public override bool canFire(int clientTime) {
			// A primary attack waits until clientTime reaches NextAttackTimer, and equal values
			// are allowed.
			if(clientTime < NextAttackTimer) {
				return false;
			}
			return true;
		}

		public override void setOtherFireAnim(PlayerEntity player) {
			if(!meleeStartAttack) {
				if(player.ViewAnim == 30) {
					float totalTime = AnimationManager.Instance.GetViewAnimDuration( player, 30);
					// The chained attack runs only when under 50 of the animation remains, e.g.
					// 700 minus 660 leaves 40.
					if(totalTime - player.ViewAnimationTimer < 50) {
						specialMode = true;
						leftAttack (player);
						specialMode = false;
					}
				}
			}
		}
		
		public override void setFireAnim(PlayerEntity player) {
			// specialMode is true only during the chained leftAttack, so that attack gets
			// animation 29.
			if(specialMode) {
				AnimationManager.Instance.PlayTorsoAnimation( player, 15);
				AnimationManager.Instance.PlayMyAnimation( player, 29, true);
			}else {
				AnimationManager.Instance.PlayTorsoAnimation( player, 15);
				AnimationManager.Instance.PlayMyAnimation( player, 31, true);
			}
		}
		
		public override int shotDistance(int buttons) {
				// Reach is 170 whether or not bit 64 of buttons is set.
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
            BaseWeapon w = new Weapon_QUEEN();
            w.Copy(this);
            return w;
        }
    }
}
