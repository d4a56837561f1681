/*
 * Gives the third-person renderer its own names for AnimationConstant's legs animation ids; each
 * constant is a compile-time copy of its source value, so both sides must be rebuilt together for
 * a change there to reach here.
 */
using SSJJ.Model;

namespace SSJJ.Render
{
    /// <summary>
    /// The legs animation ids of a player entity (PlayerEntity.LegsAnim), under the names the
    /// third-person renderer uses; the ids are those of AnimationConstant.
    /// </summary>
    public static class LegsAnimationConstant
    {
        public const int RUN = AnimationConstant.LEGS_RUN;
        public const int RUNB = AnimationConstant.LEGS_RUNB;
        public const int WALK = AnimationConstant.LEGS_WALK;
        public const int WALKB = AnimationConstant.LEGS_WALKB;
        public const int JUMP = AnimationConstant.LEGS_JUMP;
        public const int IDLE = AnimationConstant.LEGS_IDLE;
        public const int CROUCH_IDLE = AnimationConstant.LEGS_CROUCH_IDLE;
        public const int CROUCH_WALK = AnimationConstant.LEGS_CROUCH_WALK;
        public const int CROUCH_WALKB = AnimationConstant.LEGS_CROUCH_WALKB;
        public const int DIE = AnimationConstant.LEGS_DIE;
        public const int ATTACK = AnimationConstant.LEGS_ATTACK;
        public const int ATTACK2 = AnimationConstant.LEGS_ATTACK2;
        /// <summary>
        /// The first skill start takes the unsuffixed LEGS_SKILL id, while the second and third
        /// take the numbered ones.
        /// </summary>
        public const int SKILL1_START = AnimationConstant.LEGS_SKILL;
        public const int SKILL2_START = AnimationConstant.LEGS_SKILL2;
        public const int SKILL3_START = AnimationConstant.LEGS_SKILL3;
        /// <summary>
        /// The giant skill's start, loop and end phases map one to one onto AnimationConstant's
        /// LEGS_SKILL_START, LEGS_SKILL_LOOP and LEGS_SKILL_END.
        /// </summary>
        public const int GIANT_SKILL_START = AnimationConstant.LEGS_SKILL_START;
        public const int GIANT_SKILL_LOOP = AnimationConstant.LEGS_SKILL_LOOP;
        public const int GIANT_SKILL_END = AnimationConstant.LEGS_SKILL_END;
        /// <summary>
        /// Unlike the rest, both headshot ids come from AnimationConstant names without the LEGS_
        /// prefix.
        /// </summary>
        public const int HEADSHOT = AnimationConstant.HEADSHOT;
        public const int HEADSHOT_F = AnimationConstant.HEADSHOT_F;
    }
}
