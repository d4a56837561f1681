/*
 * Defines a silenced semi-automatic weapon whose accuracy depends on how fast shots follow each
 * other. The fire and canFire methods both refuse a second shot while ShotsFired is at least one,
 * so one trigger pull gives one round until that counter is cleared back to zero. Each shot sets
 * spread from the accuracy left by the previous shot and then updates Accuracy from the gap since
 * LastFire. setFireAnim alternates the view animation through the specialMode flag.
 */
using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DOUBLE_INFINITY : BaseWeapon
    {
        public Weapon_DOUBLE_INFINITY()
        {
            WeaponName = "double_infinity";
            AttackInterval = 125;
            damage = 30;
            Clip = 28;
            CarryClip = 60;
            MaxClip = 28;
            MaxCarryClip = 60;
            penetration = 2;
            rangeModifier = 0.79f;
            spreadScaleY = 1f;
            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = WEAPON_SILENCER;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Fires at most once per pull. ShotsFired is raised here by hand before anything else,
            // so a repeated call in the same pull returns without touching the clip or the timers.
            if (ShotsFired >= 1)
            {
                return;
            }
            ShotsFired++;
            if (!player.OnGround && !isWeightlessness)
            {
                // Spread grows as Accuracy falls, because it scales with (1 - Accuracy). At the
                // default 0.9, an airborne shot gets 1.5 * 0.1 = 0.15, while a slow, standing shot
                // on the ground gets 0.08 * 0.1 = 0.008.
                spread = 1.5f * (1 - Accuracy);
            }
            else
            {
                if (player.Length2D > 13f)
                {
                    spread = 0.09f * (1 - Accuracy);
                }
                else if (player.DuckState == 0)
                {
                    spread = 0.08f * (1 - Accuracy);
                }
                else
                {
                    spread = 0.09f * (1 - Accuracy);
                }
            }

            descreseClip(player);

            NextAttackTimer = player.ClientTime + AttackInterval;

            // A LastFire of zero means there is no earlier shot to measure a gap from, so the
            // first shot only records its time and leaves Accuracy unchanged.
            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // Shots closer than 300 ms apart lower Accuracy and slower ones raise it. For
                // example, a 200 ms gap from 0.9 gives 0.9 - 0.175 * 0.1 = 0.8825. A 500 ms gap
                // gives 0.935, which is then clamped to 0.92.
                Accuracy = Accuracy - 0.175f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92f)
                {
                    Accuracy = 0.92f;
                }
                else if (Accuracy < 0.7f)
                {
                    Accuracy = 0.7f;
                }
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
            
        }

        public override void setFireAnim(PlayerEntity player)
        {
            specialMode = !specialMode;
            if (specialMode)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, TORSO_FIRE1);
                AnimationManager.Instance.PlayMyAnimation(player, VIEW_FIRE1, true);
            }
            else
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, TORSO_FIRE1);
                AnimationManager.Instance.PlayMyAnimation(player, VIEW_LASTFIRE1, true);
            }
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2;
        }

        public override bool canFire(int time)
        {
            if (ShotsFired >= 1)
            {
                return false;
            }
            else
                return base.canFire(time);
        }

        public override BaseWeapon Clone()
        {
            var w = new Weapon_DOUBLE_INFINITY();
            w.Copy(this);
            return w;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 615;
        }

    }
}
