/*
 * Named integer flags: 0 is PLAYER_MOVE and 1 is PLAYER_NOTMOVE.
 */
namespace BSPLib.Model
{
    public class ThrustAreaMoveFlag
    {
        public const int PLAYER_MOVE = 0;
        public const int PLAYER_NOTMOVE = 1;
    }
}
