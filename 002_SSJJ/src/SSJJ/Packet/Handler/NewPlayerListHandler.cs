/*
 * Reads the game-init data of newly added players and stores their names in the snapshot manager.
 * Each accessory entry and player name is turned into a bundle path, which is appended to the
 * snapshot manager's running totals when not already there. The local list collects only the paths
 * that this packet added.
 */
using System.Collections.Generic;
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class NewPlayerListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            OnGameinitData data = packet.GetAPCData("OnGameinitData") as OnGameinitData;
            List<string> totalAssetBundleList = new List<string>();
            SnapshotManager.Instance.AddNewPlayerList = data.PlayerList.ToArray();
            for (int i = 0; i < data.AccessoryList.Count; i++)
            {
                // For example, an accessory entry of 12 becomes Accessory/accessory_12.
                string bundleName = "Accessory/accessory_" + data.AccessoryList[i];
                // The Contains check keeps the total list free of duplicates across packets.
                if (!SnapshotManager.Instance.TotalNewAccessoryList.Contains(bundleName))
                {
                    SnapshotManager.Instance.TotalNewAccessoryList.Add(bundleName);
                    totalAssetBundleList.Add(bundleName);
                }
            }
            foreach (string playerName in SnapshotManager.Instance.AddNewPlayerList)
            {
                string bundleName = "Characters/character_" + playerName;
                if (!SnapshotManager.Instance.TotalNewPlayerList.Contains(bundleName))
                {
                    SnapshotManager.Instance.TotalNewPlayerList.Add(bundleName);
                    totalAssetBundleList.Add(bundleName);
                }
            }
        }
    }
}
