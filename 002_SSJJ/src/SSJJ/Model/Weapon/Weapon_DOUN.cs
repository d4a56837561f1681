/*
 * A Type 2 weapon whose readiness depends only on time. canFire and canSecondaryFire compare the
 * client time against the primary or secondary timer, and reach is a fixed 170. Its stab follow-up
 * times are 800 against 500 for slashes, and max speed is 645.
 */
using SSJJ.Model.Entity;
using BSPLib.Math;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DOUN : BaseWeapon
    {
        public Weapon_DOUN()
        {
            WeaponName = "doun";

            AttackInterval = 1000;

            damage = 20;
            Type = 2;

            slashSlashTime = 500;
            slashStabTime = 500;
            stabSlashTime = 800;
            stabStabTime = 800;

            delayAttackSlashTime = 200;
            delayAttackStabTime = 200;
        }
        public override bool hasMuzzleFlash()
        {
            return false;
        }

        /// <summary>
        /// Ready exactly when clientTime has reached NextAttackTimer; a timer of 3000 gives false
        /// at 2999 and true at 3000.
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
        /// Returns 170 whether or not the bit with value 64 is set in buttons.
        /// </summary>
        public override int shotDistance(int buttons)
        {
            if ((buttons & 64) > 0)
            {
                return 170;
            }
            else
            {
                return 170;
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
            BaseWeapon weapon = new Weapon_DOUN();
            weapon.Copy(this);
            return weapon;
        }
    }
}
