/*
 * Forwards the rob chicken data from the packet to RobChickenMessage listeners without storing it.
 */
using SSJJ.Battle;
using SSJJ.Data;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
public class RobChickenHandler : TcpPacketHandler
{
	public override void HandleTcpPacket(TcpPacket packet)
	{
		RobChickenData data = packet.GetAPCData("RobChickenData") as RobChickenData;
		EventManager.Instance.RaiseEvent("RobChickenMessage", data);
	}
}
}
