using SSJJ.Battle;

namespace SSJJ.Control
{
    /// <summary>
    /// Race ids AutoAimManager compares with BattleGameManager.RaceType. LiuRen is the mode whose
    /// players can be nearly invisible (stealth alpha at most 0.05), the ghost explode mode.
    /// </summary>
    public static class Race
    {
        public const int LiuRen = Rule.GHOST_EXPLODE;
    }
}
