/*
 * Implements a pistol that fires at most one shot until ShotsFired is reset, since both fire and
 * canFire refuse while it is 1 or more. secondaryAttack toggles specialMode, which turns fire into
 * a three-round burst. fire shoots the first round and sets burstModeShotsFired to 2, and
 * PostFrame then fires each remaining round once more than 50 ms have passed since LastFire.
 * Accuracy falls when shots come quickly and recovers with time, clamped to 0.7..0.9, and spread
 * grows as Accuracy drops.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Common;
using SSJJ.Manager;
namespace SSJJ.Model.Weapon
{
	public class Weapon_GLOCK : BaseWeapon
	{
		/// <summary>
		/// Accuracy starts at DefaultAccuracy 0.9, the top of the clamp range applied in fire.
		/// </summary>
		public Weapon_GLOCK()
		{
			WeaponName = "glock";
			Type = 0;
			AttackInterval = 145;
			damage = 24;
			Clip = 17;
			CarryClip = 51;
			MaxClip = 17;
			MaxCarryClip = 51;
			penetration = 1;
			rangeModifier = 0.75f;
			spreadScaleY = 1;
			DefaultAccuracy = 0.9f;
			Accuracy = DefaultAccuracy;
			HasBayonet = true;
		}

        #region 武器方法

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // One-shot latch: ShotsFired is raised here and is not lowered anywhere in this class.
            if (ShotsFired >= 1)
                return;

            ShotsFired++;

            if (specialMode)
            {
                // Spread is a multiple of 1 - Accuracy: 1 airborne, 0.09 when Length2D exceeds 13,
                // 0.075 standing and 0.09 crouched. For example, Accuracy 0.88 standing gives
                // 0.075 * 0.12 = 0.009.
                if (!player.OnGround && !isWeightlessness)
                {
                    spread = 1f * (1f - Accuracy);
                }
                else if (player.Length2D > 13)
                {
                    spread = 0.09f * (1f - Accuracy);
                }
                else if (player.DuckState == PlayerEntity.STATE_NORMAL)
                {
                    spread = 0.075f * (1f - Accuracy);
                }
                else
                {
                    spread = 0.09f * (1f - Accuracy);
                }

                // In burst mode, the next trigger shot is held off for AttackInterval + 500, e.g.
                // 145 + 500 = 645 ms, which leaves room for the two follow-up rounds.
                descreseClip(player);

                //发射前的硬直
                NextAttackTimer = player.ClientTime + AttackInterval + 500;

                if (LastFire == 0)
                {
                    LastFire = player.ClientTime;
                }
                else
                {
                    // Accuracy drops by 0.175 times (0.3 s minus the time since LastFire), so
                    // quick follow-ups cost more and gaps over 0.3 s raise it. For example, 0.9
                    // with a 200 ms gap gives 0.9 - 0.175 * 0.1 = 0.8825. The first shot, with
                    // LastFire 0, only records the time.
                    Accuracy -= (0.175f) * (0.3f - ((player.ClientTime - LastFire) / 1000f));
                    if (Accuracy > 0.9f)
                        Accuracy = 0.9f;
                    else if (Accuracy < 0.7f)
                        Accuracy = 0.7f;

                    LastFire = player.ClientTime;
                }

                fireBullets(player, seed, buttons);

                // Two rounds remain for PostFrame to fire.
                burstModeShotsFired = 2;
            }
            else
            {
                if (!player.OnGround && !isWeightlessness)
                {
                    spread = 1f * (1f - Accuracy);
                }
                else if (player.Length2D > 13)
                {
                    spread = 0.09f * (1f - Accuracy);
                }
                else if (player.DuckState == PlayerEntity.STATE_NORMAL)
                {
                    spread = 0.075f * (1f - Accuracy);
                }
                else
                {
                    spread = 0.09f * (1f - Accuracy);
                }

                descreseClip(player);

                NextAttackTimer = player.ClientTime + AttackInterval;

                if (LastFire == 0)
                {
                    LastFire = player.ClientTime;
                }
                else
                {
                    // Same update with 0.2 instead of 0.175: a 500 ms gap gives 0.9 - 0.2 * (0.3 -
                    // 0.5) = 0.94, which is clamped back to 0.9.
                    Accuracy -= (0.2f) * (0.3f - ((player.ClientTime - LastFire) / 1000f));
                    if (Accuracy > 0.9f)
                        Accuracy = 0.9f;
                    else if (Accuracy < 0.7f)
                        Accuracy = 0.7f;

                    LastFire = player.ClientTime;
                }

                fireBullets(player, seed, buttons);
            }
        }

        /// <summary>
        /// 右键功能
        /// </summary>
        /// <param name="player"></param>
        public override void secondaryAttack(PlayerEntity player)
        {
            // Toggles between single and burst fire at most once per UPMAX_LENGTH2D of client
            // time.
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;

            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;

            specialMode = !specialMode;
        }

        public override void setFireAnim(PlayerEntity player)
        {
            // Burst mode plays GLOCK_ATTACK1 on the view model and single mode plays GLOCK_ATTACK;
            // the torso plays PLAYER_ATTACK1 in both.
            if(specialMode)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, GameConst.PLAYER_ATTACK1);
                AnimationManager.Instance.PlayMyAnimation(player, GameConst.GLOCK_ATTACK1, true);
                return;
            }

            AnimationManager.Instance.PlayTorsoAnimation(player, GameConst.PLAYER_ATTACK1);
            AnimationManager.Instance.PlayMyAnimation(player, GameConst.GLOCK_ATTACK, true);
           
        }

        private void fireRemaining(PlayerEntity playerEntity, int randomSeed, int buttons)
        {
            descreseClip(playerEntity);

            // If descreseClip leaves Clip negative, it is clamped to zero and the burst is
            // abandoned. Otherwise one burst round fires, LastFire restarts the 50 ms gap, and
            // PunchPitch rises by about 0.2.
            if (Clip < 0)
            {
                Clip = 0;
                burstModeShotsFired = 0;
            }
            else
            {
                burstModeShotsFired--;

                LastFire = playerEntity.ClientTime;
                fireBullets(playerEntity, randomSeed, buttons);
                playerEntity.PunchPitch += 0.20000000298023224f;
            }
        }

        public override bool baseFire2(PlayerEntity player, int cycleTime)
        {
            DelayFire = true;
            ShotsFired++;

            // With accuracyDivisor at -1, Accuracy is left alone. Otherwise it grows with the cube
            // of ShotsFired, raised just above, plus accuracyOffset, and is capped at
            // maxInaccuracy.
            if (accuracyDivisor != -1)
            {
                Accuracy = ShotsFired * ShotsFired * ShotsFired / accuracyDivisor + accuracyOffset;
                if (Accuracy > maxInaccuracy)
                    Accuracy = maxInaccuracy;
            }

            descreseClip(player);

            //发射间隔
            NextAttackTimer = player.ClientTime + cycleTime;

            return true;
        }

        //发射后继上
        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            // Each burst round is seeded with seed + burstModeShotsFired, so the two follow-ups
            // get different seeds. For example, a first shot at 1000 fires the second on a frame
            // after 1050 and the third 50 ms after the second.
            if (burstModeShotsFired > 0 && player.ClientTime - LastFire > 50)
                fireRemaining(player, seed + burstModeShotsFired, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Recoil ignores seed and movement state: a flat pitch kick of about 0.3 per shot.
            player.PunchPitch += 0.30000001192092896f;
        }

        public override bool canFire(int time)
        {
            if (ShotsFired >= 1)
                return false;
            return base.canFire(time);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon bw = new Weapon_GLOCK();
            bw.Copy(this);

            return bw;
        }

        #endregion

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615;
        }
	}
}
