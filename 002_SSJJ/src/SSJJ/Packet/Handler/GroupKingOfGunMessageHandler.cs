/*
 * Unpacks GroupKingOfGunMessageData and passes it on unchanged as the GroupKingOfGunMessage event
 * for any subscribed listeners.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class GroupKingOfGunMessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            GroupKingOfGunMessageData data = packet.GetAPCData("GroupKingOfGunMessageData") as GroupKingOfGunMessageData;
            EventManager.Instance.RaiseEvent("GroupKingOfGunMessage", data);
        }
    }
}
