/*
 * Unpacks MechWarriorMaxScoreData and raises it unchanged as MechWarriorMaxScore. The handler
 * itself changes no manager state.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    class MechWarriorMaxScoreHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            MechWarriorMaxScoreData data = packet.GetAPCData("MechWarriorMaxScoreData") as MechWarriorMaxScoreData;
            EventManager.Instance.RaiseEvent("MechWarriorMaxScore", data);
        }
    }
}
