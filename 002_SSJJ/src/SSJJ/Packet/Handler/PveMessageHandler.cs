/*
 * Forwards the PvE message data from the packet to PveMessage listeners. The class has no access
 * modifier, so it is internal to its assembly.
 */
using SSJJ.Battle;
using SSJJ.Data;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
	class PveMessageHandler : TcpPacketHandler
	{
		
		public override void HandleTcpPacket (TcpPacket packet)
		{
			PveMessageData data = packet.GetAPCData("PveMessageData") as PveMessageData;
			EventManager.Instance.RaiseEvent("PveMessage", data);
			
			
		}
	}
}
