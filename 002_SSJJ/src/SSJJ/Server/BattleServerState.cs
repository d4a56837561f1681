/*
 * Tracks the battle server link state; Disconnect is the default value 0.
 */
namespace SSJJ.Server {
    /**
    * BS服务器状态枚举
    */
    public enum BattleServerState
    {
        Disconnect,
        Connecting,
        Connected
    }
}
