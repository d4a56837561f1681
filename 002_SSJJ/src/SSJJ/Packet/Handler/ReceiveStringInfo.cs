/*
 * Decodes the raw APC Content bytes with Encoding.Default and raises onGetStringInfo with the
 * resulting string and a null second argument; nothing happens when APC is null.
 */
using System.Text;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class ReceiveStringInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            if (packet.APC != null)
            {
                string log = Encoding.Default.GetString(packet.APC.Content);
                EventManager.Instance.RaiseEvent("onGetStringInfo", log, null);
            }
        }
    }
}
