/*
 * Passes the whole APC, not just its parameters, to OnGetCountryTime listeners, who unpack the
 * values themselves; packets without an APC are ignored.
 */
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class OnGetCountryTimeHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("OnGetCountryTime", apc);
            } 
        }
    }
}
