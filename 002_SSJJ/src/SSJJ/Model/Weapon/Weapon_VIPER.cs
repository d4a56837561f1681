/*
 * A Type 0 weapon that fires once per cycle and also has a timed secondary strike. fire computes
 * spread from 1 − Accuracy and spends a round through descreseClip. It then adjusts Accuracy by
 * the gap since the previous shot, kept within 0.7 to 0.92. secondaryFire blocks both timers for
 * 1000 and sets meleeStartAttack. PostFrame turns DelayAttack's result into isMeleeStartAttack,
 * which switches shotDistance and the mins and maxs box to the short-range values and triggers
 * fireBullets.
 */
using SSJJ.Model.Entity;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
    public class Weapon_VIPER : BaseWeapon
    {
        /// <summary>
        /// Holds the latest DelayAttack result from PostFrame and stays unchanged between PostFrame
        /// calls.
        /// </summary>
        private bool isMeleeStartAttack = false;

        public Weapon_VIPER()
        {
            WeaponName = "viper";

            AttackInterval = 190;

            damage = 0;
            Clip = 12;
            CarryClip = 48;
            MaxClip = 12;
            MaxCarryClip = 48;
            penetration = 2;
            rangeModifier = 0.88f;
            spreadScaleY = 1f;
            secondarySoundDelay = 400;
            delayAttackStabTime = 400;

            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;

            ShotsFired++;

            if (!player.OnGround && !isWeightlessness)
            {
                // With Accuracy 0.9, airborne gives 1.5 × 0.1 = 0.15, moving faster than 13 gives
                // 0.009, and standing unducked gives 0.008.
                spread = 1.5f * (float)(1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = 0.09f * (float)(1f - Accuracy);
            }
            else if (player.DuckState == PlayerDuckState.UNDUCKED)
            {
                spread = 0.08f * (float)(1f - Accuracy);
            }
            else
            {
                spread = 0.09f * (float)(1f - Accuracy);
            }

            descreseClip(player);

            NextAttackTimer = player.ClientTime + this.AttackInterval;

            // The first shot, with LastFire still 0, only records the time; later shots adjust
            // Accuracy.
            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // At the 190 ms interval, 0.3 − 0.19 = 0.11, and multiplying by 0.18 lowers
                // Accuracy by 0.0198. A 1000 ms gap raises it by 0.126 before the clamp to 0.92.
                Accuracy -= 0.18f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92)
                    Accuracy = 0.92f;
                else if (Accuracy < 0.7)
                    Accuracy = 0.7f;

                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override bool canSecondaryFire(int time)
        {
            if (time < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }

        public override void secondaryFire(PlayerEntity player, int seed, int buttons)
        {
            NextSecondaryAttackTimer = player.ClientTime + 1000;
            // Primary fire shares the same 1000 lockout.
            NextAttackTimer = NextSecondaryAttackTimer;
            meleeStartAttack = true;
        }

        /// <summary>
        /// mins and maxs are inherited vectors rewritten in place and returned, so a kept reference
        /// changes on the next call.
        /// </summary>
        public override Vector3 getMins()
        {
            if (isMeleeStartAttack)
            {
                mins.setTo(-40f, -40f, -45f);
            }
            else
            {
                mins.setTo(0f, 0f, 0f);
            }
            return mins;
        }

        public override Vector3 getMaxs()
        {
            if (isMeleeStartAttack)
            {
                maxs.setTo(40f, 40f, 45f);
            }
            else
            {
                maxs.setTo(0f, 0f, 0f);
            }
            return maxs;
        }

        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            CheckMeleeStartAttack(player);
            // Assigned before fireBullets, so shotDistance, getMins and getMaxs see the secondary
            // state if consulted during it.
            isMeleeStartAttack = DelayAttack(player);
            if (isMeleeStartAttack)
            {
                fireBullets(player, seed, buttons);
            }
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Adds a fixed 2.5 to PunchPitch on every shot.
            player.PunchPitch += 2.5;
        }

        public override bool canFire(int clientTime)
        {
            if (ShotsFired >= 1)
            {
                return false;
            }

            return base.canFire(clientTime);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_VIPER();
            weapon.Copy(this);
            return weapon;
        }

        public override int shotDistance(int buttons)
        {
            if (isMeleeStartAttack)
            {
                // Returns 135 with the ±40, ±40, ±45 box during a secondary strike, and 20000 with
                // a zero box otherwise.
                return 135;
            }
            else
            {
                return 20000;
            }
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 620f;
        }
    }
}
