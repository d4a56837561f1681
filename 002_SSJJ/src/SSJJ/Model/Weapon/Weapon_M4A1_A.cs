/*
 * Defines another rifle variant over BaseWeapon with its own constructor stats. fire chooses
 * spread from airborne and weightless state before calling baseFire and fireBullets. kickBack
 * selects baseKickBack arguments by running, airborne, standing or ducking state, in that
 * priority. Clone rebuilds the same type and copies from this, and GetMaxSpeed returns a constant
 * that ignores the player.
 */
using System;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
namespace SSJJ.Model.Weapon
{
    public class Weapon_M4A1_A : BaseWeapon
    {
        public Weapon_M4A1_A()
        {
            WeaponName = "m4a1_a";
            AttackInterval = 95;
            NextAttackTimer = 0f;
            damage = 32;
            // The magazine starts full: Clip 30 matches MaxClip and CarryClip 60 matches
            // MaxCarryClip.
            Clip = 30;
            CarryClip = 60;
            MaxClip = 30;
            MaxCarryClip = 60;
            penetration = 2;
            rangeModifier = 0.98f;
            accuracyDivisor = 220;
            accuracyOffset = 0.3f;
            maxInaccuracy = 1f;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // The run check comes first, so it takes precedence even while airborne. Only the
            // airborne branch passes 6 as the last argument; the other branches pass 7.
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
            // The spread multiplier drops from 0.435 to 0.02 when the player is grounded or
            // weightless; for example, Accuracy 1 gives 0.435 or 0.02.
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
            BaseWeapon weapon = new Weapon_M4A1_A();
            weapon.Copy(this);
            return weapon;
        }
        /// <summary>
        /// The player argument is unused; the cap is always 550.
        /// </summary>
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 550f;
        }
    }
}
