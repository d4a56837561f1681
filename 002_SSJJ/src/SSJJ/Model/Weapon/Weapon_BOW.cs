/*
 * Implements a charge-and-release bow. fire only latches a draw (ShotsFired = 1) and delays the
 * next attack by 600. The arrow leaves in Frame once the secondary button is up and the charge
 * animation is no longer playing. Each Frame first fixes maxChargeTime for the race type, then
 * drives zoom and charge from the held secondary button. It then applies a pending specialMode
 * toggle and a pending delayed shot, and finally handles the release. In PvE, secondaryFire
 * toggles specialMode after a delay, which changes the arrow trail type. Auto-fire and the bayonet
 * are also enabled only in PvE.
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
    public class Weapon_BOW : BaseWeapon
    {

        /// <summary>
        /// Time for the zoom to go from 90 to 55 once charging starts.
        /// </summary>
        private float changeFoveTotalTime = 500;
        /// <summary>
        /// Charge time outside PvE; changeFreezTotalTime is used in PvE.
        /// </summary>
        private int changeDameTotalTime = 1000;
        private int changeFreezTotalTime = 3500;

        /// <summary>
        /// Wait after the secondary button is first pressed before zoom and charge begin.
        /// </summary>
        private float focusDelayTime = 200;

        /// <summary>
        /// Charge start time: set in the future when the button is pressed and set to the shot time
        /// on release.
        /// </summary>
        private float startAttackTime = 0;
        /// <summary>
        /// Time at which the specialMode toggle queued by secondaryFire takes effect; zero when
        /// none is pending.
        /// </summary>
        private float changeDelay = 0;
        /// <summary>
        /// Time of a shot deferred by a release that came before startAttackTime; zero when none is
        /// pending.
        /// </summary>
        private float fireDelay = 0;

        private bool firstCheck = false;

        public Weapon_BOW()
        {
            WeaponName = "bow";
            AttackInterval = 500;
            damage = 135;
            Clip = 12;
            CarryClip = 24;
            MaxClip = 12;
            MaxCarryClip = 24;

            penetration = 3;
            rangeModifier = 0.99f;
            spreadScaleY = 1;
   
            maxChargeTime = changeDameTotalTime;
            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;

            if (Rule.isPve(BattleGameManager.Instance.RaceType))
                HasBayonet = true;
            else
                HasBayonet = false;
        }

        public override bool CanAutoFire()
        {
            if (Rule.isPve(BattleGameManager.Instance.RaceType))
                return true;

            return false;
        }

        /// <summary>
        /// Only starts a draw; the clip change and the arrow happen on release in Frame.
        /// </summary>
        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;
            ShotsFired++;

            NextAttackTimer = player.ClientTime + 600;
        }

        public override bool CanReload()
        {
            return false;
        }

        /// <summary>
        /// Static, so one zoom flag is shared by every Weapon_BOW instance, clones included.
        /// </summary>
        private static bool isFovDown = false;

        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            recalMaxChargeTime();
            fovControll(player, cmd);
            delayFrame(player);
            delayFireFrame(player,cmd);

            // An empty clip hides the arrow on the first-person hand.
            if (Clip == 0)
                RenderManager.Instance.FirstPerson.CurrentHand.HideJianTou();
            
            // Release is not handled while the charge animation plays.
            if (player.ViewAnim == ViewModelAnim.VMANIM_BOW_CHARGE)
                return;

            if ((cmd.Buttons & (int)Buttons.IN_ATTACK2) == 0)
            {
                

                // On release, a round is spent and an empty clip is reloaded before the shot. A
                // release after startAttackTime fires at once. A release during the focus delay
                // only shows idle and queues the shot 100 later for delayFireFrame. Example: press
                // at 1000 sets startAttackTime to 1200, so a release at 1100 queues the shot for
                // 1200.
                if (ShotsFired >= 1)
                {
                    ShotsFired = 0;
                    descreseClip(player);//减玩家弹夹
                    checkReloadLogic(player);
                    if (player.ClientTime >= startAttackTime)
                    {
                        Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_BOW_ATTACK_END_CHARGE, true);
                    }
                    else
                    {
                        Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_BOW_IDLE, true);
                        fireDelay = player.ClientTime + 100;
                        return;
                    }

                    startAttackTime = player.ClientTime;
                    NextAttackTimer = player.ClientTime + 600;
                    fireBullets(player, cmd.Seq, cmd.Buttons);
                }
            }
           
        }

        /// <summary>
        /// Called after each release; it reloads only when the clip is empty and reserve rounds
        /// remain.
        /// </summary>
        public override void checkReloadLogic(PlayerEntity player)
        {
            if (Clip == 0 && CarryClip > 0)
            {
                reloadClip(player);
            }
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 0;
        }

        public override bool canFire(int time)
        {
            if (ShotsFired >= 1)
                return false;
            return base.canFire(time);
        }

        /// <summary>
        /// The private timers are copied by hand after Copy. isFovDown is static, so it is not per
        /// instance.
        /// </summary>
        public override BaseWeapon Clone()
        {
            Weapon_BOW weapon = new Weapon_BOW();
            weapon.Copy(this);
            weapon.startAttackTime = startAttackTime;
            weapon.changeDelay = changeDelay;
            weapon.fireDelay = fireDelay;
            weapon.firstCheck = firstCheck;
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            if (player.Fov != 90)
                return 380;
            else
                return 500;
        }

        /// <summary>
        /// These empty overrides leave the bow's animations to Frame and fovControll.
        /// </summary>
        public override void setFireAnim(PlayerEntity player)
        {

            

        }
        public override void startReload(PlayerEntity player)
        {
          

        }

        /// <summary>
        /// With no draw latched, the zoom resets. A new press sets startAttackTime 200 ahead, and a
        /// release restores Fov 90. While the button is held, the charge animation starts after the
        /// draw-end animation once startAttackTime has passed, and Fov moves linearly toward 55.
        /// For example, 250 after startAttackTime, p = 0.5 and Fov = (int)72.5 = 72.
        /// </summary>
        private void fovControll(PlayerEntity player, UserCmd cmd)
        {
            if (ShotsFired < 1)
            {
                isFovDown = false;
                player.Fov = 90;
                return;
            }

            int controllSignal = cmd.Buttons & (int)Buttons.IN_ATTACK2;
            if (!isFovDown && controllSignal > 0)
            {
                isFovDown = true;

                startAttackTime = player.ClientTime + focusDelayTime;

            }

            if (isFovDown && controllSignal == 0)
            {
                isFovDown = false;
                player.Fov = 90;
                return;
            }

            
            if (isFovDown)
            {
                if( (player.ViewAnim == ViewModelAnim.VMANIM_BOW_DRAW_END_RAW || player.ViewAnim == ViewModelAnim.VMANIM_BOW_DRAW_END )
                   && player.ClientTime >= startAttackTime)
                {
                    Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_BOW_CHARGE, true);
                }
                

                float p = (float)(player.ClientTime - startAttackTime) / changeFoveTotalTime;
                if (p > 1)
                {
                    p = 1;
                }
                else if(p<0)
                {
                    p = 0;
                }

                float p2 = (float)(player.ClientTime - startAttackTime) / changeDameTotalTime;
                if (p2 > 1)
                {
                    p2 = 1;
                }
                else if (p2 < 0)
                {
                    p2 = 0;
                }

                player.Fov = (int)(90 * (1 - p) + p * 55);
            }
      
        }

        /// <summary>
        /// Applies the toggle queued by secondaryFire once its time arrives, clears it, and passes
        /// the new specialMode to the hand through showBingDongJian.
        /// </summary>
        private void delayFrame(PlayerEntity player)
        {

            if (changeDelay <= 0)
                return;

            if(player.ClientTime < changeDelay)
                return;

            changeDelay = 0;
            specialMode = !specialMode;
            RenderManager.Instance.FirstPerson.CurrentHand.showBingDongJian(specialMode);
        }

        /// <summary>
        /// Fires the shot deferred by an early release. The clip was already decreased at release,
        /// so no round is taken here.
        /// </summary>
        private void delayFireFrame(PlayerEntity player, UserCmd cmd)
        {
            if (fireDelay <= 0)
                return;

            if (player.ClientTime < fireDelay)
                return;

            fireDelay = 0;
            startAttackTime = player.ClientTime;
            fireBullets(player, cmd.Seq, cmd.Buttons);
        }

        /// <summary>
        /// Blocked during a draw, with an empty clip, while a toggle is pending, or before
        /// NextSecondaryAttackTimer.
        /// </summary>
        public override bool canSecondaryFire(int time)
        {
            if ( ShotsFired >= 1)
            {
                return false;
            }
            else if (Clip == 0)
            {
                return false;
            }
            else if (changeDelay > 0)
            {
                return false;
            }
            else if (time < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Outside PvE this does nothing. Otherwise it locks both attacks for 1000 and queues the
        /// specialMode toggle 340 later for delayFrame.
        /// </summary>
        public override void secondaryFire(PlayerEntity player, int seed, int buttons)
        {
            int raceTYpe = BattleGameManager.Instance.RaceType;
            if (!Rule.isPve(raceTYpe))
                return;
            NextSecondaryAttackTimer = player.ClientTime + 1000;
            NextAttackTimer = NextSecondaryAttackTimer;
            changeDelay = player.ClientTime + 340;
            Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_BOW_JIAN_BA_ZI, true);
        }

        

        public override void setSecoundaryFireAnim(PlayerEntity player)
        {
        }

        /// <summary>
        /// specialMode selects trail type 8 instead of 7.
        /// </summary>
        public override void AddLocalBulletRail( Vector3 startPos, Vector3 endPos)
        {
            int type = 7;
            if (specialMode)
            {
                type = 8;
            }
            BulletRailManager.Instance.AddBulletRail(startPos, endPos, type, 20, 8, 3000 * 10);
        }

        public override void AddLocalBulletHole(Vector3 end, Vector3 normal)
        {
            BulletHoleManager.Instance.AddClientBulletHole(end, normal, (int)B_TYPE_ITEM.WINDOW);
        }

       
        /// <summary>
        /// Runs on the first Frame, choosing 3500 in PvE and 1000 otherwise. Clone copies
        /// firstCheck, so a clone does not redo the choice.
        /// </summary>
        private void recalMaxChargeTime()
        {
            if (firstCheck)
                return;
            firstCheck = true;
            int race = BattleGameManager.Instance.RaceType;
            if (Rule.isPve(race))//是pve
            {
                maxChargeTime = changeFreezTotalTime;
            }
            else
            {
                maxChargeTime = changeDameTotalTime;
            }
        }

        /// <summary>
        /// NextAttackTimer is the draw time plus 600. A draw at 0 with maxChargeTime 1000 counts as
        /// done from 1600 on.
        /// </summary>
        public override bool IsChargeDone(PlayerEntity player)
        {
            if (ShotsFired >= 1)
            {
                float time = player.ClientTime - NextAttackTimer;
                return (maxChargeTime <= time);
            }
            else
            {
                return false;
            }
        }

    }
}
