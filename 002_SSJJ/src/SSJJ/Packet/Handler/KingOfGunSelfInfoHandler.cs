/*
 * Unpacks KingOfGunScoreData and raises it as kingOfGunSelfInfo, the counterpart of
 * kingOfGunKingInfo, which carries the same payload type.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class KingOfGunSelfInfoHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            KingOfGunScoreData data = packet.GetAPCData("KingOfGunScoreData") as KingOfGunScoreData;
 
            EventManager.Instance.RaiseEvent("kingOfGunSelfInfo", data);
        }
    }
}
