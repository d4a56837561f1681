/*
 * Defines a rifle variant over BaseWeapon with its own magazine size, accuracy offset and recoil
 * table. fire chooses spread by ground and weightless state, then runs baseFire and fireBullets.
 * kickBack picks baseKickBack arguments by movement state in a fixed priority. Clone builds a
 * fresh instance and copies from this, and GetMaxSpeed returns a player-independent 560.
 */
using System;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_M4A1_G : BaseWeapon
    {
        public Weapon_M4A1_G()
        {
            WeaponName = "m4a1_g";
            AttackInterval = 95;
            NextAttackTimer = 0f;
            damage = 32;
            // Starts full, with Clip 38 of 38 and CarryClip 76 of 76.
            Clip = 38;
            CarryClip = 76;
            MaxClip = 38;
            MaxCarryClip = 76;
            penetration = 2;
            rangeModifier = 0.98f;
            accuracyDivisor = 255;
            accuracyOffset = 0.25f;
            maxInaccuracy = 1f;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // The run check has the highest priority and the duck check the lowest. The three
            // non-airborne branches pass 8 as the final argument, while the airborne branch passes
            // 6.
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
            // The 0.435 multiplier applies only when the player is airborne and not weightless;
            // for example, Accuracy 0.2 gives 0.087, and otherwise 0.004.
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
            // A new Weapon_M4A1_G is created so its overrides survive, then Copy takes this as the
            // source.
            BaseWeapon weapon = new Weapon_M4A1_G();
            weapon.Copy(this);
            return weapon;
        }
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 560f;
        }
    }
}
