/*
 * A Type 0 weapon whose shot is split between fire and Frame. fire sets the ShotsFired latch,
 * plays view animation 25 and sets NextAttackTimer to that animation's length. Frame then waits
 * until animation 25 is no longer the view animation and the bit with value 64 is clear in the
 * command buttons. It then clears the latch, spends the round, runs checkReloadLogic and plays
 * animation 15. The round is therefore taken in Frame, not in fire.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using BSPLib.Math;

namespace SSJJ.Model.Weapon
{
    public class Weapon_SNOWBALL_GUN : BaseWeapon
    {
        public Weapon_SNOWBALL_GUN()
        {
            WeaponName = "snowball_gun";

            AttackInterval = 800;

            damage = 135;
            Clip = 6;
            CarryClip = 12;
            MaxClip = 6;
            MaxCarryClip = 12;
            penetration = 2;
            rangeModifier = 0.81f;
            spreadScaleY = 1f;

            maxChargeTime = 600;
            minSpeed = 4500;
            maxSpeed = 45000;

            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;
        }

        /// <summary>
        /// Empty override, so the inherited fire animation does not play; fire plays animation 25
        /// itself.
        /// </summary>
        public override void setFireAnim(PlayerEntity player)
        {
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;

            ShotsFired++;

            float duration = 0;
            duration = AnimationManager.Instance.GetViewAnimDuration(player, 25);
            // The timer is ClientTime plus the animation length; at 12000 with a 700 animation it
            // becomes 12700.
            NextAttackTimer = player.ClientTime + duration;
            AnimationManager.Instance.PlayMyAnimation(player, 25, true);

            Sound.SoundManager.PlayGunSound(this.WeaponName, 20, 1f, true);
        }


        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            // While animation 25 is still the view animation nothing is finalized, so the latch
            // stays set.
            if (player.ViewAnim == 25)
            {
                return;
            }

            if ((cmd.Buttons & 64) == 0)
            {
                if(ShotsFired >= 1)
                {
                    ShotsFired = 0;
                    descreseClip(player);
                    checkReloadLogic(player);

                    float time = player.ClientTime - NextAttackTimer;
                    AnimationManager.Instance.PlayMyAnimation(player, 15,true);
                    float curTime = AnimationManager.Instance.GetViewAnimDuration(player, 15);
                    // Replaces the timer set in fire with the length of animation 15, counted from
                    // now.
                    NextAttackTimer = player.ClientTime + curTime;
                }
                
            }
        }


        /// <summary>
        /// Empty, so the inherited reload start does not run for this weapon.
        /// </summary>
        public override void startReload(PlayerEntity player)
        {
        }

        public override void checkReloadLogic(PlayerEntity player)
        {
            // Reloads only an emptied clip that still has reserve. Clip 0 with CarryClip 12
            // reloads; Clip 1 or CarryClip 0 does not.
            if (Clip == 0 && CarryClip > 0)
            {
                reloadClip(player);
            }
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 0;
        }
        /// <summary>
        /// Refuses while the latch is set, so a second fire needs Frame to have cleared it first.
        /// </summary>
        public override bool canFire(int ClientTime)
        {
            if(ShotsFired >= 1)
            {
                return false;
            }
            return base.canFire(ClientTime);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_SNOWBALL_GUN();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 123f*5f; //615
        }
    }
}
