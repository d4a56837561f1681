/*
 * Reads the packet's payload as ExpData, which yields null if it is another type.
 */
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    class UpdateExpHandler :TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            ExpData data =  packet.GetAPCData("ExpData") as ExpData;
        }
    }
}
