/*
 * Forwards the APC parameter list of a match count update to updateMatchNum listeners; packets
 * without APC data are ignored.
 */
using common.net;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class updateMatchNumHandler : TcpPacketHandler
    { 
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                System.Collections.ArrayList list = apc.parameters;
                EventManager.Instance.RaiseEvent("updateMatchNum", list);
            }
        }
    }
}
