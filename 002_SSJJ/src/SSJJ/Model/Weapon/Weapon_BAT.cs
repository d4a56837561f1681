/*
 * Defines a melee weapon with a reach of 140, a speed cap of 635 and no muzzle flash. Its attack
 * animation has two variants. setOtherFireAnim can start a leftAttack near the end of view
 * animation 30, raising specialMode only for that call. setFireAnim plays view animation 29 when
 * the flag is set and 31 otherwise. Hits push the attack timers back in postFire and
 * postSecondaryAttack.
 */
using System;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_BAT : BaseWeapon
    {
        public Weapon_BAT()
        {
            WeaponName = "bat";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;

            slashSlashTime = 766;
            slashStabTime = 766;
            stabSlashTime = 1333;
            stabStabTime = 1333;
            delayAttackSlashTime = 400;
            delayAttackStabTime = 700;
        }

        public override void setFireAnim(PlayerEntity player)
        {
            // The torso animation is 15 in both branches; only the view animation differs.
            if (specialMode)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                AnimationManager.Instance.PlayMyAnimation(player, 29, true);
            }
            else
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                AnimationManager.Instance.PlayMyAnimation(player, 31, true);
            }
        }

        public override void setOtherFireAnim(PlayerEntity player)
        {
            // Only when no melee attack has started and view animation 30 is current.
            if (!meleeStartAttack && player.ViewAnim == 30)
            {
                float viewAnimDuration = AnimationManager.Instance.GetViewAnimDuration(player, 30);
                // Fires within 50 of the end: a duration of 800 with the timer at 760 leaves 40,
                // so the attack starts.
                if (viewAnimDuration - player.ViewAnimationTimer < 50)
                {
                    specialMode = true;
                    leftAttack(player);
                    // Cleared right after the call, so later setFireAnim calls use the 31 variant.
                    specialMode = false;
                }
            }
        }

        public override bool hasMuzzleFlash()
        {
            return false;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 635;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon copy = new Weapon_BAT();
            copy.Copy(this);
            return copy;
        }

        public override void postFire()
        {
            if (hitPlayer)
            {
                // A primary hit adds 50 to the primary timer; clearing hitPlayer makes it apply
                // once per hit.
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }

        public override void postSecondaryAttack()
        {
            if (hitPlayer)
            {
                // A secondary hit delays both attacks by 100.
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        public override bool canFire(int clientTime)
        {
            // Ready once clientTime reaches NextAttackTimer; being equal counts as ready.
            if (clientTime < NextAttackTimer)
            {
                return false;
            }
            return true;
        }

        public override int shotDistance(int buttons)
        {
            // Returns 140 whether or not bit 6 of buttons is set.
            if ((buttons & (1 << 6)) > 0)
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
    }
}
