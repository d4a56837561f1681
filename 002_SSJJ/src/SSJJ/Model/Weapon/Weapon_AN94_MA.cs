/*
 * Defines a rifle with a scoped mode that secondaryAttack toggles on and off. specialMode tracks
 * the mode, player.Fov is set to 40 or 90, and the zoom-in or zoom-out animation is played. Zoom
 * changes move speed, and fire uses baseFire2 with 135 while Fov is not 90. specialMode also
 * selects the fire and reload animations. startReload resets the view and clears specialMode, so
 * every reload ends unscoped.
 */
using UnityEngine;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Network;
using SSJJ.UI;
namespace SSJJ.Model.Weapon
{
    public class Weapon_AN94_MA : BaseWeapon
    {
        public Weapon_AN94_MA()
            : base()
        {
            WeaponName = "an94_ma";
            Type = (int)EN_WEAPON_TYPE.EN_WEAPON_TYPE_MA;
            Clip = 35;
            MaxClip = 35;
            CarryClip = 70;
            MaxCarryClip = 70;
            // A shorter interval than the 100 used by the AK47 classes.
            this.AttackInterval = 84;
            this.NextAttackTimer = 0;
            this.damage = 36;
            this.penetration = 2;
            this.rangeModifier = 0.98f;
            this.accuracyDivisor = 220;
            this.accuracyOffset = 0.35f;
            this.maxInaccuracy = 1.25f;
            // Starts unscoped; secondaryAttack toggles this, and startReload and the zoom-out
            // branch clear it.
            this.specialMode = false;
        }


        public override float GetMaxSpeed(PlayerEntity entity)
        {
            // Any Fov other than 90 counts as zoomed and caps speed at 450; normal view allows
            // 525.
            if (entity.Fov != 90)
            {
                return 450;
            }
            else
            {
                return 525;
            }
        }
        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Tested in order: running, airborne, standing (DuckState 0), then crouched as the
            // fallback.
            if (this.isRunKickBack(player, isWeightlessness))
            {
                this.baseKickBack(player, seed, 1.3f, 0.40f, 0.2f, 0.015f, 4.0f, 1.5f, 7);
            }
            else if (!player.OnGround)
            {
                this.baseKickBack(player, seed, 1.2f, 0.50f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == 0)
            {
                this.baseKickBack(player, seed, 1.08f, 0.31f, 0.15f, 0.0125f, 2.9f, 0.9f, 7);
            }
            else
            {
                this.baseKickBack(player, seed, 1.2f, 0.375f, 0.175f, 0.015f, 3.15f, 1.0f, 8);
            }
        }
        public override void secondaryAttack(PlayerEntity player)
        {
            // Zoom toggles are ignored until the previous toggle's cooldown has ended.
            if (this.NextSecondaryAttackTimer > player.ClientTime)
            {
                return;
            }
            // Both timers move 466 units ahead, so a toggle at 2000 blocks shooting and
            // re-toggling until 2466.
            this.NextSecondaryAttackTimer = player.ClientTime + 466;
            this.NextAttackTimer = player.ClientTime + 466;
            // Zooming in sets Fov and DelayFov to 40 and plays AWM_2; zooming out restores 90 and
            // plays AWM_3.
            if (!this.specialMode)
            {
                player.Fov = 40;
                player.DelayFov = 40;
                AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_AWM_2, true);
                this.specialMode = true;
            }
            else
            {
                player.Fov = 90;
                player.DelayFov = 90;
                AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_AWM_3, true);
                this.specialMode = false;
            }


        }
        public override void startReload(PlayerEntity player)
        {
            // A reload already in progress is not restarted.
            if (this.isStartReload)
            {
                return;
            }
            // Nothing to do when the reserve is empty or the magazine is full. The reload
            // animations RELOAD1 and RELOAD2 being on screen also block a new start.
            if (this.CarryClip == 0 || this.Clip >= this.MaxClip || player.ViewAnim == (int)EN_ANIM_IDX.EN_ANIM_IDX_RELOAD1
                || player.ViewAnim == (int)EN_ANIM_IDX.EN_ANIM_IDX_RELOAD2
                )
            {
                return;
            }
            this.isStartReload = true;
            // The view is reset before the animation is chosen, but specialMode is still set at
            // this point, so a scoped reload picks RELOAD3.
            player.ResetFov();
            float time;
            if (this.specialMode)
            {
                time = AnimationManager.Instance.GetViewAnimDuration(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_RELOAD3);
                AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_RELOAD3, true);
            }
            else
            {
                time = AnimationManager.Instance.GetViewAnimDuration(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_RELOAD1);
                AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_RELOAD1, true);
            }
            // The animation length sets the reload end and both attack timers. A 2500-unit clip
            // starting at 10000 blocks everything until 12500.
            this.reloadEndTime = player.ClientTime + time;
            this.NextAttackTimer = player.ClientTime + time;
            this.NextSecondaryAttackTimer = player.ClientTime + time;
            // Cleared after the animation choice, so the weapon leaves the reload unscoped.
            this.specialMode = false;
            this.deploy();
        }
        public override void setFireAnim(PlayerEntity player)
        {
            // specialMode selects the scoped AWM_2 animations; in both modes, ShotsFired above 3
            // picks the first variant and 0 to 3 the second.
            if (this.specialMode)
            {

                if (this.ShotsFired > 3)
                {
                    AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_AWM_2_X, true);
                }
                else
                {
                    AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_AWM_2_2X, true);
                }

            }
            else
            {

                if (this.ShotsFired > 3)
                {
                    AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_SHOOT_WIN, true);
                }
                else
                {
                    AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_SHOOT_WIN2, true);
                }
            }

        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {

            // Three spread tiers: airborne and not weightless 0.435, horizontal speed above 350
            // 0.0275, otherwise 0.02, each times Accuracy.
            if (!player.OnGround && !isWeightlessness)
            {
                this.spread = 0.435f * this.Accuracy;

            }
            else if (player.Length2D > 350f)
            {
                this.spread = 0.0275f * this.Accuracy;

            }
            else
            {
                this.spread = 0.02f * this.Accuracy;

            }

            // Fire routing follows the current Fov, not specialMode: any Fov other than 90 uses
            // baseFire2 with 135.
            if (player.Fov != 90)
            {
                this.baseFire2(player, 135);
            }
            else
            {
                this.baseFire(player);
            }
            this.fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            // Creates a default instance and calls Copy(this) on it.
            BaseWeapon weapon = new Weapon_AN94_MA();
            weapon.Copy(this);
            return weapon;
        }
    }
}
