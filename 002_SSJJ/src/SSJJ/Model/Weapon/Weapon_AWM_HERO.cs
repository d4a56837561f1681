/*
 * Defines a zoomable rifle. Secondary attack cycles the player's Fov through 90, 40 and 10, and
 * fire derives spread from movement, stance and zoom before shooting. fire also resets the view to
 * 90, saves the previous zoom in LastFov, and pushes NextSecondaryAttackTimer out by
 * AttackInterval. Frame also plays view animation 44 while bit 12 of the buttons is held.
 */
using System;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_AWM_HERO : BaseWeapon
    {
        public Weapon_AWM_HERO()
        {
            WeaponName = "awm_hero";
            AttackInterval = 1500;
            NextAttackTimer = 0;
            damage = 180;
            Clip = 15;
            CarryClip = 30;
            MaxClip = 15;
            MaxCarryClip = 30;
            penetration = 3;
            rangeModifier = 1f;
            accuracyDivisor = -1; //-1表示不启用
            accuracyOffset = 0;
            maxInaccuracy = 0;
            Type = 5;
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            // An early zoom request does nothing; an accepted one re-arms the timer before
            // changing level.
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
            // First match wins: airborne, then Length2D above 350, then above 25, then stance.
            // Standing still and not ducked gives 0.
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
            // An unzoomed shot adds only 0.04 here, so a shot at Length2D 100 gives 0.14.
            if (player.Fov != 90)
            {
                player.LastFov = player.Fov;
                player.DelayFov = 90;
                player.Fov = 90;
            }
            else
            {
                spread += 0.04f;
            }
            baseFire(player);
            NextSecondaryAttackTimer = player.ClientTime + AttackInterval;
            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2;
        }

        /// <summary>
        /// The cap is 380 while zoomed and 480 at Fov 90.
        /// </summary>
        public override float GetMaxSpeed(PlayerEntity player)
        {
            if (player.Fov != 90)
                return 380;
            else
                return 480;
        }

        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            // The base frame logic runs before the animation check.
            base.Frame(player, cmd);
            if ((cmd.Buttons & (1 << 12)) > 0)//声音
            {
                // The ViewAnim check keeps a held button from requesting animation 44 again while
                // it is already the view animation.
                if (player.ViewAnim != 44)
                {
                    AnimationManager.Instance.PlayMyAnimation(player, 44, true);
                }
            }
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon copy = new Weapon_AWM_HERO();
            copy.Copy(this);
            return copy;
        }
    }
}
