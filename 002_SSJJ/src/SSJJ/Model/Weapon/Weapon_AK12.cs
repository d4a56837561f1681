/*
 * An automatic rifle built on BaseWeapon. The constructor sets its ammo, timing and inaccuracy
 * values. kickBack chooses a recoil profile from the player's movement, and fire sets the spread
 * before handing over to baseFire and fireBullets.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
	public class Weapon_AK12 : BaseWeapon
	{
		public Weapon_AK12() : base()
		{
			WeaponName = "ak12";
			AttackInterval = 84;
			NextAttackTimer = 0;
			damage = 36;
			Clip = 35;
			CarryClip = 70;
			MaxClip = 35;
			MaxCarryClip = 70;
			penetration = 2;
			rangeModifier = 0.98f;
			accuracyDivisor = 200;
			accuracyOffset = 0.35f;
			maxInaccuracy = 1.25f;
			Type = 1;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// The checks run in this order, so running takes priority over being airborne. Any
			// DuckState other than 0 falls through to the last profile.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 1.5f, 0.48f, 0.2f, 0.02f, 4.5f, 1.5f, 7);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 1.08f, 0.31f, 0.13f, 0.0125f, 2.8f, 0.9f, 7);
			}
			else
			{
				baseKickBack(player, seed, 1.2f, 0.375f, 0.17f, 0.015f, 3.15f, 1f, 8);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// A weightless player uses the grounded value even when off the ground. At Accuracy
			// 0.5 that value is 0.01, against 0.22 in the air.
			if (!player.OnGround && !isWeightlessness)
			{
				spread = 0.44f * Accuracy;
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
			BaseWeapon item = new Weapon_AK12();
			item.Copy(this);
			return item;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 534f;
		}
	}
}
