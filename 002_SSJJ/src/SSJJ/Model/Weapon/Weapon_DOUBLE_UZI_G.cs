using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DOUBLE_UZI_G : BaseWeapon
    {
        public Weapon_DOUBLE_UZI_G()
        {
            WeaponName = "double_uzi_g";
            Type = WEAPON_RIFLE;
            AttackInterval = 78;
            NextAttackTimer = 0;
            damage = 23;

            Clip = 65;
            MaxClip = 65;
            CarryClip = 130;
            MaxCarryClip = 130;
            penetration = 2;
            rangeModifier = 0.84f;
            spreadScaleY = 1f;

            // A divisor of 185 instead of 175 makes Accuracy, and so spread, climb a little more
            // slowly per shot than on the 60-round version.
            accuracyDivisor = 185;
            accuracyOffset = 0.6f;
            maxInaccuracy = 1f;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 570;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // The standing and ducking branches use the same recoil values. Only running and
            // airborne shots are handled differently.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 1f, 0.115f, 0.23f, 0.015f, 2.3f, 1.15f, 9);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.2f, 0.23f, 0.02f, 2.5f, 1.15f, 9);
            }
            else if (player.DuckState == DUCKSTATE_STAND)
            {
                baseKickBack(player, seed, 0.9f, 0.1f, 0.2f, 0.01f, 2f, 1f, 9);
            }
            else
            {
                baseKickBack(player, seed, 0.9f, 0.1f, 0.2f, 0.01f, 2f, 1f, 9);
            }
        }

        public override void setFireAnim(PlayerEntity player)
        {
            specialMode = !specialMode;
            // After more than three shots VIEW_FIRE4 is used every time. Before that, specialMode,
            // which is flipped on every call, switches between VIEW_FIRE1 and VIEW_LASTFIRE1.
            if (ShotsFired > 3)
            {
                AnimationManager.Instance.PlayMyAnimation(player, VIEW_FIRE4, true);
            }
            else if (specialMode)
            {
                AnimationManager.Instance.PlayMyAnimation(player, VIEW_FIRE1, true);
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, VIEW_LASTFIRE1, true);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!player.OnGround && !isWeightlessness)
            {
                // The spread is taken from the Accuracy set by the previous shot, because the
                // update below runs after baseFire.
                spread = 0.435f * Accuracy;
            }
            else
            {
                spread = 0.04f * Accuracy;
            }

            baseFire(player);

            if (accuracyDivisor != -1)
            {
                // Accuracy runs from accuracyOffset (0.6) up to the 1.0 cap. Ground spread
                // therefore runs from 0.024 to 0.04, and airborne spread from 0.261 to 0.435.
                Accuracy = (ShotsFired * ShotsFired) / accuracyDivisor + accuracyOffset;
                if (Accuracy > maxInaccuracy)
                {
                    Accuracy = maxInaccuracy;
                }
            }

            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            var w = new Weapon_DOUBLE_UZI_G();
            w.Copy(this);
            return w;
        }
    }
}
