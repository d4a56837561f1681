/*
 * Forwards the whole APC of the kill number ranking reply to listeners; note that the event is
 * named callbackRankFreeCountryKillNum.
 */
using common.net;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class callbackRankFreeKillnumHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
				EventManager.Instance.RaiseEvent("callbackRankFreeCountryKillNum", apc);
            }
        }	
    }
}
