/*
 * Sets up a Type 2 melee weapon with a 140-unit reach, no muzzle flash and no secondary action of
 * its own; fire makes one fireBullets trace. setOtherFireAnim chains a swing off the end of view
 * animation 30 through leftAttack. It sets specialMode only around that call, so setFireAnim picks
 * animation 29 over 31. After a landed hit, postFire and postSecondaryAttack push back the timers
 * that canFire and canSecondaryFire check.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_ICE_AX : BaseWeapon
    {
        public Weapon_ICE_AX()
        {
            WeaponName = "ice_ax";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;
            slashSlashTime = 900;
            slashStabTime = 900;
            stabSlashTime = 1166;
            stabStabTime = 1166;
            delayAttackSlashTime = 400;
            delayAttackStabTime = 500;
        }

        public override bool hasMuzzleFlash()
        {
            return false;
        }

        public override void secondaryAttack(PlayerEntity player)
        {
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            fireBullets(player, seed, buttons);
        }

        public override void setOtherFireAnim(PlayerEntity player)
        {
            // Skipped while a melee attack has already started, so the chained swing never
            // overlaps one in progress.
            if (!meleeStartAttack)
            {
                if (player.ViewAnim == 30)
                {
                    float duration = AnimationManager.Instance.GetViewAnimDuration(player, 30);
                    // Remaining time is duration minus elapsed: a 900 duration at timer 860 leaves
                    // 40, which is under 50, so the chained swing starts.
                    if ((duration - player.ViewAnimationTimer) < 50)
                    {
                        specialMode = true;
                        leftAttack(player);
                        specialMode = false;
                    }

                }
            }
        }

        public override void setFireAnim(PlayerEntity player)
        {
            if (specialMode)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                AnimationManager.Instance.PlayMyAnimation(player, 29);
            }
            else
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                AnimationManager.Instance.PlayMyAnimation(player, 31);
            }
        }

        public override void postFire()
        {
            if (hitPlayer)
            {
                // A landed hit adds 50 to the wait for the next swing; clearing hitPlayer keeps
                // the penalty from being added again.
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }

        public override void postSecondaryAttack()
        {
            if (hitPlayer)
            {
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        public override bool canFire(int clientTime)
        {
            // Equal counts as ready: with the timer at 2000, time 1999 is refused and 2000
            // allowed.
            if (clientTime < NextAttackTimer)
            {
                return false;
            }
            return true;
        }


        public override int shotDistance(int buttons)
        {
            if ((buttons & 64) > 0)
            {
                return 140;
            }

            return 140;
        }

        public override bool canSecondaryFire(int clientTime)
        {
            if (clientTime < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 635;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon newWeapon = new Weapon_ICE_AX();
            newWeapon.Copy(this);
            return newWeapon;
        }

    }
}
