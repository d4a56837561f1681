/*
 * A rifle with a bayonet: primary attack fires bullets, and secondary attack queues a stab that
 * goes off later, in PostFrame. secondaryFire plays the animation, sets cooldowns and raises the
 * base melee flag. PostFrame then asks the base class whether the delayed stab is due and stores
 * the answer in isMeleeStartAttack. While that flag is true, getMins and getMaxs report a 80 by 80
 * by 90 box and shotDistance reports 160 instead of 20000, and fireBullets runs in the same frame.
 */
using System;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
	public class Weapon_M4A4_ZH : BaseWeapon
	{
		/// <summary>
		/// Overwritten on every PostFrame from DelayAttack; getMins, getMaxs and shotDistance read
		/// it to choose the melee values over the bullet values.
		/// </summary>
		private bool isMeleeStartAttack = false;

		public Weapon_M4A4_ZH() : base()
		{
			this.WeaponName = "m4a4_zh";
			this.AttackInterval = 95;
			this.NextAttackTimer = 0;
			this.damage = 33;
			this.Clip = 35;
			this.CarryClip = 70;
			this.MaxClip = 35;
			this.MaxCarryClip = 70;
			this.penetration = 2;
			this.rangeModifier = 0.98f;
			this.accuracyDivisor = 250;
			this.accuracyOffset = 0.3f;
			this.maxInaccuracy = 1f;
			this.delayAttackStabTime = 500;//延迟攻击时间
			this.HasBayonet = true;

			this.Type = WeaponType.WEAPON_TYPE_RIFLE;
		}

		/// <summary>
		/// Chooses one of four recoil profiles, tested in this order: the base running check, then
		/// airborne, then standing (DuckState 0), and otherwise ducking.
		/// </summary>
		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			if (isRunKickBack(player, isWeightlessness))
			{
				this.baseKickBack(player, seed, 0.85f, 0.45f, 0.28f, 0.02f, 3.35f, 1.60f, 8);
			}
			else if (!player.OnGround)
			{
				this.baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.0f, 6);
			}
			else if (player.DuckState == 0)
			{
				this.baseKickBack(player, seed, 0.58f, 0.30f, 0.17f, 0.012f, 2.0f, 1.0f, 8);
			}
			else
			{
				this.baseKickBack(player, seed, 0.65f, 0.35f, 0.22f, 0.015f, 2.25f, 1.1f, 8);
			}


		}


		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// When airborne and not weightless, spread is 0.435 times Accuracy; otherwise it is
			// 0.02 times Accuracy, so Accuracy 0.5 gives 0.01 on the ground.
			if (!player.OnGround && !isWeightlessness)
			{
				this.spread = 0.435f * Accuracy;
			}
			else
			{
				this.spread = 0.02f * Accuracy;
			}
			// Spread is assigned first so that it is already in place when baseFire and
			// fireBullets run.
			this.baseFire(player);
			this.fireBullets(player, seed, buttons);
		}

		public override void setFireAnim(PlayerEntity player)
		{
			// The sixth and later consecutive shots play animation 32 and the first five play 15;
			// the torso animation is 15 in both cases.
			if (this.ShotsFired > 5)
			{
				//连续攻击时，播放单次射击动画
				AnimationManager.Instance.PlayMyAnimation(player, 32, true);
			}
			else
			{
				AnimationManager.Instance.PlayMyAnimation(player, 15, true);
			}

			AnimationManager.Instance.PlayTorsoAnimation(player, 15);
		}

		public override bool canSecondaryFire(int time)
		{
			//判断刀攻击冷却时间
			if (time < this.NextSecondaryAttackTimer)
			{
				return false;
			}

			return true;
		}

		public override void secondaryFire(PlayerEntity player, int seed, int buttons)
		{
			this.setSecoundaryFireAnim(player);
			//近战后摇
			this.NextSecondaryAttackTimer = player.ClientTime + 1000;

			// Primary fire is locked until the same moment as the stab cooldown, so bullets cannot
			// be fired during the 1000 of recovery.
			this.NextAttackTimer = this.NextSecondaryAttackTimer;

			// This sets the base-class melee flag, not isMeleeStartAttack; the stab itself is
			// triggered later from PostFrame.
			this.meleeStartAttack = true;
		}

		public override Vector3 getMins()
		{
			if (this.isMeleeStartAttack)
			{
				// Half-extents of 40, 40 and 45 give the stab an 80 by 80 by 90 box; the shared
				// mins vector is changed in place and returned.
				mins.setTo(-40f, -40f, -45f);
			}
			else
			{
				mins.setTo(0, 0, 0);
			}
			return mins;
		}

		public override Vector3 getMaxs()
		{
			if (this.isMeleeStartAttack)
			{
				maxs.setTo(40f, 40f, 45f);
			}
			else
			{
				maxs.setTo(0, 0, 0);
			}
			return maxs;
		}

		public override void PostFrame(PlayerEntity player, int seed, int buttons)
		{
            // CheckMeleeStartAttack runs before DelayAttack, and the flag is set before
            // fireBullets, so the melee box and the 160 range are in effect during that call.
            this.CheckMeleeStartAttack(player);
            this.isMeleeStartAttack = this.DelayAttack(player);
			if (this.isMeleeStartAttack)
			{
                this.fireBullets(player, seed, buttons);
            }

		}

		public override int shotDistance(int buttons)
		{
			//刀
			if (this.isMeleeStartAttack)
			{
				return 160;
			}
			//子弹
			else
			{
				return 20000;
			}
		}

		/// <summary>
		/// Builds a new instance and lets the base Copy bring over the state of this one.
		/// </summary>
		public override BaseWeapon Clone()
		{
			BaseWeapon baseWeapon = new Weapon_M4A4_ZH();

			baseWeapon.Copy(this);

			return baseWeapon;
		}

		/// <summary>
		/// Movement speed is capped at 560 whatever the player's state.
		/// </summary>
		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 560;
		}
	}
}
