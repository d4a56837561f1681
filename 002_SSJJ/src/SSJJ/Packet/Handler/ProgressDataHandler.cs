/*
 * Forwards the progress data from the packet to ProgressData listeners without storing it.
 */
using SSJJ.Battle;
using SSJJ.Data;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
public class ProgressDataHandler : TcpPacketHandler
{
	private BattleScene scene;

	public override void HandleTcpPacket(TcpPacket packet)
	{
		ProgressData data = packet.GetAPCData("ProgressData") as ProgressData;
		EventManager.Instance.RaiseEvent("ProgressData", data);
	}
}
}
