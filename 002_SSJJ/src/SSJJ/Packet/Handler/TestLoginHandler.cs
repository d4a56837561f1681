/*
 * Reads the client that sent the packet and builds a TcpConnectionIDData holding that client's
 * ConnectionID.
 */
using SSJJ.Server;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
	public class TestLoginHandler : TcpPacketHandler
	{
        public override void HandleTcpPacket (TcpPacket packet)
        {

           
            BaseClient client = packet.Client;
            TcpConnectionIDData data = new TcpConnectionIDData ();
            data.Id = client.ConnectionID;
        }
	}
}
