/*
 * A BaseBomb named grenade with Type 3 and a 2000 attack interval. Clone creates a fresh instance
 * and calls its Copy with this one.
 */
using System;
using UnityEngine;
using BSPLib.Math;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_GRENADE : BaseBomb
    {

        public Weapon_GRENADE()
        {
            WeaponName = "grenade";
            Type = 3;

            AttackInterval = 2000;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_GRENADE();
            weapon.Copy(this);
            return weapon;
        }
    }
}
