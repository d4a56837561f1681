/*
 * An automatic Type 1 gun that also has a timed secondary strike. fire picks spread from the
 * current Accuracy and calls baseFire. It then raises Accuracy with the square of ShotsFired for
 * the next shot, capped at 1, and calls fireBullets. secondaryFire locks both timers for 1000 and
 * sets meleeStartAttack. Each PostFrame runs CheckMeleeStartAttack and stores DelayAttack's result
 * in isMeleeStartAttack; when that is true it calls fireBullets. shotDistance, getMins and getMaxs
 * read the same flag to switch between 160 with a box of ±40, ±40, ±45 and 20000 with a zero box.
 */
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_STIRLING : BaseWeapon
    {
        /// <summary>
        /// Holds DelayAttack's result from the latest PostFrame and keeps it between calls.
        /// shotDistance, getMins and getMaxs read it.
        /// </summary>
        private bool isMeleeStartAttack = false;

        public Weapon_STIRLING()
        {
            WeaponName = "stirling";

            AttackInterval = 90;
            NextAttackTimer = 0;

            damage = 27;
            Clip = 60;
            CarryClip = 120;
            MaxClip = 60;
            MaxCarryClip = 120;
            penetration = 2;
            rangeModifier = 0.84f;
            spreadScaleY = 0.8f;
            accuracyDivisor = 190;
            accuracyOffset = 0.5f;
            maxInaccuracy = 1f;
            delayAttackStabTime = 600;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Branches are tested in order. Running is checked before airborne, so a running case
            // takes the running kick even in the air. A ducked player on the ground falls through
            // to the last branch.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 1f, 0.15f, 0.25f, 0.02f, 2.1f, 1f, 9);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == PlayerDuckState.UNDUCKED)
            {
                baseKickBack(player, seed, 0.85f, 0.1f, 0.2f, 0.01f, 2f, 1f, 9);
            }
            else
            {
                baseKickBack(player, seed, 1f, 0.15f, 0.25f, 0.02f, 2.1f, 1f, 9);
            }
        }

        public override void setFireAnim(PlayerEntity player)
        {
            // From the fourth shot of a sequence on (ShotsFired 4 or more), view animation 32
            // replaces 15.
            if (ShotsFired > 3)
            {
                AnimationManager.Instance.PlayMyAnimation(player, 32,true);
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, 15,true);
            }
            AnimationManager.Instance.PlayTorsoAnimation(player, 15);
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Spread uses Accuracy as it stood before this shot. Accuracy 1 gives 0.04 on the
            // ground or when weightless, and 0.435 when airborne.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 0.435f * Accuracy;
            }
            else
            {
                spread = 0.04f * Accuracy;
            }

            baseFire(player);

            // accuracyDivisor is 190 for this weapon, so the update always runs here; -1 is the
            // value that skips it.
            if (accuracyDivisor != -1)
            {
                // With ShotsFired at 20, 400 / 190 is at least 2, and adding 0.5 exceeds
                // maxInaccuracy, so Accuracy is held at 1.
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
            BaseWeapon weapon = new Weapon_STIRLING();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 550f;
        }

        public override bool canSecondaryFire(int time)
        {
            if(time < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }

        public override void secondaryFire(PlayerEntity player, int seed, int buttons)
        {
            // NextAttackTimer is set to the same moment, so primary fire is also blocked for the
            // 1000.
            NextSecondaryAttackTimer = player.ClientTime + 1000;
            NextAttackTimer = NextSecondaryAttackTimer;
            meleeStartAttack = true;
        }

        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            CheckMeleeStartAttack(player);
            // Assigned before fireBullets, so any shotDistance, getMins or getMaxs call made
            // during it sees the secondary values.
            isMeleeStartAttack = DelayAttack(player);
            if (isMeleeStartAttack)
            {
                fireBullets(player, seed, buttons);
            }
        }

        /// <summary>
        /// Returns 160 during a secondary strike and 20000 otherwise.
        /// </summary>
        public override int shotDistance(int buttons)
        {
            if (isMeleeStartAttack)
            {
                return 160;
            }
            else
            {
                return 20000;
            }
        }

        /// <summary>
        /// Writes into the inherited mins vector and returns it. Every call hands back the same
        /// object with its contents overwritten.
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

        /// <summary>
        /// Same in-place pattern on maxs; together with getMins this gives an 80 by 80 by 90 box
        /// during a secondary strike.
        /// </summary>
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
    }
}
