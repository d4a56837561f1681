/*
 * Replaces the battle game manager's room data with the room data carried by the packet.
 */
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
	public class RoomDataHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			RoomData data = packet.GetAPCData ("RoomData") as RoomData;
			BattleGameManager.Instance.RoomData = data;
		}
	}
}
