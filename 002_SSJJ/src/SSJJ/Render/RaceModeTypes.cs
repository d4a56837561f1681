using SSJJ.Battle;

namespace SSJJ.Render
{
    /// <summary>
    /// Race (game mode) ids compared with BattleGameManager.RaceType; the values are Rule's.
    /// </summary>
    public enum RaceModeTypes
    {
        GhostExplode = Rule.GHOST_EXPLODE
    }

    /// <summary>
    /// Race ids compared with BattleGameManager.RaceType as ints. The siege battlefield is the
    /// military conflict mode, whose scenes load the bio effects that SceneBuff uses for it.
    /// </summary>
    public static class BattleRaceType
    {
        public const int SiegeBattlefield = RaceType.MILITARY_CONFLICT;
    }
}
