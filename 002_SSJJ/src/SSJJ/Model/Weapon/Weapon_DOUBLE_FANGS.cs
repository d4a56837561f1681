/*
 * A melee weapon gated only by time: canFire and canSecondaryFire compare the client time with
 * NextAttackTimer and NextSecondaryAttackTimer. After a hit, the post-attack hooks add 50 or 100
 * to those timers and clear hitPlayer. When view animation 30 has under 50 left, setOtherFireAnim
 * runs leftAttack with specialMode raised, so setFireAnim plays 29 rather than 31 inside that
 * call.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
	public class Weapon_DOUBLE_FANGS : BaseWeapon
	{
		public Weapon_DOUBLE_FANGS()
        {
            WeaponName = "double_fangs";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;
            slashSlashTime = 766;
            slashStabTime = 766;
            stabSlashTime = 1033;
            stabStabTime = 1033;
            delayAttackSlashTime = UPMAX_LENGTH2D;
            delayAttackStabTime = 500;
        }

		public override void AddLocalBulletHole(Vector3 end, Vector3 normal)
		{
			// Bullet holes from this weapon are registered with the fixed argument 4.
			BulletHoleManager.Instance.AddClientBulletHole(end, normal, 4);
		}

		public override void setOtherFireAnim(PlayerEntity player)
		{
			if (meleeStartAttack == false)
			{
				if (player.ViewAnim == 30)
				{
					float viewAnimDuration = AnimationManager.Instance.GetViewAnimDuration(player, 30);
					// With a duration of 700, a timer of 660 leaves 40, under 50, so the chained
					// attack runs; a timer of 600 leaves 100 and it does not.
					if (viewAnimDuration - player.ViewAnimationTimer < 50f)
					{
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
			return 660f;
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon baseWeapon = new Weapon_DOUBLE_FANGS();
			baseWeapon.Copy(this);
			return baseWeapon;
		}

		public override void postFire()
		{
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
			// Both branches return 130, so the reach is the same with or without bit 64.
			if ((buttons & 64) > 0)
			{
				return 130;
			}
			return 130;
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
