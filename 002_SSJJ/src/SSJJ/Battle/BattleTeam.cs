namespace SSJJ.Battle
{
    /// <summary>
    /// Team numbers as the radar reads them: team 1 (blue) is the side shown the dropped C4, as
    /// Blast_UI shows the C4 arrow and drop/pick-up text to team 1; team 2 (red) gets the "ct"
    /// radar icons, as DeathMatchRaderUI gives team 2 the ct SOS sprite.
    /// </summary>
    public enum BattleTeam
    {
        BATTLE_TEAM_BLUE = 1,
        BATTLE_TEAM_RED = 2
    }

    /// <summary>
    /// The terrorist side is the red team (BattleSceneUI shows it the red hero-weapon broadcast).
    /// </summary>
    public enum PlayerTeamConstant
    {
        Terrorist = (int)BattleTeam.BATTLE_TEAM_RED
    }
}
