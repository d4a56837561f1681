/*
 * A bayonet rifle built on BaseWeapon. The constructor sets a 35-round magazine with its recoil
 * and inaccuracy values. fire picks the spread and runs baseFire and fireBullets. secondaryFire
 * starts a stab and sets a 1000 ms lockout. PostFrame turns the stab state into
 * isMeleeStartAttack, and while it holds, getMins, getMaxs and shotDistance switch to a melee
 * trace that PostFrame fires.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
	public class Weapon_AK47_YH : BaseWeapon
	{
		/// <summary>
		/// PostFrame sets this flag each frame from DelayAttack. The getters below give melee
		/// values only while it is true.
		/// </summary>
		private bool isMeleeStartAttack = false;

		public Weapon_AK47_YH() : base()
		{
			WeaponName = "ak47_yh";
			AttackInterval = 100;
			NextAttackTimer = 0;
			damage = 36;
			Clip = 35;
			CarryClip = 70;
			MaxClip = 35;
			MaxCarryClip = 70;
			penetration = 2;
			rangeModifier = 0.98f;

			HasBayonet = true;

			accuracyDivisor = 220;
			accuracyOffset = 0.35f;
			maxInaccuracy = 1.25f;

			delayAttackStabTime = 500;
			Type = 1;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// The first matching condition wins, so the run profile takes priority over airborne
			// and ducking.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 1.3f, 0.48f, 0.225f, 0.02f, 4f, 1.5f, 7);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 2f, 1f, 0.5f, 0.15f, 6.5f, 4.5f, 5);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 0.9f, 0.31f, 0.14f, 0.012f, 2.4f, 1f, 9);
			}
			else
			{
				baseKickBack(player, seed, 1f, 0.375f, 0.175f, 0.015f, 2.75f, 1f, 8);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			if (!player.OnGround && !isWeightlessness)
			{
				// Spread grows with Accuracy. At Accuracy 1 it is 0.44 in the air, and 0.02 on the
				// ground or when weightless.
				spread = 0.44f * Accuracy;
			}
			else
			{
				spread = 0.02f * Accuracy;
			}
			baseFire(player);
			fireBullets(player, seed, buttons);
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
			// The stab moves both timers to one deadline, 1000 ms after ClientTime.
			NextSecondaryAttackTimer = player.ClientTime + 1000;
			NextAttackTimer = NextSecondaryAttackTimer;
			meleeStartAttack = true;
		}

		public override void PostFrame(PlayerEntity player, int seed, int buttons)
		{
			CheckMeleeStartAttack(player);
			isMeleeStartAttack = DelayAttack(player);
			// fireBullets runs here only during the stab window, with the box and 122-unit range
			// set below.
			if(isMeleeStartAttack) 
			{
				fireBullets(player, seed, buttons);
			}
		}

		public override Vector3 getMins()
		{
			if (isMeleeStartAttack)
			{
				// The stab box is 80 by 80 by 90 units, and a zero box is used otherwise. The same
				// mins instance is changed and returned each time.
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

		public override int shotDistance(int buttons)
		{
			if (isMeleeStartAttack)
			{
				return 122;
			}
			else
			{
				return 20000;
			}
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon item = new Weapon_AK47_YH();
			item.Copy(this);
			return item;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 530f;
		}
	}
}
