/*
 * Unpacks KingOfGunScoreData and raises it as kingOfGunKingInfo. The self-info handler sends the
 * same payload type under another event name.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class KingOfGunKingInfoHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            KingOfGunScoreData data = packet.GetAPCData("KingOfGunScoreData") as KingOfGunScoreData;

            EventManager.Instance.RaiseEvent("kingOfGunKingInfo", data);
        }
    }
}
