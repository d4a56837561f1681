namespace SSJJ.Server {
    /**
    * 连接成功回调函数
    */
    public delegate void LobbyServerConnectDelegate(int success, string message);
}
