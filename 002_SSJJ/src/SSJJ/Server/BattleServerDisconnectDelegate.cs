/*
 * Reports a battle server disconnect with its close type and a message.
 */
namespace SSJJ.Server {
    public delegate void BattleServerDisconnectDelegate(CloseType type, string message);
}
