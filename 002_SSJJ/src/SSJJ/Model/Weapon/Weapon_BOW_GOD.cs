/*
 * Implements a charge-and-release bow with a 15-round clip. fire only latches a draw and sets
 * NextAttackTimer 600 ahead. Frame fixes maxChargeTime by race type, runs zoom and charge from the
 * held secondary button, applies any pending mode toggle or deferred shot, and fires the arrow
 * once the button is released. Unlike a zooming bow, in PvE the view stays at 90 while charging.
 * In PvE, secondaryFire also toggles specialMode after a delay, which changes the trail type.
 */
using System;
using UnityEngine;

using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Common;
using SSJJ.Battle;

namespace SSJJ.Model.Weapon
{
    public class Weapon_BOW_GOD:BaseWeapon
    {

        /// <summary>
        /// Static, so every Weapon_BOW_GOD instance shares one zoom flag.
        /// </summary>
        private static bool isFovDown = false;

        /// <summary>
        /// Time over which the zoom moves from 90 to 55 outside PvE.
        /// </summary>
        private float changeFoveTotalTime = 500;
        /// <summary>
        /// maxChargeTime outside PvE; the 3500 value below applies in PvE.
        /// </summary>
        private float changeDameTotalTime = 1000;
        private float changeFreezTotalTime = 3500;
        /// <summary>
        /// Delay between the first press of the secondary button and the start of charging.
        /// </summary>
        private int focusDelayTime = 200;

        /// <summary>
        /// Start of charging: in the future after a press, and the shot time after a release.
        /// </summary>
        private float startAttackTime = 0;
        /// <summary>
        /// Pending specialMode toggle time from secondaryFire; zero means none is pending.
        /// </summary>
        private float changeDelay = 0;
        /// <summary>
        /// Pending deferred-shot time from an early release; zero means none is pending.
        /// </summary>
        private float fireDelay = 0;

        private bool firstCheck = false;


        public Weapon_BOW_GOD()
        {
            WeaponName = "bow_god";

            AttackInterval = 500;
            damage = 135;
            Clip = 15;
            CarryClip = 30;

            MaxClip = 15;
            MaxCarryClip = 30;
            penetration = 3;
            rangeModifier = 0.99f;           
            spreadScaleY = 1;     
            maxChargeTime = changeDameTotalTime;
            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;

            // Whether the bayonet is available is fixed by the race type at the time of
            // construction.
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
        /// Latches the draw only; Frame spends the round and shoots on release.
        /// </summary>
        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;
            ShotsFired++;

            NextAttackTimer = player.ClientTime + 600;
        }

        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            recalMaxChargeTime();
            fovControll(player, cmd);
            delayFrame(player);
            delayFireFrame(player, cmd);

            // With no arrows in the clip, the arrow model on the hand is hidden.
            if (Clip == 0)
                RenderManager.Instance.FirstPerson.CurrentHand.HideJianTou();

            // While the charge animation is still playing, a release waits.
            if (player.ViewAnim == ViewModelAnim.VMANIM_BOW_CHARGE)
                return;

            if ((cmd.Buttons & (int)Buttons.IN_ATTACK2) == 0)
            {

                // On release, ShotsFired is cleared, a round is spent and an empty clip is
                // refilled before shooting. If startAttackTime is still ahead, the button was let
                // go inside the 200 focus delay: idle plays and the shot is queued 100 later.
                // Example: a press at 500 and a release at 600 queue the shot for 700.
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

      

        public override void AddLocalBulletHole(Vector3 end, Vector3 normal)
        {
            BulletHoleManager.Instance.AddClientBulletHole(end, normal, (int)B_TYPE_ITEM.WINDOW);
        }

        public override void AddLocalBulletRail(Vector3 startPos, Vector3 endPos)
        {
            int type = 7;
            if (specialMode)
            {
                type = 8;
            }
            BulletRailManager.Instance.AddBulletRail(startPos, endPos, type, 20, 8, 3000 * 10);
        }

        /// <summary>
        /// Reloads only when the clip is empty and reserve rounds remain; it runs after every
        /// release.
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
        /// Copy is followed by the private timing fields. The static isFovDown is shared and is not
        /// copied.
        /// </summary>
        public override BaseWeapon Clone()
        {
            Weapon_BOW_GOD weapon = new Weapon_BOW_GOD();
            weapon.Copy(this);
            weapon.startAttackTime = startAttackTime;
            weapon.changeDelay = changeDelay;
            weapon.fireDelay = fireDelay;
            weapon.firstCheck = firstCheck;
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            // The player moves slower (380) whenever Fov is not 90.
            if (player.Fov != 90)
                return 380f;
            else
                return 500f;
        }

        /// <summary>
        /// Empty so that the bow's animations come only from Frame and fovControll.
        /// </summary>
        public override void setFireAnim(PlayerEntity player)
        {
           
        }
        public override void startReload(PlayerEntity player)
        {
            
        }

        /// <summary>
        /// With no draw latched, Fov goes back to 90. A press sets startAttackTime 200 ahead, and a
        /// release restores 90. While the button is held, the charge animation follows the draw-end
        /// animation once startAttackTime has passed. Outside PvE, Fov blends from 90 to 55 over
        /// 500: 100 into the blend, p = 0.2 and Fov = (int)83 = 83. In PvE, Fov is held at 90, so
        /// GetMaxSpeed's 380 branch is not reached from here.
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
                if ((player.ViewAnim == ViewModelAnim.VMANIM_BOW_DRAW_END_RAW || player.ViewAnim == ViewModelAnim.VMANIM_BOW_DRAW_END)
                   && player.ClientTime >= startAttackTime)
                {
                    Manager.AnimationManager.Instance.PlayMyAnimation(player, (int)ViewModelAnim.VMANIM_BOW_CHARGE, true);
                }


                float p = (float)(player.ClientTime - startAttackTime) / changeFoveTotalTime;
                if (p > 1)
                {
                    p = 1;
                }
                else if (p < 0)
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


                int raceTYpe = BattleGameManager.Instance.RaceType;
                if (!Rule.isPve(raceTYpe))
                {
                        player.Fov = (int)(90 * (1 - p) + p * 55); 
                }
                else
                {
                    player.Fov = 90; 
                }

            }

        }

        /// <summary>
        /// When the queued time arrives, flips specialMode, clears the queue and updates the hand
        /// through showBingDongJian.
        /// </summary>
        private void delayFrame(PlayerEntity player)
        {

            if (changeDelay <= 0)
                return;

            if (player.ClientTime < changeDelay)
                return;

            changeDelay = 0;
            specialMode = !specialMode;
            RenderManager.Instance.FirstPerson.CurrentHand.showBingDongJian(specialMode);
        }

        /// <summary>
        /// Shoots the deferred arrow; its round was already taken when the button was released.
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
        /// Refused during a draw, with an empty clip, with a toggle pending, or before
        /// NextSecondaryAttackTimer.
        /// </summary>
        public override bool canSecondaryFire(int time)
        {
            if (ShotsFired >= 1)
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
        /// PvE only. Both attack timers move 1000 ahead, and the toggle is queued 340 later for
        /// delayFrame.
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

       

        /// <summary>
        /// Evaluated once, on the first Frame: 3500 in PvE and 1000 elsewhere.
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
        /// Charge counts from NextAttackTimer, which is draw time plus 600. A PvE draw at 0 with
        /// maxChargeTime 3500 is done from 4100 on.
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
