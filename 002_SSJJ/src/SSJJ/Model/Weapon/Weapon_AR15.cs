/*
 * An automatic rifle built on BaseWeapon. The constructor sets its magazine, fire interval and
 * inaccuracy settings. kickBack chooses one of four recoil profiles from the player's movement,
 * and fire sets the spread, then calls baseFire and fireBullets.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
	public class Weapon_AR15 : BaseWeapon
	{
		public Weapon_AR15() : base()
		{
			WeaponName = "ar15";
			AttackInterval = 95;
			NextAttackTimer = 0;
			damage = 28;
			Clip = 30;
			CarryClip = 60;
			MaxClip = 30;
			MaxCarryClip = 60;
			penetration = 2;
			rangeModifier = 0.94f;
			accuracyDivisor = 200;
			accuracyOffset = 0.3f;
			maxInaccuracy = 1f;
			Type = 1;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// The checks run in order: running first, then airborne, then DuckState 0, and finally
			// any other DuckState.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 0.95f, 0.35f, 0.23f, 0.0145f, 2.5f, 1.6f, 7);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 0.75f, 0.25f, 0.16f, 0.01f, 1.8f, 1.2f, 8);
			}
			else
			{
				baseKickBack(player, seed, 0.83f, 0.3f, 0.2f, 0.0125f, 2f, 1.3f, 7);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// Spread is proportional to Accuracy. At Accuracy 0.5 it is 0.2175 in the air and 0.01
			// on the ground or when weightless.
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
			BaseWeapon item = new Weapon_AR15();
			item.Copy(this);
			return item;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 560f;
		}
	}
}
