/*
 * Holds integer ids for Animator names, computed once with Animator.StringToHash when the class is
 * first used, so calls can pass an int instead of hashing a string each time. The fields fall into
 * groups: view angles, legs names, torso names, triggers and directions. Each string must match
 * the name in the Animator controller exactly, including case, or the hash matches nothing.
 */
using UnityEngine;
namespace SSJJ.Animation
{
    internal class ThirdPersonAnimationConstant
    {
        /// <summary>
        /// Yaw and Pitch hash plain names with no prefix, unlike most legs entries below, which
        /// start with IS_LEGS_.
        /// </summary>
        public static readonly int YAW = Animator.StringToHash("Yaw");
        public static readonly int PITCH = Animator.StringToHash("Pitch");
        /// <summary>
        /// The B-suffixed entries are separate names from their plain pairs, so RUN and RUNB hash
        /// to different ids.
        /// </summary>
        public static readonly int LEGS_RUN = Animator.StringToHash("IS_LEGS_RUN");
        public static readonly int LEGS_RUNB = Animator.StringToHash("IS_LEGS_RUNB");
        public static readonly int LEGS_WALK = Animator.StringToHash("IS_LEGS_WALK");
        public static readonly int LEGS_WALKB = Animator.StringToHash("IS_LEGS_WALKB");
        public static readonly int LEGS_CROUCH_WALK = Animator.StringToHash("IS_LEGS_CROUCH_WALK");
        public static readonly int LEGS_CROUCH_WALKB = Animator.StringToHash("IS_LEGS_CROUCH_WALKB");
        public static readonly int LEGS_CROUCH_IDLE = Animator.StringToHash("IS_LEGS_CROUCH_IDLE");
        /// <summary>
        /// ISDIE and ALREADYDIE hash the mixed-case names "ISDie" and "AlreadyDie"; since hashing
        /// is case-sensitive, these differ from any upper-case spelling.
        /// </summary>
        public static readonly int ISDIE = Animator.StringToHash("ISDie");
        public static readonly int LEGS_ATTACK = Animator.StringToHash("IS_LEGS_ATTACK");
        public static readonly int LEGS_ATTACK2 = Animator.StringToHash("IS_LEGS_ATTACK2");
        public static readonly int LEGS_SKILL_START = Animator.StringToHash("IS_LEGS_SKILL_START");
        public static readonly int LEGS_SKILL_LOOP = Animator.StringToHash("IS_LEGS_SKILL_LOOP");
        public static readonly int LEGS_SKILL_END = Animator.StringToHash("IS_LEGS_SKILL_END");
        public static readonly int LEGS_SKILL = Animator.StringToHash("IS_LEGS_SKILL");
        public static readonly int LEGS_SKILL2 = Animator.StringToHash("IS_LEGS_SKILL2");
        public static readonly int LEGS_SKILL3 = Animator.StringToHash("IS_LEGS_SKILL3");
        public static readonly int LEGS_DIE = Animator.StringToHash("IS_LEGS_DIE");
        public static readonly int ALREADYDIE = Animator.StringToHash("AlreadyDie");
        /// <summary>
        /// JUMP hashes "Jump", while TRIGGER_LEGS_JUMP below hashes a different name, so the two
        /// are distinct ids.
        /// </summary>
        public static readonly int JUMP = Animator.StringToHash("Jump");

        //  Torso动作的相关动作	
        public static readonly int TORSO_STAND_IDLE = Animator.StringToHash("TorsoStandIdle");
        /// <summary>
        /// The torso names use mixed case without the IS_ or TRIGGER_ prefix.
        /// </summary>
        public static readonly int TORSO_CROUCH_IDLE = Animator.StringToHash("TorsoCrouchIdle");
        public static readonly int TORSO_STAND_SHOOT = Animator.StringToHash("TorsoStandShoot");
        public static readonly int TORSO_CROUCH_SHOOT = Animator.StringToHash("TorsoCrouchShoot");
        /// <summary>
        /// The TRIGGER_ entries are hashed exactly as spelled, so each must match its controller
        /// name letter for letter.
        /// </summary>
        public static readonly int TRIGGER_LEGS_JUMP = Animator.StringToHash("TRIGGER_LEGS_JUMP");
        public static readonly int TRIGGER_HEADSHOT = Animator.StringToHash("TRIGGER_HEADSHOT");
        public static readonly int TRIGGER_HEADSHOT_F = Animator.StringToHash("TRIGGER_HEADSHOT_F");
        public static readonly int TRIGGER_TORSO_STAND_ATTACK = Animator.StringToHash("TRIGGER_TORSO_STAND_ATTACK");
        public static readonly int TRIGGER_TORSO_CROUCH_ATTACK = Animator.StringToHash("TRIGGER_TORSO_CROUCH_ATTACK");
        public static readonly int TRIGGER_TORSO_STAND_RELOAD = Animator.StringToHash("TRIGGER_TORSO_STAND_RELOAD");
        public static readonly int TRIGGER_TORSO_CROUCH_RELOAD = Animator.StringToHash("TRIGGER_TORSO_CROUCH_RELOAD");
        public static readonly int TRIGGER_TORSO_SECOUNDARY_ATTACK = Animator.StringToHash("TRIGGER_TORSO_SECOUNDARY_ATTACK");
        public static readonly int TRIGGER_TORSO_SKILL_ATTACK = Animator.StringToHash("TRIGGER_TORSO_SKILL_ATTACK");


        /// <summary>
        /// The nine direction names cover Front plus eight directions built from Up, Down, Left and
        /// Right.
        /// </summary>
        public static readonly int FRONT = Animator.StringToHash("Front");
        public static readonly int RIGHT = Animator.StringToHash("Right");
        public static readonly int UPRIGHT = Animator.StringToHash("UpRight");
        public static readonly int UP = Animator.StringToHash("Up");
        public static readonly int UPLEFT = Animator.StringToHash("UpLeft");
        public static readonly int LEFT = Animator.StringToHash("Left");
        public static readonly int DOWNLEFT = Animator.StringToHash("DownLeft");
        public static readonly int DOWN = Animator.StringToHash("Down");
        public static readonly int DOWNRIGHT = Animator.StringToHash("DownRight");
    }
}
