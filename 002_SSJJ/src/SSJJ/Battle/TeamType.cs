namespace SSJJ.Battle
{
    /// <summary>
    /// The two team numbers of a room, compared with the int Team of entities and room users: team 1
    /// is the red side (the ghosts in ghost explode), team 2 the other camp, whose born points
    /// GetTeamBornPoint gives for isCT (PveScene compares roomUser.team with 2 for the same call).
    /// </summary>
    public static class TeamType
    {
        public const int RedTeam = 1;
        public const int EnemyCamp = 2;
    }
}
