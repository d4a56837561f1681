/*
 * Forwards the whole parameter list of the enter-wait-queue callback as the callBackEnterWaitQueue
 * event, leaving interpretation to listeners.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class callBackEnterWaitQueue : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {

                EventManager.Instance.RaiseEvent("callBackEnterWaitQueue", apc.parameters);
            }
        }

    }
}
