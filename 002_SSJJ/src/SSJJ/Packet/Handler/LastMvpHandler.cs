/*
 * Unpacks LastMvpData and raises it unchanged under the LastMvpData event name for whatever
 * listeners are subscribed.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class LastMvpHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {          
            LastMvpData data = packet.GetAPCData("LastMvpData") as LastMvpData;
            EventManager.Instance.RaiseEvent("LastMvpData", data);
        }
    }
}
