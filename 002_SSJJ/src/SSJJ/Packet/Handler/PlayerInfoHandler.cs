/*
 * Passes the player info data from the packet to updateAll on the battle manager's player info
 * list.
 */
using Pathfinding;
using UnityEngine;
using common.net;
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
	public class PlayerInfoHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket(TcpPacket packet)
		{
			PlayerInfoData data = packet.GetAPCData("PlayerInfoData") as PlayerInfoData;

			BattleGameManager.Instance.PlayerInfoList.updateAll (data);
		}
	}
}
