/*
 * Forwards the APC parameter list of a failed match start to CallstartMatchFail listeners; a
 * packet without APC data is ignored.
 */
using SSJJ.Manager;
using common.net;
namespace SSJJ.Packet.Handler
{
    public class callBackStartMatchFailHandler : TcpPacketHandler
    { 
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                System.Collections.ArrayList list = apc.parameters;
                EventManager.Instance.RaiseEvent("CallstartMatchFail", list);
            }
        }
    }
}
