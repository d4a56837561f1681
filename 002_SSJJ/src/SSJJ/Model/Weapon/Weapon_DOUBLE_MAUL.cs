using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DOUBLE_MAUL : BaseWeapon
    {
        public Weapon_DOUBLE_MAUL()
        {
            WeaponName = "double_maul";
            AttackInterval = UPMAX_LENGTH2D;
            NextAttackTimer = 0;

            damage = 21;

            Clip = 14;
            CarryClip = 28;
            MaxClip = 14;
            MaxCarryClip = 28;
            penetration = 2;
            rangeModifier = 0.67f;
            spreadScaleY = 1f;

            // Each trigger pull takes two rounds, so a full clip of 14 gives seven shots.
            ClipPerShot = 2;
            accuracyDivisor = 200;
            accuracyOffset = 0.35f;
            maxInaccuracy = 1.25f;

            Type = WEAPON_SHOTGUN;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.6;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            baseFire(player);

            // The spread is a fixed value that does not depend on movement, ducking or Accuracy.
            spread = 0.072f;

            for (int i = 0; i < 10; i++)
            {
                // Offsetting the seed for each pellet gives every one of the ten bullets its own
                // random value instead of the same one.
                fireBullets(player, seed + i, buttons);
            }
        }

        public override BaseWeapon Clone()
        {
            var w = new Weapon_DOUBLE_MAUL();
            w.Copy(this);
            return w;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 528;
        }
    }
}
