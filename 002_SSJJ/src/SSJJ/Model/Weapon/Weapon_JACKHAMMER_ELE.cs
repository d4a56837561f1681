/*
 * Configures a Type 6 scatter weapon with 10 rounds loaded, 30 in reserve and an attack interval
 * of 350. fire runs baseFire once and then traces six pellets at a fixed 0.06 spread. kickBack
 * adds 2.5 to PunchPitch regardless of movement state, and GetMaxSpeed returns 528.
 */
using SSJJ.Model.Entity;
using SSJJ.Battle;
using SSJJ.Manager;
using System;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
    public class Weapon_JACKHAMMER_ELE : BaseWeapon
    {
        public Weapon_JACKHAMMER_ELE()
        {
            WeaponName = "jackhammer_ele";
            AttackInterval = 350;
            NextAttackTimer = 0;
            damage = 28;
            Clip = 10;
            CarryClip = 30;
            MaxClip = 10;
            MaxCarryClip = 30;
            penetration = 2;
            rangeModifier = 0.67f;
            spreadScaleY = 1;
            accuracyDivisor = 200;
            accuracyOffset = 0.35f;
            maxInaccuracy = 1.25f;
            Type = 6;
        }


        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.5;
        }


        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            baseFire(player);
            // Spread is assigned on each shot before the pellets are traced, replacing any earlier
            // value.
            spread = 0.06f;
            // Seeds run from seed to seed + 5, one per pellet.
            for (int i = 0; i < 6; ++i)
            {
                fireBullets(player, seed + i, buttons);
            }
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon newWeapon = new Weapon_JACKHAMMER_ELE();
            newWeapon.Copy(this);
            return newWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 528f;
        }
    }
}
