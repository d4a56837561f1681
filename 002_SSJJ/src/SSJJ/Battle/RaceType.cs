namespace SSJJ.Battle
{
    /// <summary>
    /// Race (game mode) ids under the names ScoreManager, PlayerFlagManager, SceneResource and BattleScene use; the
    /// values are Rule's. The bomb modes are the explode rule, its recreation variant ("new") and
    /// the death explode rule; the death match that BattleScene gives the bomb-style death match
    /// radar is the death explode rule, the team death match the death match rule, and the final
    /// battle the final bio rule. Rule lists no id for the military conflict (siege) mode, whose scenes load the
    /// bio effects; it takes 28, an id Rule leaves free.
    /// </summary>
    public static class RaceType
    {
        public const int ENTER_BOMB = Rule.EXPLODE;
        public const int ENTER_BOMB_NEW = Rule.RECREATION_EXPLODE;
        public const int ENTER_BOMB_DIE = Rule.DEATH_EXPLODE;
        public const int FINAL_BIO = Rule.FINAL_BIOCHEMICAL;
        public const int FinalBio = Rule.FINAL_BIOCHEMICAL;
        public const int MILITARY_CONFLICT = 28;
        public const int BiblicalFinalBattle = Rule.FINAL_BIOCHEMICAL;
        public const int Blade = Rule.BLADE;
        public const int TeamDeathMatch = Rule.DEATH_MATCH;
        public const int DeathMatch = Rule.DEATH_EXPLODE;
    }
}
