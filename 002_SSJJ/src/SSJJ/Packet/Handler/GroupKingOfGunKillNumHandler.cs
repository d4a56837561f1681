/*
 * Unpacks GroupKingOfGunScoreData and raises it as GroupKingOfGunKillNum. The event name differs
 * from the payload type, so subscribers must use this name.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class GroupKingOfGunKillNumHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {   
            GroupKingOfGunScoreData data = packet.GetAPCData("GroupKingOfGunScoreData") as GroupKingOfGunScoreData;
            EventManager.Instance.RaiseEvent("GroupKingOfGunKillNum", data);
        }
    }
}
