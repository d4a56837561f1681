/*
 * Looks up the BioMessageData payload and raises BioMessage with it, leaving all interpretation to
 * the listeners of that event.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class BioMessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            BioMessageData messageData = packet.GetAPCData("BioMessageData") as BioMessageData;
            EventManager.Instance.RaiseEvent("BioMessage", messageData);
        }
    }
}
