/*
 * Forwards the whole APC of the free win number ranking reply to callbackRankFreeWinnum listeners;
 * packets without APC data are dropped.
 */
using common.net;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class callbackRankFreeWinnumHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
				EventManager.Instance.RaiseEvent("callbackRankFreeWinnum", apc);
            }
        }	
    }
}
