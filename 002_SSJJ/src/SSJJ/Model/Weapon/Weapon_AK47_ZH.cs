/*
 * Defines a bayonet rifle that shoots bullets with spread and recoil chosen by the player's state,
 * and that performs a delayed melee strike on secondary fire. secondaryFire plays the stab
 * animation, sets both attack timers 1000 units of ClientTime ahead and raises the inherited
 * meleeStartAttack flag. Every PostFrame runs CheckMeleeStartAttack and DelayAttack and keeps the
 * result in isMeleeStartAttack. While it is true, getMins, getMaxs and shotDistance give an
 * 80×80×90 box and a 40 × 3.05 reach, and fireBullets runs. Its stats match the Y and Y_9U
 * classes.
 */
using UnityEngine;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Network;
using SSJJ.UI;
namespace SSJJ.Model.Weapon
{
    public class Weapon_AK47_ZH : BaseWeapon
    {
        /// <summary>
        /// Mirrors DelayAttack's result for the current frame. Only PostFrame writes it.
        /// </summary>
        private bool isMeleeStartAttack = false;
        public Weapon_AK47_ZH()
            : base()
        {
            WeaponName = "ak47_zh";
            AttackInterval = 100;
            NextAttackTimer = 0;
            damage = 36;
            // Loaded at spawn: 35 in the magazine and 70 carried.
            Clip = 35;
            CarryClip = 70;
            MaxClip = 35;
            MaxCarryClip = 70;
            penetration = 2;
            this.rangeModifier = 0.98f;
            HasBayonet = true;
            this.accuracyDivisor = 250;
            this.accuracyOffset = 0.35f;
            this.maxInaccuracy = 1.25f;
            delayAttackStabTime = 500;
            Type = (int)EN_WEAPON_TYPE.EN_WEAPON_TYPE_MA;
        }


        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Running is tested before the airborne, standing and crouched cases, so it takes
            // priority over all of them.
            if (this.isRunKickBack(player, isWeightlessness))
            {
                this.baseKickBack(player, seed, 1.5f, 0.48f, 0.225f, 0.02f, 4.5f, 1.5f, 7);
            }
            else if (!player.OnGround)
            {
                this.baseKickBack(player, seed, 2.0f, 1.0f, 0.5f, 0.15f, 6.5f, 4.5f, 5);
            }
            else if (player.DuckState == 0)
            {
                this.baseKickBack(player, seed, 1.0f, 0.32f, 0.14f, 0.012f, 2.7f, 1.0f, 9);
            }
            else
            {
                this.baseKickBack(player, seed, 1.15f, 0.375f, 0.175f, 0.015f, 3.0f, 1.0f, 8);
            }
        }
        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Airborne and not weightless gives 0.44 × Accuracy; any other case gives 0.02 ×
            // Accuracy.
            if (!player.OnGround && !isWeightlessness)
            {
                this.spread = 0.44f * this.Accuracy;

            }
            else
            {
                this.spread = 0.02f * this.Accuracy;

            }
            this.baseFire(player);
            this.fireBullets(player, seed, buttons);
        }

        public override bool canSecondaryFire(int time)
        {
            // Returns false only while time is below NextSecondaryAttackTimer.
            if (time < this.NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }
        public override void secondaryFire(PlayerEntity player, int seed, int buttons)
        {
            this.setSecoundaryFireAnim(player);
            // The stab window also gates primary fire, because NextAttackTimer is given the same
            // end time.
            this.NextSecondaryAttackTimer = player.ClientTime + 1000;
            this.NextAttackTimer = NextSecondaryAttackTimer;
            // Starts the strike through the inherited flag. The hit itself comes later, from
            // PostFrame.
            this.meleeStartAttack = true;
        }

        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            // isMeleeStartAttack is refreshed before fireBullets, so the trace uses this frame's
            // box and reach.
            CheckMeleeStartAttack(player);
            this.isMeleeStartAttack = DelayAttack(player);
            if (this.isMeleeStartAttack)
            {
                this.fireBullets(player, seed, buttons);
            }
        }


        public override BSPLib.Math.Vector3 getMins()
        {
            // A zero box is used outside the strike. The shared mins object is mutated on every
            // call.
            if (isMeleeStartAttack)
            {
                this.mins.setTo(-40.0f, -40.0f, -45.0f);
            }
            else
            {
                this.mins.setTo(0.0f, 0.0f, 0.0f);
            }
            return this.mins;
        }
        public override BSPLib.Math.Vector3 getMaxs()
        {
            if (this.isMeleeStartAttack)
            {
                this.maxs.setTo(40.0f, 40.0f, 45.0f);
            }
            else
            {
                this.maxs.setTo(0.0f, 0.0f, 0.0f);
            }
            return this.maxs;
        }
        public override int shotDistance(int buttons)
        {
            if (isMeleeStartAttack)
            {
                // Melee reach is 40 × 3.05, cast to int; bullets reach 20000.
                return (int)(40 * 3.05f);
            }
            else
            {
                return 20000;
            }
        }
        public override BaseWeapon Clone()
        {
            // Creates a default instance, then calls Copy(this) on it.
            BaseWeapon weapon = new Weapon_AK47_ZH();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            // A fixed 530.
            return 530;
        }
    }
}
