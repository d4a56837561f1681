/*
 * Raises onCurrentCallNumber with the first parameter as sent, leaving its type and meaning to
 * listeners.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class onCurrentCallNumber : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onCurrentCallNumber", apc.parameters[0]);
            }
        }
    }
}
