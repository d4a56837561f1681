/*
 * Sets up a Type 2 melee weapon with a 150-unit reach, a fixed 635 maximum speed, no muzzle flash
 * and no secondary action of its own; fire makes one fireBullets trace. Near the end of view
 * animation 30, with no melee attack under way, setOtherFireAnim chains another swing through
 * leftAttack while specialMode is set. For that swing, setFireAnim plays animation 29 rather than
 * 31. postFire and postSecondaryAttack turn a landed hit into extra wait on the timers that
 * canFire and canSecondaryFire check, then clear hitPlayer.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_LASER_SWORD : BaseWeapon
    {
        public Weapon_LASER_SWORD()
        {
            WeaponName = "laser_sword";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;
            slashSlashTime = 766;
            slashStabTime = 766;
            stabSlashTime = 1333;
            stabStabTime = 1333;
            delayAttackSlashTime = 350;
            delayAttackStabTime = 600;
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
            // Nothing chains while meleeStartAttack is set, so a swing already in progress is not
            // doubled.
            if (!meleeStartAttack)
            {
                if (player.ViewAnim == 30)
                {
                    float duration = AnimationManager.Instance.GetViewAnimDuration(player, 30);
                    if ((duration - player.ViewAnimationTimer) < 50)
                    {
                        // specialMode is raised only for this leftAttack call and dropped right
                        // after, so ordinary swings keep animation 31.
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
                // For example, NextAttackTimer 3000 becomes 3050 after a hit, and the cleared flag
                // stops a second addition.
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
            // With NextAttackTimer at 2500, time 2499 is refused and 2500 allowed.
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
                return 150;
            }

            return 150;
        }

        public override bool canSecondaryFire(int clientTime)
        {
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
            Weapon_LASER_SWORD newWeapon = new Weapon_LASER_SWORD();
            newWeapon.Copy(this);
            return newWeapon;
        }
    }
}
