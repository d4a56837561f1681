/*
 * Extracts the DeathMatchMessageData payload and raises it unchanged under an event name identical
 * to the payload type name.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    class DeathMatchMessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            DeathMatchMessageData data = packet.GetAPCData("DeathMatchMessageData") as DeathMatchMessageData;
            EventManager.Instance.RaiseEvent("DeathMatchMessageData", data);
        }
    }
}
