/*
 * Models an automatic rifle. kickBack picks one of several recoil parameter sets for baseKickBack
 * by the player's state. fire sets spread from Accuracy, then calls baseFire and fireBullets.
 * Spread is Accuracy times 0.435 in the air unless weightless, or 0.02 otherwise; with Accuracy
 * 0.5 that is 0.2175 against 0.01.
 */
using System;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
	public class Weapon_QBZ95_HT : BaseWeapon
	{
		public Weapon_QBZ95_HT() : base()
		{
			WeaponName = "qbz95_ht";

			AttackInterval = 95;
			NextAttackTimer = 0f;

			damage = 32;

			Clip = 35;
			CarryClip = 70;
			MaxClip = 35;
			MaxCarryClip = 70;

            penetration = 2;

			rangeModifier = 0.96f;

			accuracyDivisor = 260;
			accuracyOffset = 0.2f;
			maxInaccuracy = 0.7f;

			Type = 1;
        }

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// The running check comes first, so it overrides the airborne one. The last two
			// branches pass identical values, so DuckState does not change recoil.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 1.08f, 0.36f, 0.18f, 0.016f, 2.8f, 1.4f, 9);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 10);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 0.9f, 0.3f, 0.15f, 0.0125f, 2f, 1.1f, 10);
			}
			else
			{
				baseKickBack(player, seed, 0.9f, 0.3f, 0.15f, 0.0125f, 2f, 1.1f, 10);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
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
            BaseWeapon weapon = new Weapon_QBZ95_HT();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 570;
        }
	}
}
