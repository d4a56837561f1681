/*
 * Defines a melee weapon with no muzzle flash, a fixed speed cap of 635 and a reach of 130.
 * canFire and canSecondaryFire gate the two attacks on their own timers. The post-attack hooks
 * push those timers back when the attack hit a player, then clear hitPlayer.
 */
using System;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_AXE : BaseWeapon
    {
        public Weapon_AXE()
        {
            WeaponName = "axe";
            AttackInterval = 1000;
            damage = 25;
            Type = 2;

            slashSlashTime = 600;
            slashStabTime = 700;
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
            BaseWeapon copy = new Weapon_AXE();
            copy.Copy(this);
            return copy;
        }

        public override void postFire()
        {
            // A primary hit delays the next primary attack by 50; clearing hitPlayer applies the
            // delay once per hit.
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
            // Ready once clientTime reaches NextAttackTimer; being equal counts as ready.
            if (clientTime < NextAttackTimer)
            {
                return false;
            }
            return true;
        }

        public override int shotDistance(int buttons)
        {
            // Returns 130 whether or not bit 6 of buttons is set.
            if ((buttons & (1 << 6)) > 0)
            {
                return 130;
            }
            return 130;
        }

        public override bool canSecondaryFire(int clientTime)
        {
            // Same rule as canFire, but against NextSecondaryAttackTimer.
            if (clientTime < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }
    }
}
