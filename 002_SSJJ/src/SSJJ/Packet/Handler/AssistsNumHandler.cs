/*
 * Raises OnPacket_AssistsNum with a null argument for every packet and reads nothing from the
 * packet itself.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Event;

namespace SSJJ.Packet.Handler
{
    public class AssistsNumHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            EventManager.Instance.RaiseEvent("OnPacket_AssistsNum", null);
        }
    }
}
