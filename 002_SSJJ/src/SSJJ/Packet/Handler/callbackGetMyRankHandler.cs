using common.net;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
	public class callbackGetMyRankHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
				// The whole APC is forwarded, not only its parameters.
				EventManager.Instance.RaiseEvent("callbackGetMyRank", apc);
			}
		}
	}
}
