/*
 * Defines a melee weapon with damage 20, a 170 reach, speed 645 and longer slash (1100) and stab
 * (2250) timings than the other melee weapons here. Primary and secondary attacks are gated by
 * canFire and canSecondaryFire against their own timers. setOtherFireAnim fires an extra
 * leftAttack near the end of view animation 30 with specialMode set, which makes setFireAnim play
 * animation 29 instead of 31.
 */
using System;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;

namespace SSJJ.Model.Weapon
{
    public class Weapon_PETRIFIED : BaseWeapon
    {
        public Weapon_PETRIFIED()
        {
            WeaponName = "petrified";
            AttackInterval = 1000;
			damage = 20;
			Type = 2;
			
			slashSlashTime = 1100;
			slashStabTime = 1100;
			stabSlashTime = 2250;
			stabStabTime = 2250;
			
			delayAttackSlashTime = 200;
			delayAttackStabTime = 200;
        }
		
		public override bool hasMuzzleFlash() {
			return false;
		}

		public override bool canFire(int clientTime) {
			// The primary attack is blocked while clientTime is below NextAttackTimer, so a time
			// equal to it may fire.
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
            BaseWeapon w = new Weapon_PETRIFIED();
            w.Copy(this);
            return w;
        }
		
		public override void setOtherFireAnim(PlayerEntity player) {
			if(!meleeStartAttack) {
				if(player.ViewAnim == 30) {
					float totalTime = AnimationManager.Instance.GetViewAnimDuration( player, 30);
					Debug.Log(totalTime/33 + " " + player.ViewAnim);
					// Remaining time must be under 50: a duration of 900 and a timer of 870 leave
					// 30, so the follow-up attack runs.
					if(totalTime - player.ViewAnimationTimer < 50) {
						// specialMode is set only for the leftAttack call and is cleared right
						// after it.
						specialMode = true;
						leftAttack (player);
						specialMode = false;
					}
				}
			}
		}
		
		public override void setFireAnim(PlayerEntity player) {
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
