/*
 * Defines a melee weapon that cannot zoom, has no muzzle flash, reaches 135 and caps speed at 635.
 * fire goes straight to fireBullets without setting spread or calling baseFire. setFireAnim always
 * plays torso animation 15 and view animation 31. Hits delay the attack timers through postFire
 * and postSecondaryAttack, each clearing hitPlayer.
 */
using System;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_BAYONET_3 : BaseWeapon
    {
        public Weapon_BAYONET_3()
        {
            WeaponName = "bayonet_3";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;

            slashSlashTime = 900;
            slashStabTime = 900;
            stabSlashTime = 1500;
            stabStabTime = 1500;
            delayAttackSlashTime = 450;
            delayAttackStabTime = 600;
        }

        public override bool hasMuzzleFlash()
        {
            return false;
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            //不能开镜
            return;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Nothing here sets spread, so fireBullets uses whatever value the weapon already
            // holds.
            fireBullets(player, seed, buttons);
        }

        public override void setFireAnim(PlayerEntity player)
        {
            AnimationManager.Instance.PlayTorsoAnimation(player, 15);
            AnimationManager.Instance.PlayMyAnimation(player, 31, true);
        }

        public override void postFire()
        {
            // A primary hit adds 50 to the primary timer, once per hit since hitPlayer is then
            // cleared.
            if (hitPlayer)
            {
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }

        public override void postSecondaryAttack()
        {
            // A secondary hit pushes both timers back by 100.
            if (hitPlayer)
            {
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        public override bool canFire(int time)
        {
            // A time equal to NextAttackTimer counts as ready.
            if (time < NextAttackTimer)
            {
                return false;
            }
            return true;
        }

        public override int shotDistance(int buttons)
        {
            // Returns 135 whether or not bit 6 of buttons is set.
            if ((buttons & (1 << 6)) > 0)
            {
                return 135;
            }
            return 135;
        }

        public override bool canSecondaryFire(int time)
        {
            // Same rule as canFire, against NextSecondaryAttackTimer.
            if (time < NextSecondaryAttackTimer)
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
            BaseWeapon copy = new Weapon_BAYONET_3();
            copy.Copy(this);
            return copy;
        }
    }
}
