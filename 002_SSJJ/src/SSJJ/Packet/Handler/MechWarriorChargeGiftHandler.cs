/*
 * Unpacks MechWarriorChargeGiftData and raises it unchanged as MechWarriorChargeGift. Any handling
 * of the gift happens in the event's listeners.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    class MechWarriorChargeGiftHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            MechWarriorChargeGiftData data = packet.GetAPCData("MechWarriorChargeGiftData") as MechWarriorChargeGiftData;
            EventManager.Instance.RaiseEvent("MechWarriorChargeGift", data);
        }
    }
}
