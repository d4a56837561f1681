/*
 * Copies HitPlayerInfo into the static GameServerSetup before raising GameSetup, so listeners
 * reacting to the event already read the new value.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class GameSetupHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            GameServerSetupData data = packet.GetAPCData("GameServerSetupData") as GameServerSetupData;
            GameServerSetup.hitPlayerInfo = data.HitPlayerInfo;
            EventManager.Instance.RaiseEvent("GameSetup", data);
        }
    }
}
