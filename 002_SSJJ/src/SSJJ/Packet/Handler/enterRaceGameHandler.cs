/*
 * Forwards the APC parameter list to getRaceState listeners; the event name differs from the
 * handler's name, so search for getRaceState when tracing it.
 */
using System.Collections;
using common.net;
using SSJJ.Manager;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class enterRaceGameHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                EventManager.Instance.RaiseEvent("getRaceState",list);
            }
        }
         
    }
}
