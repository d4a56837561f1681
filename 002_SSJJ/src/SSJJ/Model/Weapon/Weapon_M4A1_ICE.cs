/*
 * Defines a rifle variant over BaseWeapon with its own magazine and accuracy divisor. fire sets
 * spread from ground and weightless state, then calls baseFire and fireBullets in that order.
 * kickBack chooses among four baseKickBack argument sets by movement state, with running checked
 * first. Clone returns a new instance filled through Copy, and GetMaxSpeed returns a fixed 560
 * that ignores the player.
 */
using System;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_M4A1_ICE : BaseWeapon
    {
        public Weapon_M4A1_ICE()
        {
            WeaponName = "m4a1_ice";
            AttackInterval = 95;
            NextAttackTimer = 0f;
            damage = 32;
            // Starts full, with Clip 35 matching MaxClip and CarryClip 70 matching MaxCarryClip.
            Clip = 35;
            CarryClip = 70;
            MaxClip = 35;
            MaxCarryClip = 70;
            penetration = 2;
            rangeModifier = 0.98f;
            accuracyDivisor = 220;
            accuracyOffset = 0.3f;
            maxInaccuracy = 1f;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Order decides the case: running, then not on ground, then DuckState 0, then any
            // other DuckState. The airborne set ends with 6 and the others end with 8.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.85f, 0.45f, 0.28f, 0.02f, 3.35f, 1.8f, 8);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == 0)
            {
                baseKickBack(player, seed, 0.58f, 0.3f, 0.17f, 0.012f, 2f, 1f, 8);
            }
            else
            {
                baseKickBack(player, seed, 0.65f, 0.35f, 0.22f, 0.015f, 2.25f, 1.2f, 8);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Only airborne without weightlessness gets the 0.435 multiplier; for example,
            // Accuracy 0.6 gives 0.261 against 0.012 on the ground.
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
            // The concrete type is constructed first so the overrides stay, then Copy reads from
            // this.
            BaseWeapon weapon = new Weapon_M4A1_ICE();
            weapon.Copy(this);
            return weapon;
        }
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 560f;
        }
    }
}
