/*
 * Stores the IntData value as the battle manager's reliveTime. No event is raised for the change.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;

namespace SSJJ.Packet.Handler
{
    public class IntDataHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            IntData data = packet.GetAPCData("IntData") as IntData;
            BattleGameManager.Instance.reliveTime = data.Data;
        }
    }
}
