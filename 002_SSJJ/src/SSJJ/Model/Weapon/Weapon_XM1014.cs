/*
 * A Type 6 weapon that reloads one round at a time and fires six pellets per shot. When allowed,
 * startReload plays view animation 33 and blocks both timers for the combined length of animations
 * 34 and 33. reloadClip then adds one round per call. While room and reserve remain, it replays
 * animation 34 and moves reloadEndTime one animation length ahead. fire cancels a reload in
 * progress by clearing reloadEndTime and isStartReload before shooting.
 */
using SSJJ.Model.Entity;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_XM1014 : BaseWeapon
    {
        public Weapon_XM1014()
        {
            WeaponName = "xm1014";

            AttackInterval = 330;
            NextAttackTimer = 0;

            damage = 20;
            Clip = 7;
            CarryClip = 28;
            MaxClip = 7;
            MaxCarryClip = 28;
            penetration = 2;
            rangeModifier = 0.65f;
            spreadScaleY = 1f;

            accuracyDivisor = 200;
            accuracyOffset = 0.35f;
            maxInaccuracy = 1.25f;
            Type = 6;
        }

        public override void startReload(PlayerEntity player)
        {
            // Refuses while burst shots are counted or a reload is already running. It also
            // refuses when there is no reserve or no room, or while view animation 17 or 18 is
            // showing.
            if (burstModeShotsFired > 0)
            {
                return;
            }

            if (isStartReload)
            {
                return;
            }

            if (CarryClip == 0 || Clip >= MaxClip ||
                player.ViewAnim == 17 ||
                player.ViewAnim == 18)
            {
                return;
            }
            isStartReload = true;
            player.ResetFov();
            // If animation 34 lasts 500 and animation 33 lasts 400, reloadEndTime and both timers
            // land 900 from now.
            float startReloadDuration = AnimationManager.Instance.GetViewAnimDuration(player, 34);
            startReloadDuration += AnimationManager.Instance.GetViewAnimDuration(player, 33);
            Debug.Log(startReloadDuration);
            reloadEndTime = player.ClientTime + startReloadDuration;
            NextAttackTimer = player.ClientTime + startReloadDuration;
            NextSecondaryAttackTimer = player.ClientTime + startReloadDuration;
            AnimationManager.Instance.PlayTorsoAnimation(player, 17);
            AnimationManager.Instance.PlayMyAnimation(player, 33, true);
            Debug.Log("StartReload");
            deploy();
        }

        public override void reloadClip(PlayerEntity player)
        {
            // Clip 5 of 7 with CarryClip 10 becomes 6 and 9, leaves room and schedules another
            // round. At 6, the next call makes 7 and plays the closing animations 16 then 35.
            if (Clip < MaxClip && CarryClip > 0)
            {
                Clip++;
                subtractCarryClip(1);
            }

            if (Clip < MaxClip && CarryClip > 0)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, 17);
                AnimationManager.Instance.PlayMyAnimation(player, 34, true);
                float duration = AnimationManager.Instance.GetViewAnimDuration(player, 34);
                reloadEndTime = player.ClientTime + duration;
                isStartReload = true;
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, 16, true);
                AnimationManager.Instance.PlayMyAnimation(player, 35, true);
            }
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.5d;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            baseFire(player);
            if (isStartReload)
            {
                // Clearing the reload state here lets a shot interrupt reloading.
                reloadEndTime = 0;
                isStartReload = false;
            }
            // The spread is fixed for every pellet, whatever the movement or Accuracy.
            spread = 0.0675f;
            // Six pellets, each with its own seed: seed 100 yields seeds 100 through 105.
            for (int i = 0; i < 6; i++)
            {
                fireBullets(player, seed + i, buttons);
            }
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_XM1014();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 528f;
        }
    }
}
