/*
 * Raises callBackUpdateRoomFail with the first APC parameter as it is, without a cast, so its type
 * is whatever the packet decoding produced.
 */
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class callBackUpdateRoomFailHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("callBackUpdateRoomFail", apc.parameters[0]);
            } 
        }
    }
}
