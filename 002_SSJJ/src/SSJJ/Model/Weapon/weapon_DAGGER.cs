/*
 * Defines a melee weapon with no ammunition or spread: the constructor sets a 1000 ms attack
 * interval, 20 damage and timing fields for chaining slash and stab attacks. Each attack type is
 * gated only by its own timer, and a landed hit, flagged in hitPlayer, adds a short extra delay
 * after the attack and clears the flag.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Sound;
using System;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DAGGER : BaseWeapon
    {
        public Weapon_DAGGER()
        {
            WeaponName = "dagger";

            AttackInterval = 1000; /* 开火CD 单位：毫秒*/
            damage = 20; /* 基础伤害*/

            Type = 2; /* 开火动作*/

            slashSlashTime = 600; /* 砍攻击1->2的时间*/
            slashStabTime = 700; /* 砍攻击1->刺攻击2的时间*/
            stabSlashTime = 1400; /* 刺攻击1->砍攻击2的时间*/
            stabStabTime = 1400; /* 刺攻击1->刺攻击2的时间*/
            delayAttackSlashTime = 200; /* 砍攻击1的CD */
            delayAttackStabTime = 500; /* 刺攻击1的CD */
        }

        public override bool hasMuzzleFlash()
        {
            return false;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 635f;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DAGGER();
            weapon.Copy(this);
            return weapon;
        }

        public override void postFire()
        {
            // A primary attack that hit a player delays the next one by 50 ms; clearing hitPlayer
            // stops the penalty from applying twice.
            if (hitPlayer)
            {
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }

        public override void postSecondaryAttack()
        {
            // A secondary attack that hit delays both attack types by 100 ms.
            if (hitPlayer)
            {
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        public override bool canFire(int clientTime)
        {
            // Only the timer decides here; the base canFire is not consulted.
            if (clientTime < NextAttackTimer) {
                return false;
            }

            return true;
        }

        public override int shotDistance(int buttons)
        {
            if ((buttons & 64) > 0)
            {
                return 100;
            }

            return 100;
        }

        public override bool canSecondaryFire(int clientTime)
        {
            if (clientTime < NextSecondaryAttackTimer)
            {
                return false;
            }

            return true;
        }
    }
}
