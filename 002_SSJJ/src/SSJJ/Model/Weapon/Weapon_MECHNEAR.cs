/*
 * Defines a melee weapon with damage 20, a 400 reach, speed 650 and separate slash and stab timing
 * values set in the constructor. canFire and canSecondaryFire gate the two attack kinds on
 * NextAttackTimer and NextSecondaryAttackTimer. setOtherFireAnim can start a follow-up leftAttack
 * near the end of view animation 30. It flags that attack with specialMode so that setFireAnim
 * picks animation 29 instead of 31.
 */
using System;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;

namespace SSJJ.Model.Weapon
{
    public class Weapon_MECHNEAR : BaseWeapon
    {
        public Weapon_MECHNEAR()
        {
            WeaponName = "mechnear";
            AttackInterval = 1000;
			damage = 20;
			Type = 2;
			
			slashSlashTime = 500;
			slashStabTime = 500;
			stabSlashTime = 1000;
			stabStabTime = 1000;
			
			delayAttackSlashTime = 200;
			delayAttackStabTime = 200;
        }
		
		public override bool hasMuzzleFlash() {
			return false;
		}

		public override bool canFire(int clientTime) {
			// Firing opens once clientTime reaches NextAttackTimer, so equal values pass.
			if(clientTime < NextAttackTimer) {
				return false;
			}
			return true;
		}

		public override int shotDistance(int buttons) {
				// Reach is 400 whether or not bit 64 of buttons is set.
				if((buttons & 64) > 0) {
					return 400;
				}
				return 400;
			}
	
			public override bool canSecondaryFire(int clientTime) {
			if(clientTime < NextSecondaryAttackTimer) {
				return false;
			}
			return true;
		}

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 650;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon w = new Weapon_MECHNEAR();
            w.Copy(this);
            return w;
        }
		
		public override void setOtherFireAnim(PlayerEntity player) {
			if(!meleeStartAttack) {
				if(player.ViewAnim == 30) {
					float totalTime = AnimationManager.Instance.GetViewAnimDuration( player, 30);
					Debug.Log(totalTime/33 + " " + player.ViewAnim);
					// Only the last 50 of the animation counts: a duration of 600 and a timer of
					// 560 leave 40, so the attack runs.
					if(totalTime - player.ViewAnimationTimer < 50) {
						// specialMode is true only around the leftAttack call and is cleared right
						// after.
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
