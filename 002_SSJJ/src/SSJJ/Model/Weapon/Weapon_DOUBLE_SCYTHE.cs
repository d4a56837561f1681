using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DOUBLE_SCYTHE : BaseWeapon
    {
        public Weapon_DOUBLE_SCYTHE()
        {
            WeaponName = "double_scythe";
            AttackInterval = 1000;
            damage = 20;
            Type = WEAPON_SWORD;
            slashSlashTime = 833;
            slashStabTime = 833;
            stabSlashTime = 1600;
            stabStabTime = 1600;
            delayAttackSlashTime = UPMAX_LENGTH2D;
            delayAttackStabTime = 800;
        }

        /// <summary>
        /// Returns false for any weapon and clip count.
        /// </summary>
        public override bool judgeWeapon(BaseWeapon bagWeapon, int clipNum)
        {
            return false;
        }

        public override void CopyNetSpecial(BaseWeaponData newWeaponData, BaseWeapon baseWeapon)
        {
        }

        public override void CopySpecial(BaseWeapon w)
        {
        }

        /// <summary>
        /// There is no muzzle flash for this weapon.
        /// </summary>
        public override bool hasMuzzleFlash()
        {
            return false;
        }

        /// <summary>
        /// Left empty because the secondary swing is handled each frame in PostFrame.
        /// </summary>
        public override void secondaryAttack(PlayerEntity player)
        {

        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            fireBullets(player, seed, buttons);
        }

        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            if ((buttons & BUTTON_ATTACK2) > 0)
            {
                if (player.ClientTime > NextAttackTimer)
                {
                    float animationTime = 0f;
                    // The animation is chosen before specialMode is flipped. A swing with ATTACK1
                    // therefore leaves specialMode true, and the next shotDistance call returns
                    // the 165 reach.
                    if (!specialMode)
                    {
                        AnimationManager.Instance.PlayMyAnimation(player, WEAPON_DOUBLE_SCYTHE_VIEW_ATTACK1, true);
                        animationTime = AnimationManager.Instance.GetViewAnimDuration(player, WEAPON_DOUBLE_SCYTHE_VIEW_ATTACK1);
                    }
                    else
                    {
                        AnimationManager.Instance.PlayMyAnimation(player, WEAPON_DOUBLE_SCYTHE_VIEW_ATTACK2, true);
                        animationTime = AnimationManager.Instance.GetViewAnimDuration(player, WEAPON_DOUBLE_SCYTHE_VIEW_ATTACK2);
                    }
                    specialMode = !specialMode;
                    // Both timers are set to the real animation length, so neither attack can
                    // start again until the swing has played out.
                    NextAttackTimer = player.ClientTime + animationTime;
                    NextSecondaryAttackTimer = player.ClientTime + animationTime;
                }
            }
        }

        public override void setOtherFireAnim(PlayerEntity player)
        {
            if (!meleeStartAttack)
            {
                if (player.ViewAnim == 30)
                {
                    float totalTime = AnimationManager.Instance.GetViewAnimDuration(player, player.ViewAnim);
                    if (totalTime - player.ViewAnimationTimer < 50f)
                    {
                    }
                }
            }
        }

        public override void postFire()
        {
            if (hitPlayer)
            {
                // A primary attack that landed costs an extra 50 ms before the next one.
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }

        public override void postSecondaryAttack()
        {
            if (hitPlayer)
            {
                // A secondary attack that landed costs an extra 100 ms on both timers.
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        /// <summary>
        /// Only the attack timer is checked. There is no ammunition check for this weapon.
        /// </summary>
        public override bool canFire(int clientTime)
        {
            if (clientTime < NextAttackTimer)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public override int shotDistance(int buttons)
        {
            if (specialMode)
            {
                return 165;
            }
            else
            {
                return 140;
            }
        }

        public override bool canSecondaryFire(int clientTime)
        {
            if (clientTime < NextSecondaryAttackTimer)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 635;
        }

        public override BaseWeapon Clone()
        {
            var w = new Weapon_DOUBLE_SCYTHE();
            w.Copy(this);
            return w;
        }
    }
}
