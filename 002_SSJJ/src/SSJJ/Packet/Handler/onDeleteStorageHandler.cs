/*
 * Deletes the storage entry whose id is the first APC parameter, which must be a boxed double,
 * then raises onDeleteStorage.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class onDeleteStorageHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
				double pId=(double)apc.parameters[0];
				LobbyManager.Instance.DeleteStorage(pId);
				EventManager.Instance.RaiseEvent ("onDeleteStorage");
			}
		}
	}
}
