/*
 * Defines a pistol with repeated fire and a reload that also switches its animation set. fire has
 * no ShotsFired gate, and the only delay it sets is the 100 ms AttackInterval. The first accepted
 * reload sets specialMode, after which startReload, setFireAnim and getTorsoRaiseAnim all pick
 * their alternate animation ids. fire lowers Accuracy when shots come closer than 300 ms apart,
 * and kickBack picks recoil values from the player's movement state.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Sound;
using UnityEngine;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_CZ75 : BaseWeapon
    {
        public Weapon_CZ75()
        {
            WeaponName = "cz75";

            AttackInterval = 100;
            damage = 28;

            Clip = 16;
            CarryClip = 48;
            MaxClip = 16;
            MaxCarryClip = 48;

            penetration = 1;
            rangeModifier = 0.8f;
            spreadScaleY = 0.8f;

            DefaultAccuracy = .92f;
            Accuracy = DefaultAccuracy;

            Type = 0;
        }

        public override void startReload(PlayerEntity player)
        {
            /* 射击状态不允许换弹夹 */
            if (burstModeShotsFired > 0)
            {
                return;
            }

            // isStartReload stops a second reload from starting while one is under way.
            if (isStartReload)
            {
                return;
            }

            // Also refused with no reserve ammo, a full clip, or while the view animation is 17,
            // 36 or 18; 36 and 18 are the ids this reload itself plays or times.
            if ((CarryClip == 0) || (Clip >= MaxClip) || (player.ViewAnim == 17) || (player.ViewAnim == 36) || (player.ViewAnim == 18))
            {
                return;
            }

            isStartReload = true;

            player.ResetFov();

            // Animation 36 is used on the first reload; that reload then sets specialMode, so
            // every later reload uses 46 and the fire and raise animations switch too.
            int reloadAnimState = 36;
            if (specialMode)
            {
                reloadAnimState = 46;
            }
            else
            {
                specialMode = true;
            }

            // Reload time is the chosen animation plus animation 18; if they lasted 2000 and 500,
            // both attacks would be blocked until ClientTime + 2500, the same moment reloadEndTime
            // marks.
            float reloadDuration = AnimationManager.Instance.GetViewAnimDuration(player, reloadAnimState);
            reloadDuration += AnimationManager.Instance.GetViewAnimDuration(player, 18);

            reloadEndTime = player.ClientTime + reloadDuration;

            NextAttackTimer = player.ClientTime + reloadDuration;
            NextSecondaryAttackTimer = player.ClientTime + reloadDuration;

            AnimationManager.Instance.PlayTorsoAnimation(player, 17);
            AnimationManager.Instance.PlayMyAnimation(player, reloadAnimState, true);
            deploy();
        }

        public override void setFireAnim(PlayerEntity player)
        {
            if (specialMode)
            {
                AnimationManager.Instance.PlayMyAnimation(player, 40, true);
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, 15, true);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            ShotsFired++; /* 记录开枪数量 */

            // Spread is a factor times (1 − Accuracy): at the default 0.92 that is 0.08 airborne,
            // 0.008 faster than 13, 0.0064 at DuckState 0 and 0.008 otherwise.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1 * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .1f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .1f * (1f - Accuracy);
            }

            descreseClip(player); /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            // The first shot only stores LastFire. Later shots subtract 0.17 × (0.3 − gap in
            // seconds): at the 100 ms cadence each removes 0.034, so 0.92 falls to 0.886, then
            // 0.852, reaching the 0.7 floor after a few more. The 0.9 cap sits below
            // DefaultAccuracy, so after any clamp Accuracy stays at or under 0.9 through this
            // path.
            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                Accuracy -= .17f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.9) Accuracy = 0.9f;
                else if (Accuracy < 0.7) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // isRunKickBack is tested before OnGround, so its case wins even in the air; the
            // airborne branch uses the largest values and the others differ mostly in the last
            // argument.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 1f, .2f, .175f, .01f, 2.75f, 1f, 5);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, .5f, .23f, .15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == 0)
            {
                baseKickBack(player, seed, 1f, .2f, .175f, .01f, 2.75f, 1f, 7);
            }
            else
            {
                baseKickBack(player, seed, 1f, .2f, .175f, .02f, 2.5f, 1f, 6);
            }
        }

        public override int getTorsoRaiseAnim()
        {
            if (specialMode)
            {
                return 47;
            }

            return 16;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_CZ75();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 615f;
        }
    }
}
