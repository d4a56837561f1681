/*
 * Advances a predicted player's three animation channels (legs, torso and view) by one step of
 * elapsed time. When a channel's timer has run out, it swaps that channel's current animation id
 * for a follow-up id through the AnimationManager singleton. controlAnimation is the entry point:
 * for each channel, in the order legs, torso, view, it subtracts the duration, clamps the timer at
 * zero, then calls that channel's sequencer. Each sequencer does nothing while its timer is still
 * positive, so a follow-up only starts once the running animation's time is used up.
 */
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Animation
{
    public class AnimPredicator
    {
        /// <summary>
        /// 第三人称动作动画表现调度器
        /// </summary>
        /// <param name="cmd">用户命令</param>
        /// <param name="predictPlayer">预测Player</param>
        /// <param name="duration">时间</param>
        /// <param name="currentTime">服务器时间</param>
        public static void controlAnimation(UserCmd cmd,
            PlayerEntity predictPlayer, uint duration, uint currentTime)
        {
            // 播放下半身的动作
            predictPlayer.LegsAnimationTimer -= (int)duration;
            if (predictPlayer.LegsAnimationTimer < 0f)
                predictPlayer.LegsAnimationTimer = 0f;
            // Sequencing runs after the clamp, so it sees the timer already updated for this step.
            legsSequencing(predictPlayer, currentTime);
            // 播放上身的动作
            predictPlayer.TorsoAnimationTimer -= (int)duration;
            if (predictPlayer.TorsoAnimationTimer < 0f)
                predictPlayer.TorsoAnimationTimer = 0f;
            torsoSequencing(cmd, predictPlayer, currentTime);
            // 播放视角的动作
            predictPlayer.ViewAnimationTimer -= (int)duration;
            if (predictPlayer.ViewAnimationTimer < 0f)
                predictPlayer.ViewAnimationTimer = 0f;
            viewSequencing(predictPlayer, currentTime);
        }

        /// <summary>
        /// 下半身调度器
        /// </summary>
        /// <param name="predictPlayer"></param>
        /// <param name="currentTime"></param>
        private static void legsSequencing(PlayerEntity predictPlayer, uint currentTime)
        {
            int legsAnim = predictPlayer.LegsAnim;
            // A positive timer means the current legs animation still owns the channel; a
            // follow-up is chosen only once the timer is exactly 0.
            if (predictPlayer.LegsAnimationTimer > 0f)
                return;

            // Only ids 6, 27 and 67 are followed by 7; any other legs id is left as it is.
            switch (legsAnim)
            {
                case 6:
                case 27:
                case 67:
                    AnimationManager.Instance.PlayLegsAnimation(predictPlayer, 7);
                    break;
            }
        }

        /// <summary>
        /// 上半身调度器
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="predictPlayer"></param>
        /// <param name="currentTime"></param>
        private static void torsoSequencing(UserCmd cmd, PlayerEntity predictPlayer, uint currentTime)
        {
            int torsoAnim = predictPlayer.TorsoAnim;
            if (predictPlayer.TorsoAnimationTimer > 0f)
                return;

            // Id 21 is followed by 22, and every other torso id, listed or not, is followed by 13,
            // because the listed cases and the default make the same call. So a timed-out torso
            // channel always gets a Play call, even when it already holds 13.
            switch (torsoAnim)
            {
                case 15:
                case 16:
                case 17:
                case 18:
                case 20:
                case 28:
                case 29:
                    AnimationManager.Instance.PlayTorsoAnimation(predictPlayer, 13);
                    break;
                case 21:
                    AnimationManager.Instance.PlayTorsoAnimation(predictPlayer, 22);
                    break;
                default:
                    AnimationManager.Instance.PlayTorsoAnimation(predictPlayer, 13);
                    break;
            }
        }

        /// <summary>
        /// 每帧播放视角动作
        /// </summary>
        public static void viewSequencing(PlayerEntity predictPlayer, uint currentTime)
        {
            // Public, unlike the legs and torso sequencers, so it can be called without the timer
            // update in controlAnimation; it still returns early while ViewAnimationTimer is
            // positive.
            int viewAnim = predictPlayer.ViewAnim;
            if (predictPlayer.ViewAnimationTimer > 0f)
                return;

            switch (viewAnim)
            {
                // The ids in this group, and any id not named in the switch, keep their current
                // view animation.
                case 19:
                case 22:
                case 24:
                case 26:
                case 27:
                case 34:
                case 39:
                case 42:
                case 43:
                case 45:
                    break;
                // Each remaining case maps to one follow-up id; for example, 15, 17, 29 and 38 all
                // lead to 18. The same true flag is passed in every case.
                case 15:
                case 29:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 18, true);
                    break;
                case 36:
                case 40:
                case 41:
                case 46:
                case 47:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 39, true);
                    break;
                case 16:
                case 18:
                case 20:
                case 28:
                case 30:
                case 32:
                case 37:
                case 44:
                case 66:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 13, true);
                    break;
                case 31:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 30, true);
                    break;
                case 17:
                case 38:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 18, true);
                    break;
                case 21:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 22, true);
                    break;
                case 23:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 16, true);
                    break;
                case 33:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 34, true);
                    break;
                case 35:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 13, true);
                    break;
                case 25:
                    AnimationManager.Instance.PlayMyAnimation(predictPlayer, 24, true);
                    break;
            }
        }
    }
}
