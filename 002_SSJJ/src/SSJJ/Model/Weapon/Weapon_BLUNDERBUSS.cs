/*
 * Defines a weapon that fires once per trigger latch and then reloads through its clip-drop
 * animation. fire sets spread from movement state and Accuracy, takes a round, pushes
 * NextAttackTimer out by AttackInterval and adjusts Accuracy from the gap since LastFire. During
 * that cooldown, Frame watches for the clip-drop view animation to finish and then calls
 * oneFireStartReload. That method moves the primary, secondary and reload-end timers to the end of
 * the two clip-end animations. canFire refuses while ShotsFired is nonzero, so a second shot needs
 * ShotsFired back at zero.
 */
using SSJJ.Battle;
using SSJJ.Common;
using SSJJ.Model.Entity;
using SSJJ.Utility;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_BLUNDERBUSS : BaseWeapon
    {
        public Weapon_BLUNDERBUSS()
        {
            WeaponName = "blunderbuss";
            AttackInterval = 4300;
            damage = 110;
            Clip = 5;
            CarryClip = 10;
            MaxClip = 5;
            MaxCarryClip = 10;
            penetration = 2;
            rangeModifier = .97f;
            spreadScaleY = 1;
            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;
        }
        
        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // One shot per latch: ShotsFired stays at one until it is reset to zero, and canFire
            // applies the same guard.
            if (ShotsFired >= 1)
                return;
            ShotsFired++;
            // Spread is a factor times (1 - Accuracy). At Accuracy 0.9, a shot in the air gives
            // 0.15, standing still gives 0.008, and moving faster than 13 or crouching gives
            // 0.009.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1 - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = 0.09f * (1 - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = 0.08f * (1 - Accuracy);
            }
            else
            {
                spread =  0.09f * (1 - Accuracy);
            }
            descreseClip(player);//减玩家弹夹
            NextAttackTimer = player.ClientTime + AttackInterval;

            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // Short gaps lower Accuracy and long gaps raise it, clamped to [0.7, 0.92]. A 4300
                // gap gives 0.35 × (0.3 - 4.3) = -1.4, so Accuracy rises by 1.4 and clamps to
                // 0.92.
                Accuracy -= 0.35f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92f)
                    Accuracy = 0.92f;
                else if (Accuracy < 0.7f)
                    Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }           
            fireBullets(player, seed, buttons);
        }
        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            base.Frame(player, cmd);
            if (NextAttackTimer > player.ClientTime)
            {
                if (player.ViewAnim == ViewModelAnim.VMANIM_BLUNDERBUSS_CLIP_DROP)
                {
                    // A ViewAnimationTimer at or below this frame's interval means the clip-drop
                    // animation ends within this frame, so the reload starts at its end.
                    if (player.ViewAnimationTimer <= cmd.FrameInterval)
                    {
                        oneFireStartReload(player);
                    }
                }
            }
        }

        public void oneFireStartReload(PlayerEntity player)
        {
            // With nothing left to load, or a reload already started, the timers stay as they are.
            // isStartReload stops later frames from restarting the reload.
            if (CarryClip == 0 && Clip == 0)
                return;
            if (isStartReload)
                return;
            isStartReload = true;

            player.ResetFov();
            // The reload lasts the sum of both clip-end animations, and every attack timer waits
            // for that sum.
            float t1 = Manager.AnimationManager.Instance.GetViewAnimDuration(player, (int)ViewModelAnim.VMANIM_BLUNDERBUSS_CLIP_END);
            t1 +=  Manager.AnimationManager.Instance.GetViewAnimDuration(player, (int)ViewModelAnim.VMANIM_BLUNDERBUSS_CLIP_END_RAW);
            reloadEndTime = player.ClientTime + t1;
            NextAttackTimer = player.ClientTime + t1;
            NextSecondaryAttackTimer = player.ClientTime + t1;

            Manager.AnimationManager.Instance.PlayTorsoAnimation(player, (int)ViewModelAnim.VMANIM_BLUNDERBUSS_CLIP_END);
            Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_BLUNDERBUSS_CLIP_END, true);

            deploy();
        }

        public override void kickBack(PlayerEntity player,int seed, bool isWeightlessness)
        {
            player.PunchPitch += 3.3f;
        }

        public override bool canFire(int time)
        {
            if (ShotsFired >= 1)
                return false;
            return base.canFire(time);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_BLUNDERBUSS();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        { 
            return 615;
        }
    }
}
