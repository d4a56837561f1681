/*
 * Forwards the observer info data from the packet to ObserverInfoChange listeners without storing
 * it.
 */
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class ObserverInfoHandler : TcpPacketHandler
    {
		
        public override void HandleTcpPacket (TcpPacket packet)
        {
            ObserverInfoData data = packet.GetAPCData ("ObserverInfoData") as ObserverInfoData;
			EventManager.Instance.RaiseEvent("ObserverInfoChange",data);
        }
    }
}
