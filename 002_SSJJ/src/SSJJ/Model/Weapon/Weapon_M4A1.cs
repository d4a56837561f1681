/*
 * Sets one rifle's fixed stats and its per-shot behaviour on top of BaseWeapon. The constructor
 * fills the ammo, damage and accuracy fields. fire sets spread from whether the player is airborne
 * and then calls baseFire and fireBullets. kickBack picks one of four baseKickBack argument sets
 * from the player's movement state. Clone makes a fresh copy, and GetMaxSpeed returns a fixed cap.
 */
using System;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
namespace SSJJ.Model.Weapon
{
    public class Weapon_M4A1 : BaseWeapon
    {
        public Weapon_M4A1()
        {
            WeaponName = "m4a1";
            AttackInterval = 95;
            NextAttackTimer = 0f;
            damage = 32;
            // Clip equals MaxClip and CarryClip equals MaxCarryClip, so a new instance starts
            // full, with 30 loaded and 60 in reserve.
            Clip = 30;
            CarryClip = 60;
            MaxClip = 30;
            MaxCarryClip = 60;
            penetration = 2;
            rangeModifier = 0.95f;
            accuracyDivisor = 200;
            accuracyOffset = 0.3f;
            maxInaccuracy = 1f;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Branch order sets priority: the isRunKickBack result wins over airborne, airborne
            // wins over standing (DuckState 0), and any nonzero DuckState takes the last set.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.85f, 0.45f, 0.32f, 0.02f, 3.35f, 1.8f, 7);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == 0)
            {
                baseKickBack(player, seed, 0.6f, 0.3f, 0.2f, 0.012f, 2f, 1f, 7);
            }
            else
            {
                baseKickBack(player, seed, 0.65f, 0.35f, 0.25f, 0.015f, 2.25f, 1.2f, 7);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Only airborne without weightlessness uses 0.435 times Accuracy; with Accuracy 0.5
            // that gives 0.2175 against 0.01 otherwise. spread is assigned before baseFire and
            // fireBullets run.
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
            // A new Weapon_M4A1 is built so the copy keeps these overrides, then Copy takes this
            // instance as its source.
            BaseWeapon weapon = new Weapon_M4A1();
            weapon.Copy(this);
            return weapon;
        }



        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 550f;
        }
    }
}
