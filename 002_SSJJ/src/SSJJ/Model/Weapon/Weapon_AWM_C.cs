/*
 * Defines a bolt-style sniper rifle. secondaryAttack cycles the field of view from 90 to 40 to 10
 * and back to 90. When a shot is fired while zoomed, the view resets to 90 and the old value is
 * saved in LastFov; shots fired from the normal view get extra spread. Spread is set directly from
 * movement rather than scaled by Accuracy, recoil is a fixed pitch kick, and move speed falls
 * sharply while zoomed.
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
    public class Weapon_AWM_C : BaseWeapon
    {
        public Weapon_AWM_C()
            : base()
        {
            WeaponName = "awm_c";
            AttackInterval = 1450;
            NextAttackTimer = 0;
            damage = 145;
            Clip = 15;
            CarryClip = 30;
            MaxClip = 15;
            MaxCarryClip = 30;
            penetration = 3;
            this.rangeModifier = 0.99f;
            // A divisor of -1 with zero offset and zero maximum inaccuracy, since fire assigns
            // spread directly.
            this.accuracyDivisor = -1;
            this.accuracyOffset = 0;
            this.maxInaccuracy = 0;
            Type = (int)EN_WEAPON_TYPE.EN_WEAPON_TYPE_SR;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            // Any Fov other than 90 limits speed to 203; normal view allows 446.
            if (entity.Fov != 90)
            {
                return 203;
            }
            else
            {
                return 446;
            }
        }
        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // The same 1.3 pitch kick every shot, whatever the stance, movement or seed.
            player.PunchPitch += 1.3f;
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            if (this.NextSecondaryAttackTimer > player.ClientTime)
            {
                return;
            }
            this.NextSecondaryAttackTimer = player.ClientTime + BaseWeapon.UPMAX_LENGTH2D;
            // Zoom steps go 90, 40, 10, then back to 90. Any other Fov, such as 60, also returns
            // to 90.
            if (player.Fov == 90)
            {
                player.Fov = 40;
                player.DelayFov = 40;
            }
            else if (player.Fov == 40)
            {
                player.Fov = 10;
                player.DelayFov = 10;
            }
            else
            {
                player.Fov = 90;
                player.DelayFov = 90;
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Spread tiers: airborne and not weightless 0.85, horizontal speed above 350 0.2,
            // above 25 0.1, standing still 0 and crouched 0.001.
            if (!player.OnGround && !isWeightlessness)
            {
                this.spread = 0.85f;
            }
            else if (player.Length2D > 350f)
            {
                this.spread = 0.2f;
            }
            else if (player.Length2D > 25f)
            {
                this.spread = 0.1f;
            }
            else if (player.DuckState == 0)
            {
                this.spread = 0f;
            }
            else
            {
                this.spread = 0.001f;
            }
            // A zoomed shot saves the current Fov in LastFov and drops to 90 before baseFire runs.
            // So baseFire and fireBullets see the normal view.
            if (player.Fov != 90)
            {
                player.LastFov = player.Fov;
                player.DelayFov = 90;
                player.Fov = 90;
            }
            else
            {
                // A shot from the normal view adds 0.08: standing still gives 0.08, and moving at
                // 100 gives 0.18.
                this.spread += 0.08f;
            }
            this.baseFire(player);
            // Re-zooming is blocked for one full AttackInterval (1450) after each shot.
            this.NextSecondaryAttackTimer = player.ClientTime + this.AttackInterval;
            this.fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_AWM_C();
            weapon.Copy(this);
            return weapon;
        }
    }
}
