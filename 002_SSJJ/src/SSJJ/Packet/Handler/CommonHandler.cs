/*
 * A reusable handler whose event name is fixed when it is constructed. For each packet that has an
 * APC, it triggers that name on EventDispatcher rather than EventManager and passes the raw
 * parameters list.
 */
using SSJJ.Event;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class CommonHandler : TcpPacketHandler
    {
        string handlerName = null;

        public CommonHandler(string handlerName)
        {
            this.handlerName = handlerName;
        }

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventDispatcher.TriggerEvent(handlerName, apc.parameters);
            }
        }
    }
}
