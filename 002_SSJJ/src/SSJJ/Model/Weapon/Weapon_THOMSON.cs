/*
 * An automatic Type 1 gun with an 85 ms interval. fire sets spread from Accuracy before the shot
 * and runs baseFire. It then raises Accuracy to ShotsFired squared over 190 plus 0.5, capped at 1,
 * for the following shot, and calls fireBullets. kickBack picks a recoil profile from the movement
 * state, and setFireAnim switches view animation after the third shot.
 */
namespace SSJJ.Model.Weapon
{
    using SSJJ.Model.Entity;
    using SSJJ.Manager;

    public class Weapon_THOMSON : BaseWeapon
    {
        public Weapon_THOMSON()
        {
            WeaponName = "thomson";

            AttackInterval = 85;
            NextAttackTimer = 0;

            damage = 26;
            Clip = 60;
            CarryClip = 120;
            MaxClip = 60;
            MaxCarryClip = 120;
            penetration = 2;
            rangeModifier = 0.84f;
            spreadScaleY = 0.8f;
            accuracyDivisor = 190;
            accuracyOffset = 0.5f;
            maxInaccuracy = 1f;
            Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Running is tested first, then airborne, then standing unducked. Ducked uses a
            // slightly larger first factor than standing, 0.9 against 0.85.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.95f, 0.11f, 0.22f, 0.015f, 2.2f, 1.1f, 9);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == PlayerDuckState.UNDUCKED)
            {
                baseKickBack(player, seed, 0.85f, 0.1f, 0.2f, 0.01f, 2f, 1f, 9);
            }
            else
            {
                baseKickBack(player, seed, 0.9f, 0.1f, 0.2f, 0.01f, 2f, 1f, 9);
            }
        }

        public override void setFireAnim(PlayerEntity player)
        {
            // From ShotsFired 4 on, view animation 32 replaces 15; torso animation 15 plays in
            // both cases.
            if (ShotsFired > 3)
            {
                AnimationManager.Instance.PlayMyAnimation(player, 32,true);
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, 15,true);
            }
            AnimationManager.Instance.PlayTorsoAnimation(player, 15);
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!player.OnGround && !isWeightlessness)
            {
                // Accuracy 0.5 gives 0.2175 when airborne and 0.02 on the ground or when
                // weightless.
                spread = 0.435f * (float)Accuracy;
            }
            else
            {
                spread = 0.04f * (float)Accuracy;
            }

            baseFire(player);

            if (accuracyDivisor != -1)
            {
                // With ShotsFired at 20, 400 / 190 is at least 2, and adding 0.5 is over 1, so
                // Accuracy is capped at 1.
                Accuracy = (ShotsFired * ShotsFired) / accuracyDivisor + accuracyOffset;
                if (Accuracy > maxInaccuracy)
                {
                    Accuracy = maxInaccuracy;
                }
            }

            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_THOMSON();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 550f;
        }
    }
}
