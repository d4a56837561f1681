/*
 * Defines a rifle variant over BaseWeapon through constructor stats and four overrides. fire sets
 * spread from the player's ground and weightless state before baseFire and fireBullets. kickBack
 * picks baseKickBack arguments by movement state in the order running, airborne, standing,
 * ducking. Clone creates this type and fills it through Copy, and GetMaxSpeed always returns 560.
 */
using System;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
namespace SSJJ.Model.Weapon
{
    public class Weapon_M4A1_Y : BaseWeapon
    {
        public Weapon_M4A1_Y()
        {
            WeaponName = "m4a1_y";
            AttackInterval = 95;
            NextAttackTimer = 0f;
            damage = 32;
            // The magazine starts full at 35 of 35, with 70 of 70 in reserve.
            Clip = 35;
            CarryClip = 70;
            MaxClip = 35;
            MaxCarryClip = 70;
            penetration = 2;
            rangeModifier = 0.98f;
            accuracyDivisor = 255;
            accuracyOffset = 0.3f;
            maxInaccuracy = 1f;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // The first true condition decides the case, so running outranks airborne and airborne
            // outranks crouch state. Only the airborne set ends with 6.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.9f, 0.45f, 0.32f, 0.02f, 3.35f, 1.8f, 7);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == 0)
            {
                baseKickBack(player, seed, 0.65f, 0.3f, 0.2f, 0.012f, 2f, 1f, 7);
            }
            else
            {
                baseKickBack(player, seed, 0.7f, 0.35f, 0.25f, 0.015f, 2.25f, 1.2f, 7);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // The 0.435 factor applies only when airborne and not weightless, and the other cases
            // use 0.02; with Accuracy 0.3 the values are 0.1305 and 0.006.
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
            // Constructing Weapon_M4A1_Y first keeps the overrides on the copy before Copy reads
            // this.
            BaseWeapon weapon = new Weapon_M4A1_Y();
            weapon.Copy(this);
            return weapon;
        }
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 560f;
        }
    }
}
