/*
 * Configures a Type 6 scatter weapon holding 8 shells with 24 in reserve, loaded one shell at a
 * time. startReload starts the reload and blocks attacks for the length of animations 34 and 33.
 * Each reloadClip call then moves one round from CarryClip to Clip and either replays animation 34
 * for the next round or plays 35 to finish. fire cancels an ongoing reload and traces six pellets
 * at a fixed 0.0675 spread.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_M3 : BaseWeapon
    {
        public Weapon_M3()
        {
            WeaponName = "m3";
            AttackInterval = 1500;
            NextAttackTimer = 0;
            damage = 25;
            Clip = 8;
            CarryClip = 24;
            MaxClip = 8;
            MaxCarryClip = 24;
            penetration = 2;
            rangeModifier = 0.65f;
            spreadScaleY = 1;
            accuracyDivisor = 200;
            accuracyOffset = 0.35f;
            maxInaccuracy = 1.25f;
            Type = 6;
        }

        public override void startReload(PlayerEntity player)
        {
            if (burstModeShotsFired > 0)
                return;

            if (isStartReload)
            {
                return;
            }

            // No reload starts with an empty reserve, a full clip, or while view animation 17 or
            // 18 plays.
            if ((CarryClip == 0) || Clip >= MaxClip || player.ViewAnim == 17 || player.ViewAnim == 18)
            {
                return;
            }

            isStartReload = true;
            player.ResetFov();

            // The lock covers one insert animation plus the opening one; for example, 600 + 400
            // puts all three deadlines 1000 after ClientTime.
            float time = AnimationManager.Instance.GetViewAnimDuration(player, 34);
            time += AnimationManager.Instance.GetViewAnimDuration(player, 33);
            reloadEndTime = player.ClientTime + time;
            NextAttackTimer = player.ClientTime + time;
            NextSecondaryAttackTimer = player.ClientTime + time;

            AnimationManager.Instance.PlayTorsoAnimation(player, 17);
            AnimationManager.Instance.PlayMyAnimation(player, 33);
            deploy();
        }

        public override void reloadClip(PlayerEntity player)
        {
            if (Clip < MaxClip && CarryClip > 0)
            {
                ++Clip;
                subtractCarryClip(1);
            }

            // Rechecked after the insert: Clip 6 of 8 with 5 spare becomes 7 with 4 and continues;
            // the next call makes 8 with 3 and plays 35.
            if (Clip < MaxClip && CarryClip > 0)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, 17);
                AnimationManager.Instance.PlayMyAnimation(player, 34);
                float time = AnimationManager.Instance.GetViewAnimDuration(player, 34);
                reloadEndTime = player.ClientTime + time;
                isStartReload = true;
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, 35);
            }
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 3.3f;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            baseFire(player);
            // Firing mid-reload clears reloadEndTime and isStartReload, ending the round-by-round
            // cycle.
            if (isStartReload)
            {
                reloadEndTime = 0;
                isStartReload = false;
            }
            spread = 0.0675f;
            for (int i = 0; i < 6; ++i)
            {
                fireBullets(player, seed + i, buttons);
            }
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon newWeapon = new Weapon_M3();
            newWeapon.Copy(this);
            return newWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 525f;
        }
    }
}
