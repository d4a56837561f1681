/*
 * Models a scoped bolt-action rifle with the same zoom, spread and speed logic as the qbu10 class.
 * It differs in stats: a 1450 ms AttackInterval, 12 and 24 rounds, and rangeModifier 1.0.
 * secondaryAttack cycles Fov through 90, 40 and 10. fire unzooms after a zoomed shot and blocks
 * zoom changes until AttackInterval has passed. GetMaxSpeed drops from 428 to 203 while zoomed.
 */
using System;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
	public class Weapon_QBU10_REDSTAR : BaseWeapon
	{
		public Weapon_QBU10_REDSTAR() : base()
		{
			WeaponName = "qbu10_redstar";

			AttackInterval = 1450;
			NextAttackTimer = 0;

			damage = 180;

			Clip = 12;
			CarryClip = 24;
			MaxClip = 12;
			MaxCarryClip = 24;

			penetration = 3;

			rangeModifier = 1.00f;

			accuracyDivisor = -1;
			accuracyOffset = 0.0f;
			maxInaccuracy = 0.0f;
        
			Type = 5;
        }

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return player.Fov != 90 ? 203 : 428;
		}
        
		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			player.PunchPitch += 2;
		}

        public override void secondaryAttack(PlayerEntity player)
        {
            // Zoom steps wait until NextSecondaryAttackTimer has passed; both this method and fire
            // push that timer forward.
            if (NextSecondaryAttackTimer > player.ClientTime)
            {
                return;
            }

            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;

            // 90 goes to 40, 40 goes to 10, and every other value, including 10, returns to 90.
            // DelayFov is kept equal to Fov.
            if (player.Fov == 90)
            {
                player.Fov = 40;
                player.DelayFov = 40;
			}
			else if (player.Fov == 40)
			{
				player.Fov = 10;
				player.DelayFov = 10;
			}
			else
            {
                player.Fov = 90;
                player.DelayFov = 90;
            }
        }

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// Airborne without weightlessness gives 0.85. Otherwise speed above 350 gives 0.2, and
			// above 25 gives 0.1. Slower players get 0 with DuckState 0 and 0.001 with any other
			// DuckState.
			if (!player.OnGround && !isWeightlessness)
			{
				spread = 0.85f;
			}
			else if (player.Length2D > 350f)
			{
				spread = 0.2f;
			}
			else if (player.Length2D > 25f)
			{
				spread = 0.1f;
			}
			else if (player.DuckState == 0)
			{
				spread = 0.0f;
			}
			else
			{
				spread = 0.001f;
			}

			// Firing while zoomed saves the zoom level in LastFov and returns to 90 with no added
			// spread. Unzoomed shots get +0.08, for example 0.1 + 0.08 = 0.18 at moderate speed.
			if (player.Fov != 90)
			{
                player.LastFov = player.Fov;

                player.DelayFov = 90;
				player.Fov = 90;
			}
			else
			{
				spread += 0.08f;
			}

			baseFire(player);

			NextSecondaryAttackTimer = player.ClientTime + AttackInterval;

			fireBullets(player, seed, buttons);
		}

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_QBU10_REDSTAR();
            weapon.Copy(this);
            return weapon;
        }
	}
}
