/*
 * Defines a melee weapon with no muzzle flash, a fixed speed cap of 635 and a reach of 140.
 * canFire and canSecondaryFire gate the two attacks on separate timers. The post-attack hooks push
 * those timers back after a hit on a player and then clear hitPlayer.
 */
using System;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_AXE_G : BaseWeapon
    {
        public Weapon_AXE_G()
        {
            WeaponName = "axe_g";
            AttackInterval = 1000;
            damage = 25;
            Type = 2;

            slashSlashTime = 500;
            slashStabTime = 500;
            stabSlashTime = 1000;
            stabStabTime = 1000;
            delayAttackSlashTime = 200;
            delayAttackStabTime = 500;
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
            BaseWeapon copy = new Weapon_AXE_G();
            copy.Copy(this);
            return copy;
        }

        public override void postFire()
        {
            // A primary hit adds 50 to the primary timer; clearing hitPlayer makes it apply once
            // per hit.
            if (hitPlayer)
            {
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }

        public override void postSecondaryAttack()
        {
            // A secondary hit delays both attacks by 100.
            if (hitPlayer)
            {
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        public override bool canFire(int clientTime)
        {
            // Ready when clientTime is at or past NextAttackTimer.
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
            // Same check as canFire, against NextSecondaryAttackTimer.
            if (clientTime < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }
    }
}
