/*
 * Configures a Type 1 automatic weapon with 120 rounds loaded and 120 in reserve, an attack
 * interval of 90 and a fixed 505 maximum speed. fire sets spread from Accuracy according to
 * whether the player is airborne, then runs baseFire and one fireBullets trace. kickBack picks a
 * set of baseKickBack arguments from the player's state.
 */
using SSJJ.Battle;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_KAC_REAPER : BaseWeapon
    {
        public Weapon_KAC_REAPER()
        {
            WeaponName = "kac_reaper";
            AttackInterval = 90;
            NextAttackTimer = 0;
            damage = 32;
            Clip = 120;
            CarryClip = 120;
            MaxClip = 120;
            MaxCarryClip = 120;
            penetration = 2;
            rangeModifier = 0.96f;
            spreadScaleY = 1;
            accuracyDivisor = 169;
            accuracyOffset = 0.50f;
            maxInaccuracy = 1f;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Checked first, so a running player takes the run arguments even in the air; the
            // airborne set applies only when isRunKickBack is false. On the ground, standing or
            // ducking, the same arguments as the run case are passed.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.9f, 0.05f, 0.2f, 0.01f, 1.5f, 0.7f, 9);
            }
            else
            {
                if (!player.OnGround)
                {
                    baseKickBack(player, seed, 1.2f, 1.0f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
                }
                else
                {
                    if (player.DuckState == 0)
                    {
                        baseKickBack(player, seed, 0.9f, 0.05f, 0.2f, 0.01f, 1.5f, 0.7f, 9);
                    }
                    else
                    {
                        baseKickBack(player, seed, 0.9f, 0.05f, 0.2f, 0.01f, 1.5f, 0.7f, 9);
                    }
                }
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Weightlessness counts as grounded here. With Accuracy 0.5, airborne spread is 0.2175
            // and otherwise 0.015.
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
            BaseWeapon newWeapon = new Weapon_KAC_REAPER();
            newWeapon.Copy(this);
            return newWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 505f;
        }
    }
}
