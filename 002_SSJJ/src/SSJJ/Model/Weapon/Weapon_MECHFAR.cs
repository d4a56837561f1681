/*
 * Defines a ranged weapon shaped like the howitzer one but with a 1000 attack interval, a top
 * speed of 650 and no gun sound. beforeAttack returns early when canFire refuses. Otherwise it
 * calls descreseClip, sets NextAttackTimer and plays torso and view animation 15.
 */
using System;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model;

namespace SSJJ.Model.Weapon
{
    public class Weapon_MECHFAR : BaseWeapon
    {
        public Weapon_MECHFAR()
        {
            WeaponName = "mechfar";
            AttackInterval = 1000;
            Clip = 20;
            CarryClip = 999;
			MaxClip = 20;
			MaxCarryClip = 999;
			Type = 2;
        }
        public override void beforeAttack(PlayerEntity player, int buttons)
        {
            if (!canFire(player.ClientTime))
            {
                return;
            }
			
			descreseClip ();

            // Example: ClientTime 2000 gives NextAttackTimer 3000.
            NextAttackTimer = player.ClientTime + AttackInterval;
            AnimationManager.Instance.PlayTorsoAnimation(player, 15);
            AnimationManager.Instance.PlayMyAnimation(player, 15, true);
        }
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 650;
        }
        public override bool DelayAttack(PlayerEntity player)
        {
            return false;
        }
        /// <summary>
        /// Clone returns a new instance that Copy fills from this one.
        /// </summary>
        public override BaseWeapon Clone()
        {
            BaseWeapon w = new Weapon_MECHFAR();
            w.Copy(this);
            return w;
        }
    }
}
