namespace SSJJ.Server {
    // BattleServerState (BS服务器状态枚举) is declared once, in BattleServer.cs.
}
