/*
 * Forwards the APC parameter list of a race error to callbackRaceError listeners; nothing is
 * stored or checked here.
 */
using SSJJ.Manager;
using common.net;
using System.Collections;
namespace SSJJ.Packet.Handler
{
    public class callbackRaceErrorHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {      
				ArrayList list = apc.parameters;
                EventManager.Instance.RaiseEvent("callbackRaceError", list);
            }
        }
    }
}
