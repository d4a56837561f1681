/*
 * An automatic rifle built on BaseWeapon. The constructor fixes its magazine, fire interval and
 * inaccuracy settings. kickBack picks one of four recoil profiles from how the player moves, and
 * fire sets the spread, then calls baseFire and fireBullets in that order.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
	public class Weapon_AK47 : BaseWeapon
	{
		public Weapon_AK47() : base()
		{
			WeaponName = "ak47";
			AttackInterval = 100;
			NextAttackTimer = 0;
			damage = 35;
			Clip = 30;
			CarryClip = 60;
			MaxClip = 30;
			MaxCarryClip = 60;
			penetration = 2;
			rangeModifier = 0.98f;
			accuracyDivisor = 200;
			accuracyOffset = 0.35f;
			maxInaccuracy = 1.25f;
			Type = 1;
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// The first matching branch wins: running, then airborne, then DuckState 0, then any
			// other DuckState.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 1.5f, 0.48f, 0.225f, 0.02f, 4.5f, 1.5f, 7);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 2f, 1f, 0.5f, 0.15f, 6.5f, 4.5f, 5);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 1f, 0.32f, 0.14f, 0.012f, 2.7f, 1f, 9);
			}
			else
			{
				baseKickBack(player, seed, 1.15f, 0.375f, 0.175f, 0.015f, 3f, 1f, 8);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// Spread is proportional to Accuracy. At Accuracy 1, an airborne shot gets 0.44, and a
			// grounded or weightless shot gets 0.02.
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
			BaseWeapon item = new Weapon_AK47();
			item.Copy(this);
			return item;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 530f;
		}
	}
}
