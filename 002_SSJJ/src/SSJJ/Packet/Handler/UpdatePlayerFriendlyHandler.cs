/*
 * Applies a favor update to BattleGameManager's PlayerInfoList, using the cid and friendly fields
 * of the packet's UpdatePlayerFriendlyData payload.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    class UpdatePlayerFriendlyHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket (TcpPacket packet)
        {
            UpdatePlayerFriendlyData data = packet.GetAPCData ("UpdatePlayerFriendlyData") as UpdatePlayerFriendlyData;
            BattleGameManager.Instance.PlayerInfoList.updateFavor (data.cid, data.friendly);
        }
    }
}
