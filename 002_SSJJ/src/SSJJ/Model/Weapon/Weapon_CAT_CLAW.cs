/*
 * Defines a melee claw weapon. fire only calls fireBullets, with no clip or spread handling.
 * setFireAnim and setSecoundaryFireAnim play the animations and start claw effects on the
 * first-person hand. setOtherFireAnim chains a special follow-up attack at the start of the
 * slash-slash-end animation. A hit lengthens the cooldown through postFire and
 * postSecondaryAttack. canFire and canSecondaryFire check only their timers.
 */
using SSJJ.Battle;
using SSJJ.Common;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Utility;
using System;
using UnityEngine;


namespace SSJJ.Model.Weapon
{
    public class Weapon_CAT_CLAW : BaseWeapon
    {
        public Weapon_CAT_CLAW()
        {
            WeaponName = "cat_claw";
            AttackInterval = 1000;
            damage = 20;
            Type = 2;
            // Slash and stab timing values; the stab pairs are longer, at 1100 against 630.
            slashSlashTime = 630;
            slashStabTime = 630;
            stabSlashTime = 1100;
            stabStabTime = 1100;
            delayAttackSlashTime = UPMAX_LENGTH2D;
            delayAttackStabTime = 700;

            
        }

        public override void AddLocalBulletHole(Vector3 end, Vector3 normal)
        {
            BulletHoleManager.Instance.AddClientBulletHole(end, normal, (int)B_TYPE_ITEM.UNKNOW);
        }

        public override bool hasMuzzleFlash()
        {
            return false;
        }

        public override void fire(PlayerEntity player, int seed, int buttons,bool isWeightlessness)
        {
            fireBullets(player, seed, buttons);
        }


        /// <summary>
        /// The follow-up runs only when no melee attack is in progress and the slash-slash-end
        /// animation's duration minus ViewAnimationTimer is under 50. For example, a duration of
        /// 600 with a timer of 570 gives 30, so it runs.
        /// </summary>
        public override void setOtherFireAnim(PlayerEntity player)
        {
            if (!meleeStartAttack)
            {
                if (player.ViewAnim == ViewModelAnim.VMANIM_CATCLAW_SLASH_SLASH_END)
                {
                    float time = Manager.AnimationManager.Instance.GetViewAnimDuration(player, (int)ViewModelAnim.VMANIM_CATCLAW_SLASH_SLASH_END);
                    if (time - player.ViewAnimationTimer < 50)
                    {
                        // specialMode is true only for the leftAttack call, so code inside that
                        // call that reads specialMode takes the special path, and later attacks do
                        // not.
                        specialMode = true;
                        leftAttack(player);
                        specialMode = false;
                    }
                }
            }
        }

        public override void setSecoundaryFireAnim(PlayerEntity player)
        {
            Manager.AnimationManager.Instance.PlayTorsoAnimation(player, (int)PlayerAnim.PANIM_KNIFE_ATTACK);
            Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_CATCLAW_IDLE, true);
 
            // The double-claw effect is queued through Loom with a 0.5 argument instead of playing
            // at once.
            if (RenderManager.Instance.FirstPerson.CurrentHand != null)
            {
                Utility.Loom.QueueOnMainThread(new Action(() =>
                {
                    RenderManager.Instance.FirstPerson.CurrentHand.PlayCatClawEffect("double");
                }), 0.5f);
            }
        }

        public override void setFireAnim(PlayerEntity player)
        {
            // Special mode plays the slash-stab ending with the right effect queued through Loom
            // at 0.15. The normal attack plays the stab-slash ending and starts the left effect
            // immediately.
            if (specialMode)
            {
                Manager.AnimationManager.Instance.PlayTorsoAnimation(player, (int)PlayerAnim.PANIM_KNIFE_SWING);
                Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_CATCLAW_SLASH_STAB_END, true);
                if (RenderManager.Instance.FirstPerson.CurrentHand != null)
                {
                    Utility.Loom.QueueOnMainThread(new Action(() =>
                    {
                        RenderManager.Instance.FirstPerson.CurrentHand.PlayCatClawEffect("right");
                    }), 0.15f);
                }
                
            }
            else
            {
                Manager.AnimationManager.Instance.PlayTorsoAnimation(player, (int)PlayerAnim.PANIM_KNIFE_SWING);
                Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_CATCLAW_STAB_SLASH_END, true);
                if (RenderManager.Instance.FirstPerson.CurrentHand != null)
                    RenderManager.Instance.FirstPerson.CurrentHand.PlayCatClawEffect("left");
            }
        }


        /// <summary>
        /// A hit pushes the next primary attack back by 50. Clearing hitPlayer makes the penalty
        /// apply once per hit.
        /// </summary>
        public override void postFire()
        {
            if (hitPlayer)
            {
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }

        /// <summary>
        /// A secondary hit delays both attack timers by 100.
        /// </summary>
        public override void postSecondaryAttack()
        {
            if (hitPlayer)
            {
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        /// <summary>
        /// Only the timer is checked, with no ammo or ShotsFired condition.
        /// </summary>
        public override bool canFire(int clientTime)
        {
            if (clientTime < NextAttackTimer)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Reach is 130 for both buttons.
        /// </summary>
        public override int shotDistance(int buttons)
        {
            if ((buttons & (int)Buttons.IN_ATTACK2) > 0)
            {
                return 130;
            }
            else
            {
                return 130;
            }
        }


        public override bool canSecondaryFire(int clientTime)
        {
            if (clientTime < NextSecondaryAttackTimer)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 640;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_CAT_CLAW();
            weapon.Copy(this);
            return weapon;
        }
    }
}
