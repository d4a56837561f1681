/*
 * Models a 100-round automatic weapon. fire sets spread to Accuracy times 0.435 when airborne and
 * not weightless, or 0.03 otherwise, then calls baseFire and fireBullets. kickBack picks a recoil
 * parameter set for baseKickBack by the player's state. GetMaxSpeed returns a fixed 520.
 */
using System;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
	public class Weapon_RPK : BaseWeapon
	{
		public Weapon_RPK() : base()
		{
			WeaponName = "rpk";

			AttackInterval = 100;
			NextAttackTimer = 0f;

			damage = 32;

			Clip = 100;
			CarryClip = 100;
			MaxClip = 100;
			MaxCarryClip = 100;

            penetration = 2;

			rangeModifier = 0.96f;

			accuracyDivisor = 170;
			accuracyOffset = 0.5f;
			maxInaccuracy = 1f;

			Type = 1;
        }

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// Running is checked before airborne. DuckState 0 gets a lighter set (0.72 and 2.8)
			// than other DuckStates (0.8 and 3). The airborne branch checks OnGround alone.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 0.8f, 0.175f, 0.2f, 0.01f, 3.2f, 1.5f, 9);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 1.2f, 1f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 0.72f, 0.175f, 0.2f, 0.008f, 2.8f, 1.6f, 9);
			}
			else
			{
				baseKickBack(player, seed, 0.8f, 0.175f, 0.2f, 0.01f, 3f, 1.5f, 9);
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
				spread = 0.03f * Accuracy;
			}

			baseFire(player);

			fireBullets(player, seed, buttons);
		}

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_RPK();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 520;
        }
	}
}
