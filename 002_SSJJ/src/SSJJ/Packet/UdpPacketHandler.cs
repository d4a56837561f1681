namespace SSJJ.Packet
{
    /// <summary>
    /// Udp数据包的处理接口。
    /// </summary>
    public abstract class UdpPacketHandler
        : IPacketHandler
    {
        /// <summary>
        /// 继承该接口的方法，将PacketBase参数类型强制转化成UdpPacket，再使用。
        /// </summary>
        /// <param name="packet">Ipacket类型参数</param>
        public void HandlePacket(PacketBase ipacket)
        {
            // The as cast passes null when the packet is not a UdpPacket, instead of throwing.
            HandleUdpPacket(ipacket as UdpPacket);
        }
        /// <summary>
        /// Udp数据包的处理方法。
        /// </summary>
        /// <param name="packet">Udp数据包</param>
        public abstract void HandleUdpPacket(UdpPacket packet);
    }
}
