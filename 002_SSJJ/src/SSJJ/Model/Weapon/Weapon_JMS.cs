/*
 * Sets up a Type 2 melee weapon whose primary fire is one fireBullets trace with a 145-unit reach.
 * It has no muzzle flash, no secondary action of its own and a fixed 635 maximum speed. After a
 * landed hit, postFire adds 50 to NextAttackTimer, while postSecondaryAttack adds 100 to both
 * attack timers; each clears hitPlayer so the delay is applied once. canFire and canSecondaryFire
 * allow an attack once the client time reaches the matching timer.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_JMS : BaseWeapon
    {
        public Weapon_JMS()
        {
            WeaponName = "jms";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;
            slashSlashTime = 1000;
            slashStabTime = 1000;
            stabSlashTime = 1500;
            stabStabTime = 1500;
            delayAttackSlashTime = 500;
            delayAttackStabTime = 800;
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
                // Both timers move, so after a landed secondary hit neither kind of attack can
                // follow for 100 more.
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
            // With NextSecondaryAttackTimer at 3000, time 2999 is refused and 3000 allowed.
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
            BaseWeapon newWeapon = new Weapon_JMS();
            newWeapon.Copy(this);
            return newWeapon;
        }
    }
}
