/*
 * Defines a rifle variant over BaseWeapon whose setFireAnim chooses the firing animation from the
 * running ShotsFired count. The constructor fills ammo and accuracy fields. fire sets spread from
 * ground and weightless state before calling baseFire and fireBullets. kickBack picks baseKickBack
 * arguments by movement state. Clone copies into a fresh instance, and GetMaxSpeed returns 560
 * regardless of player.
 */
using System;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using SSJJ.Manager;
namespace SSJJ.Model.Weapon
{
    public class Weapon_M4A1_GLORY : BaseWeapon
    {
        public Weapon_M4A1_GLORY()
        {
            WeaponName = "m4a1_glory";
            AttackInterval = 95;
            NextAttackTimer = 0f;
            damage = 32;
            // Starts full, with 36 loaded and 72 in reserve, matching the max values.
            Clip = 36;
            CarryClip = 72;
            MaxClip = 36;
            MaxCarryClip = 72;
            penetration = 2;
            rangeModifier = 0.98f;
            accuracyDivisor = 255;
            accuracyOffset = 0.3f;
            maxInaccuracy = 1f;
            Type = 1;
        }
        public override void setFireAnim(PlayerEntity player)
        {
            // ShotsFired of 4 or more selects animation 32, and 0 to 3 select 15. The early return
            // means exactly one PlayMyAnimation call happens per invocation.
            if (ShotsFired > 3)
            {
                AnimationManager.Instance.PlayMyAnimation(player, 32, true);
                return;
            }
            AnimationManager.Instance.PlayMyAnimation(player, 15, true);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Priority order is running, then airborne, then standing with DuckState 0, then any
            // other DuckState. Only the airborne branch passes 6 as the last argument.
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
            // Airborne without weightlessness uses 0.435 times Accuracy, and everything else uses
            // 0.02 times Accuracy; spread is set before baseFire and fireBullets are called.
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
            // The concrete type is rebuilt so the setFireAnim override is kept, then Copy takes
            // state from this.
            BaseWeapon weapon = new Weapon_M4A1_GLORY();
            weapon.Copy(this);
            return weapon;
        }
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 560f;
        }

    }
}
