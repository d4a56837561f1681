namespace SSJJ.Server {
    /**
    * 连接BS服务器成功回调函数
    */
    public delegate void BattleServerConnectDelegate(int success, string message);
}
