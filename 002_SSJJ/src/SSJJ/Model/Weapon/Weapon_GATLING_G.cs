/*
 * Implements a spin-up weapon whose firing is gated by a static phase machine that Frame advances
 * on each call: idle, spinning up (startReady until readyEndTime), ready, and spinning down
 * (startUnReady until unreadyEndTime). Holding bit 64 of the command buttons, or having
 * specialMode toggled on by secondaryAttack, starts the spin-up, and canFire passes only once
 * ready is set. A release longer than STARTUNREADYTIME with specialMode off starts the spin-down,
 * and a reload wipes every phase. The phase fields are static, so every instance and clone of the
 * class shares them.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Common;
using SSJJ.Manager;
namespace SSJJ.Model.Weapon
{
	public class Weapon_GATLING_G : BaseWeapon
	{

        /// <summary>
        /// In ClientTime units, a release at 10000 arms unReadyTime at 12000, and spin-down starts
        /// on the first frame after that.
        /// </summary>
        public const int STARTUNREADYTIME = 2000; //等待2秒

        /// <summary>
        /// 从特殊模式转换到普通模式。
        /// </summary>
        private static bool startReady = false;
        /// <summary>
        /// 正常模式中装填好子弹
        /// </summary>
        public static bool ready = false;
        /// <summary>
        /// 开始变为正常模式的开始时间；
        /// </summary>
        private static float readyEndTime = 0f;
        /// <summary>
        /// 开始时变为特殊模式的结束时间。
        /// </summary>
        private static float unreadyEndTime = 0f;
        /// <summary>
        /// 正常模式中是否开始变为特殊模式的标志位
        /// </summary>
        private static bool startUnReady = false;
        /// <summary>
        /// 按键后立即放开的话使用此计数器，进行等待
        /// </summary>
        private static int unReadyTime = 0;

		public Weapon_GATLING_G()
		{
			WeaponName = "gatling_g";
			AttackInterval = 75;
			NextAttackTimer = 0;
			damage = 30;
			Clip = 250;
			CarryClip = 250;
			MaxClip = 250;
			MaxCarryClip = 250;
			penetration = 2;
			rangeModifier = 0.96f;
			spreadScaleY = 1;
			accuracyDivisor = 175;
			accuracyOffset = 0.5f;
			maxInaccuracy = 125 * 0.01f;
			Type = 1;
		}

        #region 武器方法

        //初始变量值为false
        private void initGatling() 
        {
            //init SpecialMode
            specialMode = false;
            //init ready
            startReady = false;
            ready = false;
            readyEndTime = 0;
            //init to SpecialMode
            startUnReady = false;
            unReadyTime = 0;
            unreadyEndTime = 0;
        }
        /// <summary>
        /// Runs base.init, then returns every phase to idle and turns specialMode off, so a fresh
        /// weapon must spin up again before canFire allows a shot.
        /// </summary>
        public override void init()
        {
            base.init();
            initGatling();
        }

        /// <summary>
        /// Besides turning specialMode off, this clears the gun animator's Ready bool and
        /// hasStartReady when a hand exists. Frame uses that bool to skip the spin-up, so clearing
        /// it forces the full ready animation next time.
        /// </summary>
        public override void reloadClip(PlayerEntity player)
        {
            base.reloadClip(player);
            specialMode = false;

            if (RenderManager.Instance.FirstPerson.CurrentHand != null)
            {
                if (RenderManager.Instance.FirstPerson.CurrentHand.gunAnimator != null)
                    RenderManager.Instance.FirstPerson.CurrentHand.gunAnimator.SetBool("Ready", false);
                RenderManager.Instance.FirstPerson.CurrentHand.hasStartReady = false;
            }
           
        }

        /// <summary>
        /// 是否能够开火
        /// </summary>
        /// <param name="ClientTime"></param>
        /// <returns></returns>
        public override bool canFire(int ClientTime)
        {
            // Gates are checked in order: spin-up complete, NextAttackTimer reached, and Clip
            // above zero.
            if (!ready)
            {
                return false;
            }
            else if (ClientTime < NextAttackTimer)
            {
                return false;
            }
            else if (Clip <= 0)
            {
                return false;
            }

            return true;
        }

        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            base.Frame(player, cmd);

            //添加一个装填判断，如果处于装填状态，则当前动作马上停止，进入等待状态
            if (isStartReload)
            {
                // A reload drops every phase back to idle and ends the frame, so canFire stays
                // false until Frame sets ready again after the reload.
                if (startReady || ready || startUnReady)
                {
                    startReady = false;
                    ready = false;
                    readyEndTime = 0;
                    startUnReady = false;
                    unReadyTime = 0;
                    unreadyEndTime = 0;
                }
                return;
            }

            //动作进队列时、正在进行特殊模式动作。
            if (ready || startUnReady)
            {

                // A GATLING_SPECIAL_FIRE2 view animation that would finish within this frame
                // (timer minus FrameInterval at or below zero) is replaced by
                // GATLING_SPECIAL_FIRE, which keeps a firing animation running.
                if (player.ViewAnim == GameConst.GATLING_SPECIAL_FIRE2)
                {
                    if (player.ViewAnimationTimer - cmd.FrameInterval <= 0)
                    {
                        AnimationManager.Instance.PlayMyAnimation(player, GameConst.GATLING_SPECIAL_FIRE, true);
                    }
                }

                //正在进行特殊模式回到正常模式的动作
                if (startUnReady)
                {
                    // Spin-down finishes when ClientTime reaches unreadyEndTime, and view and
                    // torso then go back to GATLING_NORMAL_IDLE.
                    if (player.ClientTime >= unreadyEndTime)
                    {
                        startUnReady = false;

                        AnimationManager.Instance.PlayMyAnimation(player, GameConst.GATLING_NORMAL_IDLE, true);
                        AnimationManager.Instance.PlayTorsoAnimation(player, GameConst.GATLING_NORMAL_IDLE);
                    }
                }
                else
                {
                    // With bit 64 clear, the first such frame arms unReadyTime at now +
                    // STARTUNREADYTIME, and later frames wait for ClientTime to pass it. While
                    // specialMode is on, the wait does not lead to a spin-down.
                    if ((cmd.Buttons & 64) == 0)
                    {
                        if (unReadyTime == 0)
                        {
                            //按键松开后开始计时
                            unReadyTime = player.ClientTime + STARTUNREADYTIME;
                        }
                        else
                        {
                            //按键松开时间大于2秒则进行该程序
                            if (player.ClientTime > unReadyTime && !specialMode)
                            {
                                //变更状态，保持动作，直至回到普通状态动作
                                startUnReady = true;
                                // Clearing ready blocks canFire immediately, while the
                                // GATLING_SPECIAL_UNREADY animation still has its whole duration
                                // to play before idle.
                                ready = false;
                                unReadyTime = 0;
                                //动画时间
                                float duration = AnimationManager.Instance.GetViewAnimDuration(player, GameConst.GATLING_SPECIAL_UNREADY);

                                unreadyEndTime = player.ClientTime + duration;
                                AnimationManager.Instance.PlayMyAnimation(player, GameConst.GATLING_SPECIAL_UNREADY, true);
                            }
                        }
                    }
                    else
                    {
                        //如果计时器不为0且为REAL状态（正常模式）
                        if (unReadyTime > 0)
                        {
                            // Holding the button again cancels a pending spin-down, and the full
                            // wait restarts from the next release.
                            unReadyTime = 0;
                        }
                    }
                }

            }
            else
            {
                //从动作队列中退出，开始进行ready动作

                //进行到Ready状态
                if (startReady)
                {
                    // Only when readyEndTime is reached does ready become true, which enables
                    // canFire and the slower GetMaxSpeed.
                    if (player.ClientTime >= readyEndTime)
                    {
                        startReady = false;
                        ready = true;
                        AnimationManager.Instance.PlayMyAnimation(player, GameConst.GATLING_SPECIAL_FIRE, true);
                    }
                }
                else
                {
                    //准备进入Ready状态或者处于特殊模式
                    if ((cmd.Buttons & 64)>0 || specialMode)
                    {
                        // With no first-person hand or gun animator, the method returns without
                        // starting a spin-up.
                        if (RenderManager.Instance.FirstPerson.CurrentHand == null ||
                            RenderManager.Instance.FirstPerson.CurrentHand.gunAnimator == null)
                            return;

                        // An animator already flagged Ready makes the weapon ready at once with no
                        // animation. Otherwise readyEndTime is now plus the GATLING_SPECIAL_READY
                        // duration, e.g. 3000 + 800 = 3800.
                        if (RenderManager.Instance.FirstPerson.CurrentHand.gunAnimator.GetBool("Ready"))
                        {
                            ready = true;
                        }
                        else
                        {
                            ready = false;
                            //动画时间
                            float duration = AnimationManager.Instance.GetViewAnimDuration(player, GameConst.GATLING_SPECIAL_READY);

                            readyEndTime = player.ClientTime + duration;

                            //将状态变更为ready状态，开始播放ready动作
                            startReady = true;
                            AnimationManager.Instance.PlayMyAnimation(player, GameConst.GATLING_SPECIAL_READY, true);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 切换到Ready状态 
        /// </summary>
        /// <param name="player"></param>
        public override void secondaryAttack(PlayerEntity player)
        {
            //根据计时器判断是否能进行该操作
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;

            // Toggles specialMode at most once per UPMAX_LENGTH2D of client time. While it is on,
            // Frame spins up without the button and never spins down.
            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;

            specialMode = !specialMode;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Airborne recoil uses larger arguments and 6 rather than 11 as the last one. The
            // standing and crouched branches pass identical arguments, and running differs from
            // them only in 1.5 versus 1.4.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.8f, 0.05f, 0.2f, 0.01f, 1.5f, 0.7f, 11);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.5f, 0.2f, 2.2f, 1.5f, 6);
            }
            else if (player.DuckState == PlayerEntity.STATE_NORMAL)
            {
                baseKickBack(player, seed, 0.8f, 0.05f, 0.2f, 0.01f, 1.4f, 0.7f, 11);
            }
            else
            {
                baseKickBack(player, seed, 0.8f, 0.05f, 0.2f, 0.01f, 1.4f, 0.7f, 11);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Spread scales directly with Accuracy, e.g. Accuracy 0.5 gives 0.2175 airborne and
            // 0.02 on the ground or when weightless.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 0.435f * Accuracy;
            }
            else
            {
                spread = 0.04f * Accuracy;
            }
            baseFire(player);
            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            // Static phase fields are not per instance, so the clone shares the original's spin
            // phase.
            BaseWeapon bw = new Weapon_GATLING_G();
            bw.Copy(this);

            return bw;
        }

        #endregion
        public override float GetMaxSpeed(PlayerEntity player)
        {
            // Reads only the shared ready flag: 360 while ready, 430 otherwise, including during
            // spin-up and spin-down.
            if (ready)
            {
                return 360;
            }
            return 430;
        }
	}
}
