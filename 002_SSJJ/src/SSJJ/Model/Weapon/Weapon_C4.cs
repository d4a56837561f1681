/*
 * Defines a weapon with only its name and type 4 set. Clone builds a new instance and copies base
 * state through Copy.
 */
using System;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_C4 : BaseWeapon
    {
        public Weapon_C4()
        {
            WeaponName = "c4";
            Type = 4;
        }

        

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_C4();
            weapon.Copy(this);
            return weapon;
        }

    }
}
