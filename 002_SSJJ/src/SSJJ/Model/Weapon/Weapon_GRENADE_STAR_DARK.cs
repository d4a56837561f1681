/*
 * A BaseBomb named grenade_star_dark with Type 3 and a 2000 attack interval. Clone creates a fresh
 * instance and calls its Copy with this one.
 */
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_GRENADE_STAR_DARK : BaseBomb
    {
        public Weapon_GRENADE_STAR_DARK()
        {
            WeaponName = "grenade_star_dark";
            AttackInterval = 2000;
            Type = 3;
        }

        public override BaseWeapon Clone()
        {
            BaseBomb weapon = new Weapon_GRENADE_STAR_DARK();
            weapon.Copy(this);
            return weapon;
        }
    }
}
