/*
 * Configures a Type 1 automatic weapon with a 100-round load and 100 in reserve, an attack
 * interval of 120 and a fixed 495 maximum speed. It does not set spreadScaleY, so that field keeps
 * its inherited value. fire chooses spread from Accuracy by whether the player is airborne, then
 * runs baseFire and one fireBullets trace.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    class Weapon_M249 : BaseWeapon
    {
        public Weapon_M249()
        {
            WeaponName = "m249";
            AttackInterval = 120;
            NextAttackTimer = 0;
            damage = 31;
            Clip = 100;
            CarryClip = 100;
            MaxClip = 100;
            MaxCarryClip = 100;
            penetration = 2;
            rangeModifier = 0.96f;
            accuracyDivisor = 175;
            accuracyOffset = 0.40f;
            maxInaccuracy = 0.9f;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // The run check comes before the ground check, so a running player gets the 0.8/0.2
            // set even when airborne. Only a non-running airborne player gets the 1.2/1.0 set,
            // with 6 as the last argument.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.8f, 0.2f, 0.2f, 0.01f, 3.25f, 1.8f, 9);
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
                        baseKickBack(player, seed, 0.8f, 0.2f, 0.2f, 0.01f, 3.25f, 1.8f, 9);
                    }
                    else
                    {
                        baseKickBack(player, seed, 0.8f, 0.2f, 0.2f, 0.01f, 3.25f, 1.8f, 9);
                    }
                }
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // For example, Accuracy 0.4 gives 0.174 in the air and 0.012 on the ground or while
            // weightless.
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
            BaseWeapon newWeapon = new Weapon_M249();
            newWeapon.Copy(this);
            return newWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 495f;
        }
    }
}
