using SSJJ.Packet;

namespace SSJJ.Server {
    /**
    *
    * 客户端接收数据处理
    * @param packet
    *
    */
    public delegate void ClientReceivePacketDelegate(TcpPacket packet);
}
