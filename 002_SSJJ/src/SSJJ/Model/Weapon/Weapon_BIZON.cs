/*
 * Defines a fully automatic weapon whose spread widens as a burst goes on. fire sets spread from
 * the current Accuracy and from whether the player is in the air, runs baseFire, recomputes
 * Accuracy from ShotsFired and then calls fireBullets. kickBack picks one of three recoil profiles
 * from the player's movement state. Clone builds a new instance and copies base state through
 * Copy.
 */
using SSJJ.Battle;
using SSJJ.Common;
using SSJJ.Model.Entity;
using SSJJ.Utility;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_BIZON : BaseWeapon
    {
        public Weapon_BIZON()
        {
            WeaponName = "bizon";
            AttackInterval = 75;
            NextAttackTimer = 0;           
            damage = 28;
            Clip = 50;
            CarryClip = 150;
            MaxClip = 50;
            MaxCarryClip = 150;
            penetration = 2;
            rangeModifier = .84f;
            spreadScaleY = 0.8f;
            accuracyDivisor = 190;
            accuracyOffset = .5f;
            maxInaccuracy = 1.0f;
            Type = 1;
        }
        
        public override void kickBack(PlayerEntity player,int seed,bool isWeightlessness)
        {
            // The ground branches, standing and crouched, pass identical arguments, so crouching
            // does not change recoil. They differ from the running profile only in the last
            // argument, 7 against 5.
            if (isRunKickBack( player,isWeightlessness))
            {
                baseKickBack(player, seed,1, 0.2f, 0.175f, 0.01f, 2.75f, 1, 5);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState==0)
            {
                baseKickBack(player, seed, 1, 0.2f, 0.175f, 0.01f, 2.75f, 1, 7);
            }
            else
            {
                baseKickBack(player, seed, 1, 0.2f, 0.175f, 0.01f, 2.75f, 1, 7);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons,bool isWeightlessness)
        {      
            // Spread uses the Accuracy left by the previous shot. Being in the air without
            // weightlessness scales it by 0.435 instead of 0.04.
            if (!player.OnGround &&!isWeightlessness)
            {
                spread = 0.435f * Accuracy;
            }
            else
            {
                spread =        0.04f * Accuracy;
            }
            baseFire(player);

            if (accuracyDivisor != -1)
            {
                // Accuracy grows with the square of ShotsFired divided by accuracyDivisor, plus
                // the 0.5 offset, and is capped at maxInaccuracy (1.0). A divisor of -1 skips this
                // update and leaves Accuracy as it was.
                Accuracy = (ShotsFired* ShotsFired / accuracyDivisor) + accuracyOffset;
                if (Accuracy > maxInaccuracy)
                    Accuracy = maxInaccuracy;
            }
            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_BIZON();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        { 
            return 570;
        }
    }
}
