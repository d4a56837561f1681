using SSJJ.Model;

namespace SSJJ.Battle
{
    /// <summary>
    /// Bits of PlayerEntity.PlayerStateFlag read by the battle UI; the values are
    /// PlayerStateTypeConstant's.
    /// </summary>
    public enum PlayerStateFlagConstant : uint
    {
        Invincible = PlayerStateTypeConstant.PLAYER_INVINCIBLE_FLAG
    }

    /// <summary>
    /// A dead player who is watching the game (hidden from the others, PLAYER_HIDE) keeps the radar.
    /// </summary>
    public enum PlayStateFlag : uint
    {
        WATCHING = PlayerStateTypeConstant.PLAYER_HIDE
    }
}
