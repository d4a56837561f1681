/*
 * Raises callBackRenewals whenever the packet carries APC data; the data itself is not read.
 */
using common.net;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
	public class callBackRenewalsHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC auth = packet.GetAPCData ();
			if (null != auth) {
				EventManager.Instance.RaiseEvent ("callBackRenewals");
			}
		}
	}
}
