/*
 * Defines a zoomable rifle. Secondary attack steps the player's Fov through 90, 40 and 10. fire
 * works out spread from movement, stance and zoom, then forces the view back to 90, keeping the
 * old value in LastFov. It then shoots and re-arms NextSecondaryAttackTimer, so zooming again has
 * to wait out AttackInterval.
 */
using System;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_AWM_G : BaseWeapon
    {
        public Weapon_AWM_G()
        {
            WeaponName = "awm_g";
            AttackInterval = 1450;
            NextAttackTimer = 0;
            damage = 145;
            Clip = 15;
            CarryClip = 30;
            MaxClip = 15;
            MaxCarryClip = 30;
            penetration = 3;
            rangeModifier = 0.99f;
            accuracyDivisor = -1; //-1表示不启用
            accuracyOffset = 0;
            maxInaccuracy = 0;
            Type = 5;
        }

        /// <summary>
        /// Any Fov other than 90, meaning any zoom level, caps speed at 203 instead of 446.
        /// </summary>
        public override float GetMaxSpeed(PlayerEntity entity)
        {
            if (entity.Fov != 90)
                return 203;
            else
                return 446;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 1.3f;
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            // A zoom request before the timer expires is ignored; otherwise the timer is re-armed
            // before the level changes.
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;
            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;
            // A Fov that is neither 90 nor 40 falls through to the reset to 90.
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
            // Checked in order: being airborne beats speed, and speed beats stance. On the ground
            // at Length2D 100 the spread is 0.10.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 0.85f;
            }
            else if (player.Length2D > 350)
            {
                spread = 0.20f;
            }
            else if (player.Length2D > 25)
            {
                spread = 0.10f;
            }
            else if (player.DuckState == 0)
            {
                spread = 0f;
            }
            else
            {
                spread = 0.001f;
            }
            // A zoomed shot unzooms with no penalty; an unzoomed shot adds 0.08, so 0.10 becomes
            // 0.18.
            if (player.Fov != 90)
            {
                player.LastFov = player.Fov;
                player.DelayFov = 90;
                player.Fov = 90;
            }
            else
            {
                spread += 0.08f;
            }
            baseFire(player);
            NextSecondaryAttackTimer = player.ClientTime + AttackInterval;
            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            // Copy runs after the constructor, so anything it copies overrides the defaults set
            // there.
            BaseWeapon copy = new Weapon_AWM_G();
            copy.Copy(this);
            return copy;
        }
    }
}
