/*
 * Handles the UDP peer-to-peer reply. A non-empty payload sets the server's snapshot flags and
 * size and marks the new protocol. If the battle is waiting for P2P, the handler then raises
 * OnUdpP2PReceived, clears the battle scene cache and moves the state to waiting for a snapshot.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
public class P2PHandler : UdpPacketHandler
{
	public override void HandleUdpPacket(UdpPacket packet)
	{
		if (packet.DataLen > 0) {
			// A failed read is only logged, and the state check below still runs.
			try {
				BattleGameManager.Instance.Server.UdpSnapshotSpliced = UdpPacketFactory.ReadBool (packet.Data, 0);
				BattleGameManager.Instance.Server.UdpSnapshotCompressed = UdpPacketFactory.ReadBool (packet.Data, 1);
				BattleGameManager.Instance.Server.UdpSize = UdpPacketFactory.ReadInt (packet.Data, 2, 4);
				BattleGameManager.Instance.Server.NewUdpProtocal = true;
			} catch (System.Exception ex) {
				Debug.LogError ("error while read udp p2p : " + ex.Message);
			}
		}

		if (BattleGameManager.Instance.State == BattleGameState.WaitingP2P)
		{
			EventManager.Instance.RaiseEvent("OnUdpP2PReceived");
			BattleScene.ClearCache();
			BattleGameManager.Instance.State = BattleGameState.WaitingSnapshot;

		}
	}
}
}
