/*
 * Unpacks MechWarriorMessageData and raises it unchanged as MechWarriorMessage. The handler itself
 * changes no manager state.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    class MechWarriorMessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            MechWarriorMessageData data = packet.GetAPCData("MechWarriorMessageData") as MechWarriorMessageData;
            EventManager.Instance.RaiseEvent("MechWarriorMessage", data);
        }
    }
}
