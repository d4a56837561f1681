using SSJJ.Model;

namespace SSJJ.Render
{
    /// <summary>
    /// Bits of PlayerEntity.PlayerStateFlag that the third-person body reads: invincible (bit 0) and
    /// waiting to be rescued (bit 19, the help-relive flag, the same bit the death-match radar
    /// reads for a player calling for help).
    /// </summary>
    public static class PlayerStateFlagType
    {
        public const uint Invincible = PlayerStateTypeConstant.PLAYER_INVINCIBLE_FLAG;
        public const uint RobChickenRescue = (uint)PlayerStateTypeConstant.PLAYER_HELPRELIVE_FLAG;
    }
}
