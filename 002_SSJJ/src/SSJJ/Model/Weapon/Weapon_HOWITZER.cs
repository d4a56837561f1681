/*
 * A Type 2 weapon that does its whole attack inside beforeAttack. When canFire allows, it spends a
 * round through descreseClip and pushes NextAttackTimer 600 ahead. It then plays torso and view
 * animation 15 and the sound named after the weapon.
 */
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_HOWITZER : BaseWeapon
    {
        public Weapon_HOWITZER()
        {
            WeaponName = "howitzer";

            AttackInterval = 600;

            Clip = 20;
            // Starts with 20 loaded and 999 in reserve, and each of these is also its maximum.
            CarryClip = 999;
            MaxClip = 20;
            MaxCarryClip = 999;
            Type = 2;
        }

        public override void beforeAttack(PlayerEntity player, int buttons)
        {
            if(!canFire(player.ClientTime))
            {
                return;
            }

            descreseClip();

            NextAttackTimer = player.ClientTime + AttackInterval;
            AnimationManager.Instance.PlayTorsoAnimation(player, 15);
            AnimationManager.Instance.PlayMyAnimation(player, 15,true);
            Sound.SoundManager.PlayGunSound(this.WeaponName, 20, 1f, true);
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 645;
        }

        /// <summary>
        /// Always false, so this weapon never reports a delayed attack.
        /// </summary>
        public override bool DelayAttack(PlayerEntity player)
        {
            return false;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_HOWITZER();
            weapon.Copy(this);
            return weapon;
        }
    }
}
