/*
 * Passes the BigHeadProgressData payload directly to MyPlayerManager's _bigHeadData through
 * bigheadGrowuoChanged, so it updates state instead of raising an event.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class BigHeadProgressHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            BigHeadProgressData messageData = packet.GetAPCData("BigHeadProgressData") as BigHeadProgressData;
            MyPlayerManager.Instance._bigHeadData.bigheadGrowuoChanged(messageData);
        }
    }
}
