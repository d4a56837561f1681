using SSJJ.Model;

namespace SSJJ.Render
{
    /// <summary>
    /// The torso animation ids of a player entity (PlayerEntity.TorsoAnim), under the names the
    /// third-person renderer uses; the ids are those of AnimationConstant. A grenade is pulled
    /// (PULL) and then thrown with the attack-and-raise move (MOVING_ATTACK).
    /// </summary>
    public static class TorsoAnimationConstant
    {
        public const int IDLE = AnimationConstant.TORSO_STAND;
        public const int CROUCH_TORSO_IDLE = AnimationConstant.TORSO_CROUCH_STAND;
        public const int ATTACK = AnimationConstant.TORSO_ATTACK;
        public const int MOVING_ATTACK = AnimationConstant.TORSO_ATTACK_RAISE;
        public const int ATTACK2 = AnimationConstant.TORSO_ATTACK2;
        public const int RELOAD = AnimationConstant.TORSO_RELOAD;
        public const int PULL = AnimationConstant.TORSO_PULL_CHARGER;
    }
}
