/*
 * Defines one pistol whose constructor fixes its stats and whose overrides shape each shot. fire
 * and canFire both refuse once ShotsFired reaches 1, so one call to fire yields one bullet until
 * ShotsFired drops below 1 again, and AutoFire clears the bit worth 64 from the command's buttons
 * once that shot has gone. fire picks a spread from the player's movement state, spends a round,
 * sets the next attack time, shifts Accuracy by the gap since LastFire, then calls fireBullets;
 * kickBack only raises PunchPitch.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Sound;
using UnityEngine;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_COLT_BOA_G : BaseWeapon
    {
        public Weapon_COLT_BOA_G()
        {
            WeaponName = "colt_boa_g";

            AttackInterval = 226;
            damage = 65;

            Clip = 7;
            CarryClip = 48;
            MaxClip = 7;
            MaxCarryClip = 48;

            penetration = 2;
            rangeModifier = 0.9f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;

            Type = 0;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Same test as canFire: a ShotsFired of 1 or more means the single allowed shot is
            // already spent.
            if (!(ShotsFired < 1)) { return; }

            ShotsFired++; /* 记录开枪数量 */

            // Spread is a factor times (1 - Accuracy); at Accuracy 0.9 that is 0.15 in the air,
            // 0.009 when faster than 13, 0.008 at DuckState 3 and 0.009 otherwise. Airborne is
            // tested first, so speed and crouch are ignored off the ground.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 3)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            descreseClip(player); /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            // A LastFire of 0 marks the first shot, which only records the time. Later shots
            // subtract 0.33 × (0.3 − gap in seconds): a 100 ms gap lowers Accuracy by 0.066, a 500
            // ms gap raises it by 0.066, and the result is held between 0.7 and 0.92.
            if (LastFire == 0)
            {
                LastFire = player.ClientTime; /* 上次开枪时间 */
            }
            else
            {
                /* 射击时准度渐变 */
                Accuracy -= .33f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                /* 射击精准度保持最小最大 */
                if (Accuracy > 0.92f) Accuracy = 0.92f;
                else if (Accuracy < 0.7f) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.8f; /* 视野提起量 */
        }

        public override bool canFire(int clientTime)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(clientTime);
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_COLT_BOA_G();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 615f;
        }

        public override void AutoFire(UserCmd cmd)
        {
            if (ShotsFired == 1)
            {
                cmd.Buttons &= ~64;
            }
        }
    }
}
