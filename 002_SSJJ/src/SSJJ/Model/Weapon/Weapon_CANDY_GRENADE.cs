/*
 * A BaseBomb named candy_grenade with Type 3 and a 2000 attack interval. Clone creates a fresh
 * instance and calls its Copy with this one.
 */
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_CANDY_GRENADE : BaseBomb
    {
        public Weapon_CANDY_GRENADE()
        {
            WeaponName = "candy_grenade";
            AttackInterval = 2000;
            Type = 3;
        }

        public override BaseWeapon Clone()
        {
            BaseBomb weapon = new Weapon_CANDY_GRENADE();
            weapon.Copy(this);
            return weapon;
        }
    }
}
