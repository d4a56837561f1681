using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_G11_DG : BaseWeapon
    {
        public Weapon_G11_DG()
        {
            WeaponName = "g11_dg";
            AttackInterval = 100;
            NextAttackTimer = 0;

            damage = 32;

            Clip = UPMAX_LENGTH2D;
            CarryClip = 100;
            MaxClip = 0;
            MaxCarryClip = UPMAX_LENGTH2D;
            penetration = 2;
            rangeModifier = 0.96f;
            accuracyDivisor = 170;
            accuracyOffset = 0.5f;
            maxInaccuracy = 1f;

            Type = WEAPON_RIFLE;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Running is checked first, so a running shot uses the first set of values even on the
            // ground.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.8f, 0.175f, 0.2f, 0.01f, 3.2f, 1.5f, 9);
            }
            else if (!player.OnGround)
            {
                // Airborne recoil uses a second argument of 1, far above the 0.175 of every other
                // branch, along with larger upper values of 5.5 and 3.5.
                baseKickBack(player, seed, 1.2f, 1, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == DUCKSTATE_STAND)
            {
                baseKickBack(player, seed, 0.72f, 0.175f, 0.2f, 0.008f, 2.8f, 1.6f, 9);
            }
            else
            {
                baseKickBack(player, seed, 0.8f, 0.175f, 0.2f, 0.01f, 3f, 1.5f, 9);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 0.435f * Accuracy;
            }
            else
            {
                // On the ground spread is 0.03 times Accuracy. In the air it is 0.435 times
                // Accuracy, about 14 times wider.
                spread = 0.03f * Accuracy;
            }

            baseFire(player);

            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            var w = new Weapon_G11_DG();
            w.Copy(this);
            return w;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 510;
        }
    }
}
