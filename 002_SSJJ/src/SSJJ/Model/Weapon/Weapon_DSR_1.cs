using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DSR_1 : BaseWeapon
    {
        public Weapon_DSR_1()
        {
            WeaponName = "dsr_1";
            AttackInterval = 600;
            NextAttackTimer = 0;
            damage = 115;

            Clip = 15;
            CarryClip = 30;
            MaxClip = 15;
            MaxCarryClip = 30;
            penetration = 3;
            rangeModifier = 0.99f;
            // An accuracyDivisor of -1 is the value that turns off the ShotsFired-based accuracy
            // growth seen in the automatic weapons.
            accuracyDivisor = -1;
            accuracyOffset = 0f;
            maxInaccuracy = 0f;

            Type = WEAPON_SNIPER;
        }

        public override void secondaryAttack(PlayerEntity player)
        {

            // Zoom changes are rate-limited by NextSecondaryAttackTimer, which both this method
            // and fire push forward.
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;
            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;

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
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 0.85f;
            }
            else
            {
                // Ground speed is tested from fastest to slowest. Only a player at or below 25 is
                // checked for ducking, and a still, standing shot gets zero spread.
                if (player.Length2D > 350f)
                {
                    spread = 0.2f;
                }
                else if (player.Length2D > 25f)
                {
                    spread = 0.1f;
                }
                else
                {
                    if (player.DuckState == DUCKSTATE_STAND)
                    {
                        spread = 0f;
                    }
                    else
                    {
                        spread = 0.0015f;
                    }
                }
            }

            if (player.Fov == 90)
            {
                // The unscoped penalty is added on top of the movement spread. A still, standing
                // shot without the scope gets 0 + 0.15 = 0.15, and an airborne one gets 0.85 +
                // 0.15 = 1.0.
                spread += 0.15f;
            }


            baseFire(player);

            // This blocks zoom changes for the same 600 ms as the fire interval.
            NextSecondaryAttackTimer = player.ClientTime + AttackInterval;
            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            // Any zoom level other than 90 gives the slower 380 speed.
            if (player.Fov != 90)
                return 380;
            else
                return 470;
        }

        public override BaseWeapon Clone()
        {
            var w = new Weapon_DSR_1();
            w.Copy(this);
            return w;
        }
    }
}
