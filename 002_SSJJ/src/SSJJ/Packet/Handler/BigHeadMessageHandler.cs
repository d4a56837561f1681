/*
 * Forwards the packet's BigHeadMessageData payload as the BigHeadMessage event argument; the
 * as-cast yields null if the payload has another type.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class BigHeadMessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            BigHeadMessageData messageData = packet.GetAPCData("BigHeadMessageData") as BigHeadMessageData;
            EventManager.Instance.RaiseEvent("BigHeadMessage", messageData);
        }
    }
}
