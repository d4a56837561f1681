/*
 * Defines a bayonet rifle whose fire uses baseFire2 with 135 when Fov is not 90, and baseFire
 * otherwise. Move speed also drops when Fov is not 90. secondaryAttack performs a stab: it sets
 * specialMode, blocks both attacks for 1000 units of ClientTime, plays the view and torso
 * animations and kicks the view pitch up. Each shot pushes the secondary timer ahead by
 * BaseWeapon.UPMAX_LENGTH2D, so a stab cannot follow a shot at once.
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
    public class Weapon_AUGA3 : BaseWeapon
    {
        public Weapon_AUGA3()
            : base()
        {
            WeaponName = "auga3";
            AttackInterval = 96;
            NextAttackTimer = 0;
            damage = 33;
            Clip = 35;
            CarryClip = 70;
            MaxClip = 35;
            MaxCarryClip = 70;
            penetration = 2;
            this.rangeModifier = 0.96f;
            this.accuracyDivisor = 240;
            this.accuracyOffset = 0.3f;
            this.maxInaccuracy = 1.0f;
            Type = (int)EN_WEAPON_TYPE.EN_WEAPON_TYPE_MA;
            // Marks the weapon as carrying a bayonet; secondaryAttack below performs the stab.
            HasBayonet = true;
        }


        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Checked in order: running, airborne, standing (DuckState 0), then crouched.
            if (this.isRunKickBack(player, isWeightlessness))
            {
                this.baseKickBack(player, seed, 1.15f, 0.50f, 0.325f, 0.016f, 4.0f, 1.7f, 7);
            }
            else if (!player.OnGround)
            {
                this.baseKickBack(player, seed, 1.2f, 0.50f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == 0)
            {
                this.baseKickBack(player, seed, 0.79f, 0.31f, 0.2f, 0.01f, 2.45f, 1.0f, 9);
            }
            else
            {
                this.baseKickBack(player, seed, 0.88f, 0.375f, 0.25f, 0.0125f, 2.75f, 1.3f, 8);
            }
        }
        public override void secondaryAttack(PlayerEntity player)
        {
            // Returns at once while the cooldown is running or while specialMode is already true.
            if (this.NextSecondaryAttackTimer > player.ClientTime || this.specialMode)
            {
                return;
            }
            // specialMode is set before the timers and animations. This class never sets it back
            // to false, so the early return above depends on it being cleared elsewhere.
            this.specialMode = true;
            this.NextSecondaryAttackTimer = player.ClientTime + 1000;
            this.NextAttackTimer = player.ClientTime + 1000;
            AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_STAB, true);
            AnimationManager.Instance.PlayTorsoAnimation(player, (int)EN_TORSO_ANIM_IDX.WIN_SHOOT);
            // Each stab adds 3 to PunchPitch, on top of any recoil already present.
            player.PunchPitch += 3;


        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {

            if (!player.OnGround && !isWeightlessness)
            {
                this.spread = 0.435f * this.Accuracy;
            }
            else
            {
                this.spread = 0.02f * this.Accuracy;

            }
            // Any Fov other than 90 takes the baseFire2 path with 135.
            if (player.Fov != 90)
            {
                this.baseFire2(player, 135);
            }
            else
            {
                this.baseFire(player);
            }

            // Every shot postpones the stab by UPMAX_LENGTH2D units of ClientTime, counted from
            // this shot.
            this.NextSecondaryAttackTimer = player.ClientTime + BaseWeapon.UPMAX_LENGTH2D;
            this.fireBullets(player, seed, buttons);
        }


        public override void setFireAnim(PlayerEntity player)
        {
            if (this.ShotsFired > 3)
            {
                AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_SHOOT_WIN, true);
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_SHOOT_WIN2, true);
            }
            // Unlike the view animation, the torso animation is the same for every shot.
            AnimationManager.Instance.PlayTorsoAnimation(player, (int)EN_TORSO_ANIM_IDX.WIN_SHOOT);
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_AUGA3();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            // Fov other than 90 caps speed at 380; normal view allows 535.
            if (player.Fov != 90)
            {
                return 380;
            }
            else
            {
                return 535;
            }
        }
    }
}
