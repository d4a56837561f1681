/*
 * A Type 5 weapon with three field-of-view steps. secondaryAttack cycles Fov from 90 to 40 to 10
 * and back to 90. fire drops out of zoom, saving LastFov, and adds 0.15 spread when already
 * unzoomed. GetMaxSpeed slows the player while Fov is not 90.
 */
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_SVD : BaseWeapon
    {
        public Weapon_SVD()
        {
            WeaponName = "svd";

            AttackInterval = 1000;
            NextAttackTimer = 0;

            damage = 115;
            Clip = 10;
            CarryClip = 20;
            MaxClip = 10;
            MaxCarryClip = 20;
            penetration = 3;
            rangeModifier = 0.99f;
            // fire here never reads Accuracy; spread comes only from its own movement ladder.
            accuracyDivisor = -1;
            accuracyOffset = 0f;
            maxInaccuracy = 0f;
            Type = 5;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            // Any Fov other than 90 counts as zoomed, including values outside the cycle.
            if (entity.Fov != 90)
            {
                return 29f * 7f; //203
            }
            else
            {
                return 470f;
            }
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Adds a fixed 2 to PunchPitch on every shot.
            player.PunchPitch += 2d;
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            if (this.NextSecondaryAttackTimer > player.ClientTime)
                return;

            // The re-arm delay comes from the inherited UPMAX_LENGTH2D value.
            this.NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;

            // 瞄准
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
            else {
                // Any Fov other than 90 or 40, not only 10, returns to 90.
                player.Fov = 90;
                player.DelayFov = 90;
            }
        }


        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // The first matching case wins. A ducked player moving at speed 10 and unzoomed ends
            // at 0.003 + 0.15 = 0.153, while a standing, still, zoomed player gets 0.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 0.85f;
            }
            else if (player.Length2D > 350)
            {
                spread = 0.2f;
            }
            else if (player.Length2D > 25)
            {
                spread = 0.1f;
            }
            else if (player.DuckState == PlayerDuckState.UNDUCKED)
            {
                spread = 0;
            }
            else
            {
                spread = 0.003f;
            }


            if (player.Fov != 90)
            {
                // LastFov keeps the zoom level this shot interrupted; the shot itself avoids the
                // unzoomed 0.15 penalty.
                player.LastFov = player.Fov;
                player.DelayFov = 90;
                player.Fov = 90;
            }
            else
            {
                spread += 0.15f;
            }

            baseFire(player);
            // Pushing the secondary timer by AttackInterval stops secondaryAttack from zooming
            // again for 1000 after a shot.
            NextSecondaryAttackTimer = player.ClientTime + this.AttackInterval;
            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_SVD();
            weapon.Copy(this);
            return weapon;
        }
    }
}
