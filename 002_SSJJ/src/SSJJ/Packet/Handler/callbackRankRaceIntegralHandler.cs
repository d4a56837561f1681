/*
 * Forwards the whole APC of the race integral ranking reply to callbackRankRaceIntegral listeners
 * when the packet has one.
 */
using SSJJ.Manager;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class callbackRankRaceIntegralHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
				EventManager.Instance.RaiseEvent("callbackRankRaceIntegral", apc);
			}
		}
	}
}
