/*
 * Configures a Type 6 scatter weapon holding 10 rounds with 30 in reserve. Each fire call runs
 * baseFire once, fixes spread at 0.06 and traces six pellets. kickBack adds a flat 2.5 to
 * PunchPitch whatever the player's movement state.
 */
using SSJJ.Model.Entity;
using SSJJ.Battle;
using SSJJ.Manager;
using System;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
    public class Weapon_JACKHAMMER : BaseWeapon
    {
        public Weapon_JACKHAMMER()
        {
            WeaponName = "jackhammer";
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
            spread = 0.06f;
            // Pellet i gets seed + i, so seed 100 passes 100 through 105 and no two pellets of a
            // shot share a seed.
            for (int i = 0; i < 6; ++i)
            {
                fireBullets(player, seed + i, buttons);
            }
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon newWeapon = new Weapon_JACKHAMMER();
            newWeapon.Copy(this);
            return newWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 528f;
        }
    }
}
