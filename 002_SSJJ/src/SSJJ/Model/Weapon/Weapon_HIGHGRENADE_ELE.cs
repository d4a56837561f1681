using UnityEngine;
using BSPLib.Math;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    /// <summary>
    /// Grenade variant handled entirely by BaseBomb; throws are spaced 2000 ms apart.
    /// </summary>
    public class Weapon_HIGHGRENADE_ELE : BaseBomb
    {
        public Weapon_HIGHGRENADE_ELE()
        {
            WeaponName = "highgrenade_ele";
            Type = 3;
            AttackInterval = 2000;
        }

        public override BaseWeapon Clone()
        {
            // Clone must construct this exact subclass before Copy so the clone keeps its type and
            // behaviour.
            BaseWeapon weapon = new Weapon_HIGHGRENADE_ELE();
            weapon.Copy(this);
            return weapon;
        }
    }
}
