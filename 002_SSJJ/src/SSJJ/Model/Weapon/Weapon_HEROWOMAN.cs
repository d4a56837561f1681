/*
 * A Type 2 weapon that chains an extra left attack onto view animation 30. When no melee start is
 * pending, setOtherFireAnim waits until animation 30 is within 50 ms of its end and then calls
 * leftAttack with specialMode raised. setFireAnim reads that flag to choose view animation 29 over
 * 31. Readiness depends only on time, reach is 180 whatever the buttons hold, and max speed is
 * 645.
 */
using System;
using SSJJ.Model.Entity;
using BSPLib.Math;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_HEROWOMAN : BaseWeapon
    {
        public Weapon_HEROWOMAN()
        {
            WeaponName = "herowoman";

            AttackInterval = 1000;

            damage = 20;
            Type = 2;

            slashSlashTime = 400;
            slashStabTime = 400;
            stabSlashTime = 1000;
            stabStabTime = 1000;

            // The slash delay (150) and the stab delay (250) differ here, unlike the equal delays
            // of the other weapons of this Type.
            delayAttackSlashTime = 150;
            delayAttackStabTime = 250;
        }
        public override void setOtherFireAnim(PlayerEntity player)
        {
            if (!this.meleeStartAttack)
            {
                if (player.ViewAnim == 30)
                {
                    float duration = AnimationManager.Instance.GetViewAnimDuration(player, 30);
                    // This is the time left in animation 30. A duration of 600 with a timer of 560
                    // leaves 40, which is under 50 and triggers; a timer of 500 leaves 100 and
                    // does not.
                    if ((duration - player.ViewAnimationTimer) < 50)
                    {
                        // specialMode is true only for the span of the leftAttack call, so a
                        // setFireAnim reached inside that call picks animation 29. Clearing it
                        // afterwards keeps ordinary attacks on 31.
                        this.specialMode = true;
                        this.leftAttack(player);
                        this.specialMode = false;
                    }
                }
            }
        }
        public override void setFireAnim(PlayerEntity player)
        {
            // Both branches play torso animation 15; only the view animation differs.
            if (this.specialMode)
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
        public override bool hasMuzzleFlash()
        {
            return false;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 645f;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_HEROWOMAN();
            weapon.Copy(this);
            return weapon;
        }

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

        /// <summary>
        /// Returns 180 whether or not the bit with value 64 is set in buttons.
        /// </summary>
        public override int shotDistance(int buttons)
        {
            if ((buttons & 64) > 0)
            {
                return 180;
            }
            else
            {
                return 180;
            }
        }

        /// <summary>
        /// Applies the same rule against NextSecondaryAttackTimer, so secondary readiness is
        /// tracked apart from primary.
        /// </summary>
        public override bool canSecondaryFire(int clientTime)
        {
            if (clientTime < this.NextSecondaryAttackTimer)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
