/*
 * Holds three handlers for stronghold packets. One accepts its packet and does nothing. The other
 * two each fetch one payload by its type name and forward it unchanged through EventManager, so
 * the data objects reach listeners as they were received.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class BladeStrongholdHandler : TcpPacketHandler
    {
        /// <summary>
        /// The body is empty, so packets routed here are consumed with no effect.
        /// </summary>
        public override void HandleTcpPacket(TcpPacket packet)
        {
        }
    }

    public class UpdateStrongholdHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            StrongholdData messageData = packet.GetAPCData("StrongholdData") as StrongholdData;


            EventManager.Instance.RaiseEvent("OnUpdateStrongholdData", messageData);
        }
    }

    public class BladeStrongholdMessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            BladeStrongholdMessageData messageData = packet.GetAPCData("BladeStrongholdMessageData") as BladeStrongholdMessageData;
            EventManager.Instance.RaiseEvent("OnBladeStrongholdMessage", messageData);
        }
    }
}
