namespace SSJJ.Server
{
    /// <summary>The codes LobbyServer passes to ConnectEvent: 0 connected (what LoginScene tests for), 1 failed.</summary>
    public static class LobbyServerConnectStatus
    {
        public const int Successed = 0;
        public const int Failed = 1;
    }
}
