/*
 * Raises LikesCountChange with the likes count from the packet's likes data, and logs each arrival
 * through Debug.LogError.
 */
using SSJJ.Manager;
using SSJJ.Model.Weapon;
using UnityEngine;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
	public class PeekabooGetLikesHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket(TcpPacket packet)
		{
			PeekabooGetLikesData data = packet.GetAPCData("PeekabooGetLikesData") as PeekabooGetLikesData;
			Debug.LogError("PeekabooGetLikesHandler");
			EventManager.Instance.RaiseEvent("LikesCountChange", data.LikesCount);
				
		}
	}
}
