/*
 * Defines a rifle with no secondary attack. Fire sets spread from whether the player is airborne,
 * then calls baseFire and fireBullets. Recoil is chosen from four movement states, and move speed
 * is a fixed 550.
 */
using UnityEngine;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Network;
using SSJJ.UI;
namespace SSJJ.Model.Weapon
{
    public class Weapon_AR15_XC : BaseWeapon
    {
        public Weapon_AR15_XC()
            : base()
        {
            WeaponName = "ar15_xc";
            AttackInterval = 95;
            NextAttackTimer = 0;
            damage = 28;
            // A full 35-round magazine and two magazines (70) in reserve.
            Clip = 35;
            CarryClip = 70;
            MaxClip = 35;
            MaxCarryClip = 70;
            penetration = 2;
            this.rangeModifier = 0.99f;
            this.accuracyDivisor = 240;
            this.accuracyOffset = 0.25f;
            this.maxInaccuracy = 1.0f;
            Type = (int)EN_WEAPON_TYPE.EN_WEAPON_TYPE_MA;
        }


        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // The first matching state wins: running, airborne, standing (DuckState 0), or
            // crouched.
            if (this.isRunKickBack(player, isWeightlessness))
            {
                this.baseKickBack(player, seed, 0.95f, 0.35f, 0.23f, 0.0145f, 2.5f, 1.6f, 8);
            }
            else if (!player.OnGround)
            {
                this.baseKickBack(player, seed, 1.2f, 0.50f, 0.23f, 0.15f, 5.5f, 3.5f, 7);
            }
            else if (player.DuckState == 0)
            {
                this.baseKickBack(player, seed, 0.75f, 0.25f, 0.16f, 0.01f, 1.8f, 1.2f, 9);
            }
            else
            {
                this.baseKickBack(player, seed, 0.83f, 0.3f, 0.2f, 0.0125f, 2.0f, 1.3f, 8);
            }

        }
        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Airborne and not weightless spreads 0.435 × Accuracy; otherwise 0.02 × Accuracy,
            // about 22 times tighter.
            if (!player.OnGround && !isWeightlessness)
            {
                this.spread = 0.435f * this.Accuracy;
            }
            else
            {
                this.spread = 0.02f * this.Accuracy;
            }
            this.baseFire(player);
            this.fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            // Builds a default instance, then calls Copy(this) on it.
            BaseWeapon weapon = new Weapon_AR15_XC();
            weapon.Copy(this);
            return weapon;
        }
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 550;
        }
    }
}
