/*
 * Stores the Id from the packet's TcpConnectionIDData payload on the BattleServer given to the
 * constructor. If the payload is another type, `as` yields null and reading Id throws
 * NullReferenceException.
 */
using SSJJ.Data;
using SSJJ.Server;

namespace SSJJ.Packet.Handler
{
    public class TcpConnectionIDHandler : TcpPacketHandler
    {
        BattleServer server;
        public TcpConnectionIDHandler (BattleServer sv){ this.server = sv; }


        public override void HandleTcpPacket (TcpPacket packet)
        {
            TcpConnectionIDData data = packet.GetAPCData("TcpConnectionIDData") as TcpConnectionIDData;
            server.ConnectionID = data.Id;
        }
    }
}
