/*
 * Unwraps the IntData payload and raises bioDamage with its Data value rather than with the
 * wrapper object.
 */
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class BioDamageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            IntData num = packet.GetAPCData("IntData") as IntData;
            EventManager.Instance.RaiseEvent("bioDamage", num.Data);
        }
    }
}
