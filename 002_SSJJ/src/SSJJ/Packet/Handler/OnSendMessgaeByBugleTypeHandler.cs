/*
 * Forwards the whole parameter list of the bugle-send reply as onSendMessgaeByBugleType. The talk
 * proxy is not touched here.
 */
using common.net;
using SSJJ.UI;
using SSJJ.Manager;
using SSJJ.Packet;
using SSJJ.Model;
namespace SSJJ.Packet.Handler
{
    public class onSendMessgaeByBugleTypeHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onSendMessgaeByBugleType", apc.parameters);
            }
        }

    }
}
