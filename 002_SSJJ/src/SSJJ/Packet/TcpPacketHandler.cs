namespace SSJJ.Packet
{
	/// <summary>
	/// 接收到tcp数据包的处理接口。
	/// </summary>
	public abstract class TcpPacketHandler
        :IPacketHandler
    {
		/// <summary>
		/// 继承该接口的方法，将PacketBase参数类型强制转化成TcpPacket，再使用。
		/// </summary>
		/// <param name="packet">Ipacket类型参数</param>
		public void HandlePacket(PacketBase ipacket)
		{
            // The as cast passes null when the packet is not a TcpPacket.
            HandleTcpPacket(ipacket as TcpPacket);
		}
        /// <summary>
        /// Tcp数据包的处理方法。
        /// </summary>
        /// <param name="packet">Tcp数据包</param>
        public abstract void HandleTcpPacket(TcpPacket packet);
	}
}
