/*
 * Reads GameMessageData and raises GameMessageDataChange with only its Type field, so listeners
 * never receive the rest of the payload.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;

namespace SSJJ.Packet.Handler
{
    public class GameMessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            GameMessageData data = packet.GetAPCData("GameMessageData") as GameMessageData;
            EventManager.Instance.RaiseEvent("GameMessageDataChange", data.Type);
        }
    }
}
