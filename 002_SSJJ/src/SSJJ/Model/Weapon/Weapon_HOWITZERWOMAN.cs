/*
 * Defines a ranged weapon with a 20-round clip, a 999 reserve and a fixed top speed of 645. Each
 * attack goes through beforeAttack. It returns early when canFire refuses. Otherwise it calls
 * descreseClip, moves NextAttackTimer forward by AttackInterval, and plays torso and view
 * animation 15 plus the howitzer gun sound. Clone builds a fresh instance and has Copy fill it
 * from this one.
 */
using System;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;

namespace SSJJ.Model.Weapon
{
    public class Weapon_HOWITZERWOMAN : BaseWeapon
    {
        public Weapon_HOWITZERWOMAN()
        {
            WeaponName = "howitzerwoman";
            AttackInterval = 600;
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

            // The next shot opens AttackInterval after this one, e.g. ClientTime 1000 gives
            // NextAttackTimer 1600.
            NextAttackTimer = player.ClientTime + AttackInterval;

            AnimationManager.Instance.PlayTorsoAnimation(player, 15);
            AnimationManager.Instance.PlayMyAnimation(player, 15, true);
            SoundManager.PlayGunSound("howitzer", 20, 1f, true);
        }
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 645;
        }
        public override bool DelayAttack(PlayerEntity player)
        {
            return false;
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon w = new Weapon_HOWITZERWOMAN();
            w.Copy(this);
            return w;
        }
    }
}
