/*
 * Tracks the same three link states for the lobby server, with Disconnect as 0.
 */
namespace SSJJ.Server {
    /**
    * LS服务器状态枚举
    */
    public enum LobbyServerState
    {
        Disconnect,
        Connecting,
        Connected
    }
}
