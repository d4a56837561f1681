/*
 * A melee weapon with separate primary and secondary timers. canFire and canSecondaryFire only
 * compare the client time with NextAttackTimer and NextSecondaryAttackTimer, and the post-attack
 * hooks push those timers further out when hitPlayer was set. setOtherFireAnim can chain an extra
 * leftAttack near the end of view animation 30, with specialMode steering setFireAnim to animation
 * 29 instead of 31.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
	public class Weapon_DOUBLE_BATON : BaseWeapon
	{
		public Weapon_DOUBLE_BATON()
        {
            WeaponName = "double_baton";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;
            slashSlashTime = 833;
            slashStabTime = 833;
            stabSlashTime = 1600;
            stabStabTime = 1600;
            delayAttackSlashTime = UPMAX_LENGTH2D;
            delayAttackStabTime = 800;
        }

		public override void setOtherFireAnim(PlayerEntity player)
		{
			if (meleeStartAttack == false)
			{
				if (player.ViewAnim == 30)
				{
					float viewAnimDuration = AnimationManager.Instance.GetViewAnimDuration(player, 30);
					// This triggers only in the last 50 of the animation. With duration 500, a
					// timer of 460 leaves 40 and the attack runs; a timer of 400 leaves 100 and it
					// does not.
					if (viewAnimDuration - player.ViewAnimationTimer < 50f)
					{
						// specialMode is true only for the span of this leftAttack call.
						specialMode = true;
						leftAttack(player);
						specialMode = false;
					}
				}
			}
		}

		public override void setFireAnim(PlayerEntity player)
		{
			if (specialMode == true)
			{
				AnimationManager.Instance.PlayTorsoAnimation(player, 15);
				AnimationManager.Instance.PlayMyAnimation(player, 29, true);
			}
			else
			{
				AnimationManager.Instance.PlayTorsoAnimation(player, 15);
				AnimationManager.Instance.PlayMyAnimation(player, 31, true);
			}
		}

		public override bool hasMuzzleFlash()
		{
			return false;
		}

		public override float GetMaxSpeed(PlayerEntity entity)
		{
			return 635f;
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon baseWeapon = new Weapon_DOUBLE_BATON();
			baseWeapon.Copy(this);
			return baseWeapon;
		}

		public override void postFire()
		{
			// Clearing hitPlayer makes the 50 penalty apply once per hit.
			if (hitPlayer == true)
			{
				NextAttackTimer += 50f;
				hitPlayer = false;
			}
		}

		public override void postSecondaryAttack()
		{
			if (hitPlayer == true)
			{
				NextAttackTimer += 100f;
				NextSecondaryAttackTimer += 100f;
				hitPlayer = false;
			}
		}

		public override bool canFire(int clientTime)
		{
			if (clientTime < NextAttackTimer)
			{
				return false;
			}
			return true;
		}

		public override int shotDistance(int buttons)
		{
			if ((buttons & 64) > 0)
			{
				return 140;
			}
			return 140;
		}

		public override bool canSecondaryFire(int clientTime)
		{
			if (clientTime < NextSecondaryAttackTimer)
			{
				return false;
			}
			return true;
		}
	}
}
