/*
 * Unpacks MechHumanLvUpData and raises it unchanged as the MechHumanLvUp event. No manager state
 * is changed here.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    class MechHumanLvUpHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            MechHumanLvUpData data = packet.GetAPCData("MechHumanLvUpData") as MechHumanLvUpData;
            EventManager.Instance.RaiseEvent("MechHumanLvUp", data);
        }
    }
}
