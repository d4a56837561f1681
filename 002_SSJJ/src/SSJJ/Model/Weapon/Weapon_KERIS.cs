/*
 * Sets up a Type 2 melee weapon with a 145-unit reach, no muzzle flash and no secondary action of
 * its own; fire makes one fireBullets trace. Its delayAttackSlashTime takes UPMAX_LENGTH2D rather
 * than a literal. setOtherFireAnim chains a swing off the end of view animation 30 by calling
 * leftAttack with specialMode set only around that call. setFireAnim reads specialMode to choose
 * animation 29 or 31, with torso animation 15 in both cases. Landed hits push back the timers
 * checked by canFire and canSecondaryFire.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_KERIS : BaseWeapon
    {
        public Weapon_KERIS()
        {
            WeaponName = "keris";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;
            slashSlashTime = 666;
            slashStabTime = 666;
            stabSlashTime = 1500;
            stabStabTime = 1500;
            delayAttackSlashTime = UPMAX_LENGTH2D;
            delayAttackStabTime = 900;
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
            if (!meleeStartAttack)
            {
                if (player.ViewAnim == 30)
                {
                    float duration = AnimationManager.Instance.GetViewAnimDuration(player, 30);
                    // Chains only in the last 50 of animation 30: with a duration of 666, a timer
                    // of 620 leaves 46 and triggers, while 600 leaves 66 and does not.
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
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }

        public override void postSecondaryAttack()
        {
            if (hitPlayer)
            {
                // A landed secondary hit delays both attacks by 100, twice the primary penalty;
                // hitPlayer is cleared so the hit counts once.
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        public override bool canFire(int clientTime)
        {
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
                return 145;
            }

            return 145;
        }

        public override bool canSecondaryFire(int clientTime)
        {
            // Allowed from the deadline on: a timer of 1200 refuses 1199 and accepts 1200.
            if (clientTime < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 635;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon newWeapon = new Weapon_KERIS();
            newWeapon.Copy(this);
            return newWeapon;
        }
    }
}
