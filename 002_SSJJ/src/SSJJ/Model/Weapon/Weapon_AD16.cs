/*
 * A bayonet rifle built on BaseWeapon. Primary fire sets spread from whether the player is
 * airborne and then runs baseFire and fireBullets, and kickBack picks one of four recoil profiles.
 * secondaryFire starts a stab by setting meleeStartAttack. Each PostFrame passes that through
 * CheckMeleeStartAttack and DelayAttack into isMeleeStartAttack. While that flag holds, getMins,
 * getMaxs and shotDistance switch to a short, wide trace, and PostFrame calls fireBullets.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
	public class Weapon_AD16 : BaseWeapon
	{
		/// <summary>
		/// This flag is rewritten by every PostFrame call. getMins, getMaxs and shotDistance read
		/// it, so their results follow the most recent PostFrame.
		/// </summary>
		private bool isMeleeStartAttack = false;

		public Weapon_AD16() : base()
		{
			WeaponName = "ad16";
			AttackInterval = 95;
			NextAttackTimer = 0;
			damage = 32;
			Clip = 35;
			CarryClip = 70;
			MaxClip = 35;
			MaxCarryClip = 70;
			penetration = 2;
			rangeModifier = 0.98f;
			accuracyDivisor = 240;
			accuracyOffset = 0.3f;
			maxInaccuracy = 1f;
			spreadScaleY = 0.6f;

			delayAttackStabTime = 500;
			Type = 1;

			HasBayonet = true;

        }

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// The branches are tried in order, so the run profile wins even when the player is
			// also airborne or ducking. Any DuckState other than 0 falls through to the last
			// profile.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 1f, 0.5f, 0.3f, 0.03f, 3.2f, 1.6f, 8);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 0.65f, 0.3f, 0.2f, 0.012f, 2f, 1f, 8);
			}
			else
			{
				baseKickBack(player, seed, 0.65f, 0.35f, 0.2f, 0.02f, 2.3f, 1.15f, 9);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			if (!player.OnGround && !isWeightlessness)
			{
				// Spread grows with Accuracy itself. At Accuracy 0.5, an airborne shot gets
				// 0.2175, and a grounded or weightless shot gets 0.01.
				spread = 0.435f * Accuracy;
			}
			else
			{
				spread = 0.02f * Accuracy;
			}
			baseFire(player);
			fireBullets(player, seed, buttons);
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon item = new Weapon_AD16();
			item.Copy(this);
			return item;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 560f;
		}

		public override void setFireAnim(PlayerEntity player)
		{
			// After the third shot, ShotsFired selects animation 32 instead of 15.
			if (ShotsFired > 3)
			{
				AnimationManager.Instance.PlayMyAnimation(player, 32, true);
			}
			else
			{
				AnimationManager.Instance.PlayMyAnimation(player, 15, true);
			}
		}

		public override bool canSecondaryFire(int time)
		{
			if (time < NextSecondaryAttackTimer)
			{
				return false;
			}

			return true;
		}

		public override void secondaryFire(PlayerEntity player, int seed, int buttons)
		{
			setSecoundaryFireAnim(player);
			// Both the stab timer and NextAttackTimer move 1000 ms ahead. canSecondaryFire refuses
			// until the given time reaches that mark.
			NextSecondaryAttackTimer = player.ClientTime + 1000;
			NextAttackTimer = NextSecondaryAttackTimer;
			meleeStartAttack = true;
		}

		public override Vector3 getMins()
		{
			if (isMeleeStartAttack)
			{
				// During a stab, the box spans 80 by 80 by 90 units; otherwise it has zero size.
				// The same mins object is changed and returned on every call.
				mins.setTo(-40f, -40f, -45f);
			}
			else
			{
				mins.setTo(0f, 0f, 0f);
			}

			return mins;
		}

		public override Vector3 getMaxs()
		{
			if (isMeleeStartAttack)
			{
				maxs.setTo(40f, 40f, 45f);
			}
			else
			{
				maxs.setTo(0f, 0f, 0f);
			}

			return maxs;
		}

		public override void PostFrame(PlayerEntity player, int seed, int buttons)
		{
			CheckMeleeStartAttack(player);
			isMeleeStartAttack = DelayAttack(player);
			if(isMeleeStartAttack) 
			{
				fireBullets(player, seed, buttons);
			}
		}

		public override int shotDistance(int buttons)
		{
			if (isMeleeStartAttack)
			{
				// A stab reaches 160 units instead of the 20000 used for bullets.
				return 160;
			}
			else
			{
				return 20000;
			}
		}
	}

}
