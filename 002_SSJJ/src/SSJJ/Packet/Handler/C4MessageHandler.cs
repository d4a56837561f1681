/*
 * Forwards the C4MessageData payload, fetched by its type name, as the argument of the C4Message
 * event without inspecting it.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class C4MessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            C4MessageData messageData = packet.GetAPCData("C4MessageData") as C4MessageData;
            EventManager.Instance.RaiseEvent("C4Message", messageData);
        }
    }
}
