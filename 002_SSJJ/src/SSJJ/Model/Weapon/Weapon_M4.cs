/*
 * Configures a Type 6 scatter weapon with a bayonet, 7 rounds loaded and 28 in reserve, reloaded
 * one round at a time through startReload and reloadClip. Primary fire traces six pellets at 0.035
 * spread with a 20000 reach. The bayonet attack runs in two steps. First, secondaryFire plays the
 * animation, locks both attack timers for 1000 and sets meleeStartAttack. PostFrame then asks
 * DelayAttack whether the delayed strike is due and, if so, traces it with a 160 reach and a box
 * of ±40 by ±40 by ±45 taken from getMins and getMaxs.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using BSPLib.Math;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_M4 : BaseWeapon
    {
        public Weapon_M4()
        {
            WeaponName = "m4";
            AttackInterval = 330;
            NextAttackTimer = 0;
            damage = 22;
            Clip = 7;
            CarryClip = 28;
            MaxClip = 7;
            MaxCarryClip = 28;
            penetration = 2;
            rangeModifier = 0.67f;
            spreadScaleY = 1;
            accuracyDivisor = 200;
            accuracyOffset = 0.35f;
            maxInaccuracy = 1.25f;
            delayAttackStabTime = 500;
            Type = 6;
            HasBayonet = true;
        }

        #region Press Attack

        /// <summary>
        /// Set by PostFrame from DelayAttack just before its fireBullets call; getMins, getMaxs and
        /// shotDistance switch between melee and gun values based on it.
        /// </summary>
        private bool isMeleeStartAttack = false;

        #endregion

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.5;
        }

        public override void startReload(PlayerEntity player)
        {
            if (burstModeShotsFired > 0)
                return;

            if (isStartReload)
            {
                return;
            }

            if ((CarryClip == 0) || Clip >= MaxClip || player.ViewAnim == 17 || player.ViewAnim == 18)
            {
                return;
            }

            isStartReload = true;
            player.ResetFov();

            // Attacks stay locked for the opening animation 33 plus one insert animation 34;
            // reloadClip then handles each further round.
            float time = AnimationManager.Instance.GetViewAnimDuration(player, 34);
            time += AnimationManager.Instance.GetViewAnimDuration(player, 33);
            reloadEndTime = player.ClientTime + time;
            NextAttackTimer = player.ClientTime + time;
            NextSecondaryAttackTimer = player.ClientTime + time;

            AnimationManager.Instance.PlayTorsoAnimation(player, 17);
            AnimationManager.Instance.PlayMyAnimation(player, 33);
            deploy();
        }

        public override void reloadClip(PlayerEntity player)
        {
            if (Clip < MaxClip && CarryClip > 0)
            {
                ++Clip;
                subtractCarryClip(1);
            }

            // For example, Clip 5 of 7 with 10 spare: this call makes 6 and 9 and replays 34; the
            // next call makes 7 and 8 and plays 35.
            if (Clip < MaxClip && CarryClip > 0)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, 17);
                AnimationManager.Instance.PlayMyAnimation(player, 34);
                float time = AnimationManager.Instance.GetViewAnimDuration(player, 34);
                reloadEndTime = player.ClientTime + time;
                isStartReload = true;
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, 35);
            }
        }


        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            baseFire(player);
            if (isStartReload)
            {
                reloadEndTime = 0;
                isStartReload = false;
            }
            spread = 0.035f;

            for (int i = 0; i < 6; ++i)
            {
                fireBullets(player, seed + i, buttons);
            }
        }


        #region Press Attack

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
            setSecoundaryFireAnim(player);

            NextSecondaryAttackTimer = player.ClientTime + 1000;
            // The primary timer copies the secondary deadline, so at ClientTime 4000 both become
            // 5000.
            NextAttackTimer = NextSecondaryAttackTimer;
            meleeStartAttack = true;
        }

        public override Vector3 getMins()
        {
            if (isMeleeStartAttack)
            {
                // These corners make an 80 by 80 by 90 box around the trace; outside the melee
                // strike the box collapses to zero size.
                mins.setTo(-40, -40, -45);
            }
            else
            {
                mins.setTo(0, 0, 0);
            }
            return mins;
        }

        public override Vector3 getMaxs()
        {
            if (isMeleeStartAttack)
            {
                maxs.setTo(40, 40, 45);
            }
            else
            {
                maxs.setTo(0, 0, 0);
            }
            return maxs;
        }

        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            CheckMeleeStartAttack(player);

            // CheckMeleeStartAttack runs before DelayAttack, and the result is stored so the
            // fireBullets call below sees the melee box and reach.
            isMeleeStartAttack = DelayAttack(player);
            if (isMeleeStartAttack)
            {
                fireBullets(player, seed, buttons);
            }
        }
        #endregion

        public override int shotDistance(int buttons)
        {
            if (isMeleeStartAttack)
            {
                return 160;
            }
            return 20000;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon newWeapon = new Weapon_M4();
            newWeapon.Copy(this);
            return newWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 528f;
        }


    }
}
