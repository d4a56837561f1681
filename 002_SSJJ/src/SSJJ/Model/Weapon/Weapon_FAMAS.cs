using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_FAMAS : BaseWeapon
    {
        public Weapon_FAMAS()
        {
            WeaponName = "famas";
            AttackInterval = 96;
            NextAttackTimer = 0;
            damage = 29;

            Clip = 25;
            CarryClip = 60;
            MaxClip = 25;
            MaxCarryClip = 60;
            penetration = 2;
            rangeModifier = 0.96f;
            accuracyDivisor = 255;
            accuracyOffset = 0.3f;
            maxInaccuracy = 1f;

            Type = WEAPON_RIFLE;

            HasBayonet = true;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            if (specialMode)
            {
                // In burst mode only the burst's first shot goes through this path. The two
                // follow-up rounds add their own 0.8 pitch each in fireRemaining.
                player.PunchPitch += 0.300000011920929;
            }
            else
            {
                if (isRunKickBack(player, isWeightlessness))
                {
                    baseKickBack(player, seed, 0.97f, 0.5f, 0.325f, 0.16f, 3.37f, 1.8f, 6);
                }
                else if (!player.OnGround)
                {
                    baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
                }
                else if (player.DuckState == DUCKSTATE_STAND)
                {
                    baseKickBack(player, seed, 0.67f, 0.32f, 0.2f, 0.01f, 2f, 1.2f, 8);
                }
                else
                {
                    baseKickBack(player, seed, 0.75f, 0.375f, 0.25f, 0.0125f, 2.25f, 1.5f, 7);
                }
            }
        }

        public override void setFireAnim(PlayerEntity player)
        {
            if (specialMode)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, TORSO_FIRE1);
                AnimationManager.Instance.PlayMyAnimation(player, 20, true);
            }
            else
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, TORSO_FIRE1);
                AnimationManager.Instance.PlayMyAnimation(player, VIEW_FIRE1, true);
            }

        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (specialMode)
            {
                if (!player.OnGround && !isWeightlessness)
                {
                    spread = 0.435f * Accuracy;
                }
                else
                {
                    spread = 0.025f * Accuracy;
                }

                baseFire(player);

                fireBullets(player, seed, buttons);

                // NextAttackTimer is raised by a further 500 ms to pause between bursts. LastFire
                // starts the 50 ms clock that PostFrame uses for the next round.
                NextAttackTimer += 500;
                LastFire = player.ClientTime;
                // Two rounds remain in the burst. ShotsFired is forced to 1, so the burst counts
                // as a single shot for anything that reads that counter.
                burstModeShotsFired = 2;
                ShotsFired = 1;
            }
            else
            {
                if (!player.OnGround && !isWeightlessness)
                {
                    spread = 0.435f * Accuracy;
                }
                else
                {
                    spread = 0.02f * Accuracy;
                }

                baseFire(player);

                fireBullets(player, seed, buttons);
            }
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;
            // The mode can be switched only once each time the NextSecondaryAttackTimer delay
            // passes.
            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;
            specialMode = !specialMode;
        }

        public override bool canFire(int time)
        {
            // A pending burst blocks any new shot, whatever the base timer says.
            if (burstModeShotsFired > 0)
            {
                return false;
            }
            return base.canFire(time);
        }

        private void fireRemaining(PlayerEntity playerEntity, int randomSeed, int buttons)
        {
            descreseClip(playerEntity);

            // If the clip has gone negative after the decrement, it is clamped to zero and the
            // rest of the burst is dropped, with no bullet fired.
            if (Clip < 0)
            {
                Clip = 0;
                burstModeShotsFired = 0;
            }
            else
            {
                burstModeShotsFired--;
                // Updating LastFire restarts the 50 ms wait before the next round.
                LastFire = playerEntity.ClientTime;
                fireBullets(playerEntity, randomSeed, buttons);
                playerEntity.PunchPitch += 0.800000011920929;
            }
        }

        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            // Adding burstModeShotsFired to the seed gives the two follow-up rounds different
            // seeds (seed + 2, then seed + 1).
            if (burstModeShotsFired > 0 && (float)(player.ClientTime - LastFire) > 50f)
                fireRemaining(player, seed + burstModeShotsFired, buttons);
        }

        public override BaseWeapon Clone()
        {
            var w = new Weapon_FAMAS();
            w.Copy(this);
            return w;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 555;
        }
    }
}
