/*
 * A melee weapon with no muzzle flash and an empty secondaryAttack. fire only traces with
 * fireBullets, and setFireAnim picks the swing animation by specialMode. The post hooks add a
 * short delay after any hit and clear hitPlayer. setOtherFireAnim chains a special leftAttack when
 * view animation 30 is nearly finished.
 */
using System;
using SSJJ.Sound;
using SSJJ.Manager;
using SSJJ.Model.Entity;
namespace SSJJ.Model.Weapon
{
	public class Weapon_SCIMITAR : BaseWeapon
	{
		public Weapon_SCIMITAR()
			: base()
		{
			WeaponName = "scimitar";
			//远程攻击的时间
			AttackInterval = 1000;
			damage = 20;
			Type = 2;
			slashSlashTime = 800;
			slashStabTime = 800;
			stabSlashTime = 1100;
			stabStabTime = 1100;
			// The slash delay comes from the base member UPMAX_LENGTH2D rather than a literal.
			delayAttackSlashTime = UPMAX_LENGTH2D;
			delayAttackStabTime = 600;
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
		public override void setOtherFireAnim(PlayerEntity player)
		{
			//不是主要动作需要马上取消左右划动
			if (!this.meleeStartAttack)
			{
				if (player.ViewAnim == 30)
				{
					float time = AnimationManager.Instance.GetViewAnimDuration(player, 30);
					//末端区域
					if (time - player.ViewAnimationTimer < 50)
					{
						// specialMode is raised only around leftAttack, so that call runs as a
						// special attack and normal mode is restored at once. For example,
						// duration 600 and timer 560 leave 40, which is under 50, so the chain
						// fires.
						specialMode = true;
						this.leftAttack(player);
						specialMode = false;
					}
				}

			}
		}

		public override void setFireAnim(PlayerEntity player)
		{
			if (specialMode)
			{
				AnimationManager.Instance.PlayTorsoAnimation(player, 15);
				AnimationManager.Instance.PlayMyAnimation(player, 29, true);
				return;
			}
			AnimationManager.Instance.PlayTorsoAnimation(player, 15);
			AnimationManager.Instance.PlayMyAnimation(player, 31, true);
		}

		public override void postFire()
		{
			if (this.hitPlayer)
			{
				// A landed hit adds 50 to the primary cooldown; clearing hitPlayer makes the
				// penalty apply once per hit.
				NextAttackTimer += 50;
				this.hitPlayer = false;
			}
		}

		public override void postSecondaryAttack()
		{
			if (this.hitPlayer)
			{
				NextAttackTimer += 100;
				// After a secondary hit, both cooldowns grow by 100.
				NextSecondaryAttackTimer += 100;
				this.hitPlayer = false;
			}
		}

		public override bool canFire(int clientTime)
		{
			if (clientTime < NextAttackTimer) return false;
			return true;
		}

		public override int shotDistance(int buttons)
		{
			if ((buttons & 64) > 0)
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
			if (clientTime < NextSecondaryAttackTimer) return false;
			return true;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 635f;
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon weapon = new Weapon_SCIMITAR();
			weapon.Copy(this);
			return weapon;
		}

	}
}
