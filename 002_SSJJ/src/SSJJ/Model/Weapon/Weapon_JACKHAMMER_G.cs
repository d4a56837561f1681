/*
 * Configures a Type 6 scatter weapon with 12 rounds loaded and 36 in reserve, an attack interval
 * of 350 and a 530 maximum speed. fire runs baseFire once, sets spread to 0.06 and traces six
 * pellets. kickBack adds a flat 2.3 to PunchPitch whatever the player is doing.
 */
using SSJJ.Model.Entity;
using SSJJ.Battle;
using SSJJ.Manager;
using System;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
    public class Weapon_JACKHAMMER_G : BaseWeapon
    {
        public Weapon_JACKHAMMER_G()
        {
            WeaponName = "jackhammer_g";
            AttackInterval = 350;
            NextAttackTimer = 0;
            damage = 28;
            Clip = 12;
            CarryClip = 36;
            MaxClip = 12;
            MaxCarryClip = 36;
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
            player.PunchPitch += 2.3f;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            baseFire(player);
            spread = 0.06f;
            // Each pellet gets its own seed, seed + i, so seed 40 yields 40 through 45.
            for (int i = 0; i < 6; ++i)
            {
                fireBullets(player, seed + i, buttons);
            }
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon newWeapon = new Weapon_JACKHAMMER_G();
            newWeapon.Copy(this);
            return newWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 530f;
        }
    }
}
