/*
 * Unpacks MechWarriorLvUpData and raises it unchanged as MechWarriorLvUp. The handler itself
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
    class MechWarriorLvUpHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            MechWarriorLvUpData data = packet.GetAPCData("MechWarriorLvUpData") as MechWarriorLvUpData;
            EventManager.Instance.RaiseEvent("MechWarriorLvUp", data);
        }
    }
}
