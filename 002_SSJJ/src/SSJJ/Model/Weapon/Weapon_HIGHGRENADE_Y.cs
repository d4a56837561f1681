/*
 * Adds a grenade variant to BaseBomb that only sets its name, a 2000 AttackInterval and Type 3.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
namespace SSJJ.Model.Weapon
{
	public class Weapon_HIGHGRENADE_Y : BaseBomb
	{
		 public Weapon_HIGHGRENADE_Y()
		{
			WeaponName = "highgrenade_y";
			AttackInterval = 2000;
			Type =3; 
		}

         public override BaseWeapon Clone()
         {
             Weapon_HIGHGRENADE_Y bw = new Weapon_HIGHGRENADE_Y();
             bw.Copy(this);

             return bw;
         }
	}
}
