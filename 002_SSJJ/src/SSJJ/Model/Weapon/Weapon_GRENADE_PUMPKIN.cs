/*
 * A BaseBomb named grenade_pumpkin with Type 3 and a 2000 attack interval. Clone creates a fresh
 * instance and calls its Copy with this one.
 */
using UnityEngine;
using BSPLib.Math;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_GRENADE_PUMPKIN : BaseBomb
    {

        public Weapon_GRENADE_PUMPKIN()
        {
            WeaponName = "grenade_pumpkin";
            Type = 3;
            AttackInterval = 2000;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_GRENADE_PUMPKIN();
            weapon.Copy(this);
            return weapon;
        }
    }

}
