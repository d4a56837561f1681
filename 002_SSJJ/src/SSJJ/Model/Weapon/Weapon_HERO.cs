/*
 * A Type 2 weapon whose readiness depends only on time. canFire and canSecondaryFire compare the
 * client time against the primary or secondary timer. Reach is a fixed 180 whatever the buttons
 * hold, stab follow-up times are 1000 against 500 for slashes, and max speed is 645.
 */
using SSJJ.Model.Entity;
using BSPLib.Math;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_HERO : BaseWeapon
    {
        public Weapon_HERO()
        {
            WeaponName = "hero";

            AttackInterval = 1000;

            damage = 20;
            Type = 2;

            slashSlashTime = 500;
            slashStabTime = 500;
            stabSlashTime = 1000;
            stabStabTime = 1000;

            delayAttackSlashTime = 200;
            delayAttackStabTime = 200;
        }
        public override bool hasMuzzleFlash()
        {
            return false;
        }

        /// <summary>
        /// Ready exactly when clientTime has reached NextAttackTimer; a timer of 5000 gives false
        /// at 4999 and true at 5000.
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

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 645f;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_HERO();
            weapon.Copy(this);
            return weapon;
        }
    }
}
