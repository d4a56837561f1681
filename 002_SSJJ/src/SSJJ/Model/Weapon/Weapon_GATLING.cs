using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
    public class Weapon_GATLING : BaseWeapon
    {
        /// <summary>
        /// Milliseconds the trigger must stay released while ready before the spin-down starts.
        /// </summary>
        const int STARTUNREADYTIME = 2000;

        /// <summary>
        /// Because these fields are static, every Weapon_GATLING instance shares one spin-up state,
        /// including clones made by Clone. Copy does not give a clone state of its own.
        /// </summary>
        static bool startReady = false;
        static bool ready = false;
        static float readyEndTime = 0;
        static float unreadyEndTime = 0;
        static bool startUnReady = false;
        /// <summary>
        /// A value of 0 means no spin-down countdown is running. Any other value is the ClientTime
        /// at which the countdown ends.
        /// </summary>
        static int unReadyTime = 0;
        public Weapon_GATLING()
        {
            WeaponName = "gatling";
            AttackInterval = 75;
            NextAttackTimer = 0;
            damage = 30;

            Clip = 200;
            CarryClip = 200;
            MaxClip = 200;
            MaxCarryClip = 200;
            penetration = 2;
            rangeModifier = 0.96f;
            spreadScaleY = 1f;
            accuracyDivisor = 175;
            accuracyOffset = 0.5f;
            maxInaccuracy = 1.25f;

            Type = WEAPON_RIFLE;
        }

        void initGatling()
        {
            specialMode = false;
            startReady = false;
            ready = false;
            readyEndTime = 0;
            startUnReady = false;
            unReadyTime = 0;
            unreadyEndTime = 0;
        }

        public override void init()
        {
            base.init();
            initGatling();
        }

        public override void reloadClip(PlayerEntity player)
        {
            base.reloadClip(player);
            specialMode = false;
        }

        public override bool canFire(int clientTime)
        {
            // Firing needs the spin-up to be finished, the attack timer to have passed, and at
            // least one round in the clip.
            if (!ready)
            {
                return false;
            }
            else if (clientTime < NextAttackTimer)
            {
                return false;
            }
            else if (!(Clip > 0))
            {
                return false;
            }
            else
                return true;
        }

        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            base.Frame(player, cmd);
            if (isStartReload)
            {
                // A reload drops any spin-up, ready or spin-down phase back to idle and returns
                // before the rest of the state machine runs. specialMode is left as it is here.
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

            if (ready || startUnReady)
            {
                // When the one-shot VIEW_FIRE1 would finish within this frame's interval, the
                // looping VIEW_FIRE2 takes over so the barrel animation keeps going.
                if (player.ViewAnim == VIEW_FIRE1 && (player.ViewAnimationTimer - cmd.FrameInterval) <= 0f)
                {
                    AnimationManager.Instance.PlayMyAnimation(player, VIEW_FIRE2, true);
                }

                // While spinning down, input is ignored until unreadyEndTime. Then the exit
                // animations play, and with every flag now false the next Frame call is back in
                // the idle branch.
                if (startUnReady)
                {
                    if (player.ClientTime >= unreadyEndTime)
                    {
                        startUnReady = false;

                        AnimationManager.Instance.PlayMyAnimation(player, VIEW_EXIT1, true);
                        AnimationManager.Instance.PlayTorsoAnimation(player, TORSO_EXIT1);
                    }
                }
                else
                {
                    if ((cmd.Buttons & BUTTON_ATTACK1) == 0)
                    {
                        // The first frame without attack-1 arms the countdown. For example, a
                        // release at 10000 sets unReadyTime to 12000, and the spin-down starts on
                        // the first frame after that.
                        if (unReadyTime == 0)
                        {
                            unReadyTime = player.ClientTime + STARTUNREADYTIME;
                        }
                        else
                        {
                            // specialMode stops the spin-down, so the gun stays ready with the
                            // trigger released.
                            if (player.ClientTime > unReadyTime && !specialMode)
                            {
                                startUnReady = true;
                                ready = false;
                                unReadyTime = 0;
                                float totalTime = AnimationManager.Instance.GetViewAnimDuration(player,VIEW_FIRE3);
                                unreadyEndTime = player.ClientTime + totalTime ;

                                AnimationManager.Instance.PlayMyAnimation(player, VIEW_FIRE3, true);
                            }
                        }
                    }
                    else
                    {
                        // Pressing attack-1 again cancels any running countdown, so the next
                        // release starts a fresh 2 seconds.
                        if (unReadyTime > 0)
                        {
                            unReadyTime = 0;
                        }
                    }
                }

                return;
            }

            if(startReady)
            {
                // Shots stay blocked until the full spin-up animation has played.
                if (player.ClientTime >= readyEndTime)
                {
                    startReady = false;
                    ready = true;
                    
                    AnimationManager.Instance.PlayMyAnimation(player, VIEW_FIRE2, true);
                }
            }
            else
            {
                // The spin-up starts either from attack-1 or from specialMode alone, so toggling
                // specialMode also spins the gun up without firing.
                if ((cmd.Buttons & BUTTON_ATTACK1) > 0 || specialMode)
                {
                    float totalTime = AnimationManager.Instance.GetViewAnimDuration(player, VIEW_READY2Time2);
                    readyEndTime = player.ClientTime + totalTime ;
                    startReady = true;
                    AnimationManager.Instance.PlayMyAnimation(player, VIEW_READY2Time2, true);
                }
            }
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;
            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D;
            // This flips the mode that keeps the barrels spinning. The change takes effect through
            // Frame, not here.
            specialMode = !specialMode;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.8f, 0.05f, 0.2f, 0.01f, 1.5f, 0.7f, 11);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.5f, 0.2f, 2.2f, 1.5f, 6);
            }
            else if (player.DuckState == DUCKSTATE_STAND)
            {
                baseKickBack(player, seed, 0.8f, 0.05f, 0.2f, 0.01f, 1.5f, 0.7f, 11);
            }
            else
            {
                baseKickBack(player, seed, 0.8f, 0.05f, 0.2f, 0.01f, 1.5f, 0.7f, 11);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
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
            var w = new Weapon_GATLING();
            w.Copy(this);
            return w;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            // The player moves slower only while fully spun up. Spin-up and spin-down both allow
            // the faster speed.
            if (ready)
                return 360;
            else
                return 430;
        }
    }
}
