namespace ShareEnum
{
    /// <summary>Device classes of NewDeviceManager.DeviceLevel: 1 low, 2 middle, 3 high.</summary>
    public static class NEWDEVICELEVEL
    {
        public const int LOW = 1;
    }

    /// <summary>How a battle ends (RoomData.WinCondition): 1 at a score, 2 at a kill count.</summary>
    public enum RaceOverType
    {
        ScoreOverType = 1,
        KillOverType = 2
    }
}
