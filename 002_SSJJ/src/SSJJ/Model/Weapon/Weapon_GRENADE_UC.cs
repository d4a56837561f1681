/*
 * A BaseBomb named grenade_uc with Type 3 and a 2000 attack interval. Clone creates a fresh
 * instance and calls its Copy with this one.
 */
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_GRENADE_UC : BaseBomb
    {
        public Weapon_GRENADE_UC()
        {
            WeaponName = "grenade_uc";
            AttackInterval = 2000;
            Type = 3;
        }

        public override BaseWeapon Clone()
        {
            BaseBomb weapon = new Weapon_GRENADE_UC();
            weapon.Copy(this);
            return weapon;
        }
    }
}
