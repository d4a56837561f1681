/*
 * Stores the initial player, weapon and accessory lists in the snapshot manager. It then rewrites
 * each weapon name in place through getChannelWeaponName and marks game init as finished in the
 * battle game manager.
 */
using SSJJ.Model.Weapon;
using UnityEngine;
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
	public class OnGameInitHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket(TcpPacket packet)
		{		
			OnGameinitData data = packet.GetAPCData("OnGameinitData") as OnGameinitData;
			SnapshotManager.Instance.InitPlayerList = data.PlayerList.ToArray();
			SnapshotManager.Instance.InitWeaponList = data.WeaponList.ToArray();
			SnapshotManager.Instance.InitAccessoryList = data.AccessoryList.ToArray();
			for (int i = 0; i < SnapshotManager.Instance.InitWeaponList.Length;i ++) {
				SnapshotManager.Instance.InitWeaponList[i] = WeaponConstant.getChannelWeaponName (SnapshotManager.Instance.InitWeaponList[i]);
			}
			Debug.Log ("set bundle list battle");
			// Set last, so code that waits on this flag finds the lists already filled and the
			// weapon names already mapped.
			BattleGameManager.Instance.hasFinishedGameInit = true;
		}
    }
}
