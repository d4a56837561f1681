/*
 * A Type 0 weapon with a 20-round clip and no reserve that fires once per cycle. fire and canFire
 * both refuse while ShotsFired is 1 or more, so another shot needs ShotsFired back at 0. Each
 * accepted shot takes one round straight from Clip, stamps addClipTime, holds NextAttackTimer 250
 * ahead and plays the death_ray gun sound.
 */
using SSJJ.Model.Entity;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DEATH_RAY : BaseWeapon
    {
        int addClipTime = 0;
        public Weapon_DEATH_RAY()
        {
            WeaponName = "death_ray";

            AttackInterval = 250;

            damage = 500;
            Clip = 20;
            CarryClip = 0;
            MaxClip = 20;
            MaxCarryClip = 0;
            penetration = 2;
            rangeModifier = 0.81f;
            spreadScaleY = 1f;

            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;

            ShotsFired++;

            this.Clip--;
            addClipTime = player.ClientTime;

            // At ClientTime 10000 this sets the timer to 10250.
            NextAttackTimer = player.ClientTime + AttackInterval;

            Sound.SoundManager.PlayGunSound("death_ray", 15, 1f, true);
        }

        /// <summary>
        /// Adds a fixed 2.8 to PunchPitch, with no dependence on seed or movement.
        /// </summary>
        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.8f;
        }

        /// <summary>
        /// The single-shot latch is checked before deferring to the inherited time check.
        /// </summary>
        public override bool canFire(int clientTime)
        {
            if (ShotsFired >= 1)
            {
                return false;
            }

            return base.canFire(clientTime);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DEATH_RAY();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 600;
        }
    }
}
