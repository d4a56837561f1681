/*
 * Adds the experience from parameter 0 to the lobby manager; the value is unboxed as a double,
 * then truncated, so 12.7 becomes 12.
 */
using common.net;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
	public class onChangeExp : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
				int exp = (int)(double)apc.parameters[0];
				LobbyManager.Instance.addexp(exp);
			}
		}
	}
}
