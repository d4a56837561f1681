using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DOUBLE_UZI : BaseWeapon
    {
        public Weapon_DOUBLE_UZI()
        {
            WeaponName = "double_uzi";
            Type = WEAPON_RIFLE;
            AttackInterval = 78;
            NextAttackTimer = 0;
            damage = 23;

            Clip = 60;
            MaxClip = 60;
            CarryClip = 120;
            MaxCarryClip = 120;
            penetration = 2;
            rangeModifier = 0.84f;
            spreadScaleY = 1f;

            accuracyDivisor = 175;
            accuracyOffset = 0.6f;
            maxInaccuracy = 1f;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 570;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // The standing and ducking branches pass identical recoil values. Only running and
            // airborne shots differ.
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
            // From the fourth shot onward VIEW_FIRE4 always plays. specialMode still flips on
            // every call, so the alternation goes on from wherever it stands when the burst ends.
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
                // This uses the Accuracy from the previous shot, because the update comes only
                // after baseFire.
                spread = 0.435f * Accuracy;
            }
            else
            {
                spread = 0.04f * Accuracy;
            }

            baseFire(player);

            // An accuracyDivisor of -1 turns off the growth step and leaves Accuracy as it is.
            if (accuracyDivisor != -1)
            {
                // Once ShotsFired is set, Accuracy is at least accuracyOffset (0.6) and at most
                // maxInaccuracy (1). Spread on the ground therefore lies between 0.04 * 0.6 =
                // 0.024 and 0.04.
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
            var w = new Weapon_DOUBLE_UZI();
            w.Copy(this);
            return w;
        }
    }
}
