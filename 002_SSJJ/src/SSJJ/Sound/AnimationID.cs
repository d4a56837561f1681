/*
 * Gives the sound code its own names for the weapon torso animations that have a sound. Each name
 * is a const equal to one AnimationConstant torso id, so an animation id received for a player can
 * be compared straight against these names with no lookup table.
 */
using SSJJ.Model;

namespace SSJJ.Sound
{
    /// <summary>
    /// The weapon animations that have a sound, under the names the sound code uses, with the torso
    /// animation ids (AnimationConstant) the players' animations are sent with.
    /// </summary>
    public static class AnimationID
    {
        /// <summary>
        /// Because these are const, they can serve as case labels in a switch over animation ids,
        /// and each holds exactly the AnimationConstant value it is set from.
        /// </summary>
        public const int IDLE_FIRE = AnimationConstant.TORSO_ATTACK;
        public const int IDLE_FIRE_EMPTY = AnimationConstant.TORSO_DOUBLE_ATTACK;
        public const int IDLE_FIRE_SAW = AnimationConstant.TORSO_DOUBLE_SPECIAL_ATTACK;
        public const int PlayerSpecial = AnimationConstant.TORSO_SPECIAL_ATTACK;
        public const int AnimationSaw = AnimationConstant.TORSO_KNIFE_ATTACK;
        public const int IDLE_MIDFIRE = AnimationConstant.TORSO_SECONDARY_ATTACK;
        public const int IDLE_MIDFIRE_EMPTY = AnimationConstant.TORSO_GRENADE_ATTACK;
        public const int AnimationShotGun = AnimationConstant.TORSO_ATTACK2;
        public const int IDLE_RAISE = AnimationConstant.TORSO_RAISE;
        public const int IDLE_RAISE_EMPTY = AnimationConstant.TORSO_ATTACK_RAISE;
        public const int IDLE_RAISE_SAW = AnimationConstant.TORSO_SPECIAL_RAISE;
        public const int IDLE_RELOAD_M = AnimationConstant.TORSO_RELOAD;
        public const int IDLE_RELOAD_EMPTY = AnimationConstant.TORSO_RELOAD2;
        public const int IDLE_RELOADING_E = AnimationConstant.TORSO_RELOADING;
        public const int IDLE_STARTCHARGING = AnimationConstant.TORSO_PULL_CHARGER;
        public const int IDLE_READY = AnimationConstant.TORSO_START_READY;
        /// <summary>
        /// An animation that gets a sound needs one more line here that points at its
        /// AnimationConstant id.
        /// </summary>
        public const int ChangeArrow = AnimationConstant.TORSO_CHANGE_ARROW;
    }
}
