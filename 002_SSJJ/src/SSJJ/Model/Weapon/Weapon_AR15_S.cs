/*
 * An automatic rifle built on BaseWeapon. The constructor sets a 35-round maximum magazine and its
 * inaccuracy values. kickBack picks a recoil profile from the player's movement, and fire sets the
 * spread before calling baseFire and fireBullets.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
	public class Weapon_AR15_S : BaseWeapon
	{
		public Weapon_AR15_S() : base()
		{
			WeaponName = "ar15_s";
			AttackInterval = 95;
			NextAttackTimer = 0;
			damage = 28;
			Clip = 30;
			CarryClip = 70;
			MaxClip = 35;
			MaxCarryClip = 70;
			penetration = 2;
			rangeModifier = 0.99f;
			accuracyDivisor = 240;
			accuracyOffset = 0.25f;
			maxInaccuracy = 1f;
			Type = 1;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// Running is tested first, so it wins over being airborne, and any DuckState other
			// than 0 lands in the last branch.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 0.95f, 0.35f, 0.23f, 0.0145f, 2.5f, 1.6f, 8);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 7);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 0.75f, 0.25f, 0.16f, 0.01f, 1.8f, 1.2f, 9);
			}
			else
			{
				baseKickBack(player, seed, 0.83f, 0.3f, 0.2f, 0.0125f, 2f, 1.3f, 8);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// A weightless player gets the grounded spread. At Accuracy 1 that is 0.02, against
			// 0.435 when airborne.
			if (!player.OnGround && !isWeightlessness)
			{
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
			BaseWeapon item = new Weapon_AR15_S();
			item.Copy(this);
			return item;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 560f;
		}
	}


}
