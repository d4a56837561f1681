/*
 * Defines a scoped rifle with two zoom levels. secondaryAttack cycles Fov through 90, 40 and 10,
 * then back to 90. fire chooses a fixed spread from movement state and adds a penalty when
 * unzoomed. Firing zoomed drops the zoom while saving it in LastFov. After each shot, zooming is
 * locked until AttackInterval has passed.
 */
using SSJJ.Battle;
using SSJJ.Common;
using SSJJ.Model.Entity;
using SSJJ.Utility;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_CHEYTACM200 : BaseWeapon
    {

        public Weapon_CHEYTACM200()
        {
            WeaponName = "cheytacm200";
            AttackInterval = 1200;
            NextAttackTimer = 0;
            damage = 115;
            Clip = 7;
            CarryClip = 21;

            MaxClip = 7;
            MaxCarryClip = 21;
            penetration = 3;
            rangeModifier = .99f;

            // BIZON's fire treats an accuracyDivisor of -1 as skipping its Accuracy update.
            accuracyDivisor = -1;
            accuracyOffset = 0;
            maxInaccuracy = 0;
            Type = 5;
          
        }

        public override void secondaryAttack(PlayerEntity player)
        {

            // Zoom changes are throttled by NextSecondaryAttackTimer. Any Fov other than 90 or 40
            // returns to 90.
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;
            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;
            
            if (player.Fov == 90)
            {
                player.Fov = 40;
                player.DelayFov = 40;
            }
            else if(player.Fov == 40)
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
            // Spread here is absolute and not scaled by Accuracy: 0.85 in the air, 0.2 above speed
            // 380, 0.1 above 50, 0 standing still and 0.001 crouched.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 0.85f;
            }
            else if (player.Length2D > 380)
            {
                spread = 0.2f;
            }
            else if (player.Length2D > 50)
            {
                spread = 0.1f;
            }
            else if (player.DuckState == 0)
            {
                spread = 0;
            }
            else
            {
                spread = 0.001f;
            }

            // A zoomed shot unzooms and keeps the old level in LastFov. An unzoomed shot adds
            // 0.07, so a still, standing shot has 0 spread when zoomed and 0.07 when not.
            if (player.Fov != 90)
            {
                player.LastFov = player.Fov;
                player.DelayFov = 90;
                player.Fov = 90;
            }
            else
            {
                spread += 0.07f;
            }

            baseFire(player);
            // Zoom cannot be entered again until AttackInterval after the shot.
            NextSecondaryAttackTimer = player.ClientTime + AttackInterval;
            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 1.5f;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            if (player.Fov != 90)
                return 380;
            else
                return 500;
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_CHEYTACM200();
            weapon.Copy(this);
            return weapon;
        }
    }
}
