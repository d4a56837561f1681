/*
 * Defines a weapon that fires once per trigger latch. fire sets spread from movement state and
 * Accuracy, spends a round, sets the cooldown and adjusts Accuracy from the time since the
 * previous shot. canFire refuses while a shot is latched, and AutoFire removes the secondary
 * button from the command during that time.
 */
using SSJJ.Battle;
using SSJJ.Common;
using SSJJ.Model.Entity;
using SSJJ.Utility;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_COLT_BOA : BaseWeapon
    {
        public Weapon_COLT_BOA()
        {
            WeaponName = "colt_boa";
            AttackInterval = 226;
            damage = 65;
            Clip = 6;
            CarryClip = 36;

            MaxClip = 6;
            MaxCarryClip = 36;
            penetration = 2;
            rangeModifier = .9f;
            spreadScaleY = 1;
            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // This latch is the same one canFire checks; ShotsFired must be back at zero before
            // the next shot.
            if (ShotsFired >= 1)
                return;
            ShotsFired++;
            // Spread scales with 1 - Accuracy, so at the 0.7 floor a shot in the air gets 1.5 ×
            // 0.3 = 0.45.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1 - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread =  0.09f * (1 - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = 0.08f * (1 - Accuracy);
            }
            else
            {
                spread =  0.09f * (1 - Accuracy);
            }
            descreseClip(player);//减玩家弹夹
            NextAttackTimer = player.ClientTime + AttackInterval;

            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // Rapid shots cost accuracy and pauses restore it, within [0.7, 0.92]. A 226 gap
                // subtracts 0.4 × 0.074 = 0.0296, turning 0.9 into 0.8704. A 1000 gap adds 0.28
                // and clamps at 0.92.
                Accuracy -= 0.4f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92f)
                    Accuracy = 0.92f;
                else if (Accuracy < 0.7f)
                    Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }
            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.8;
        }

        public override bool canFire(int clientTime)
        {
            if (ShotsFired >= 1)
                return false;
            return base.canFire(clientTime);
        }

        public override BaseWeapon Clone()
        {
            Weapon_COLT_BOA weapon = new Weapon_COLT_BOA();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 615;
        }



        /// <summary>
        /// Only while a shot is latched does the command lose its secondary button; otherwise the
        /// command is left as it is.
        /// </summary>
        public override void AutoFire(UserCmd cmd)
        {
            if (ShotsFired == 1)
            {
                cmd.Buttons &= ~((int)Buttons.IN_ATTACK2);
            }
        }
    }
}
