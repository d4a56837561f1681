/*
 * Uses the same IntData unwrapping as bioDamage: the integer value, not the IntData object,
 * becomes the BioDeadPlayerNum argument.
 */
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class BioDeadPlayerNumHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            IntData num = packet.GetAPCData("IntData") as IntData;
            EventManager.Instance.RaiseEvent("BioDeadPlayerNum", num.Data);
        }
    }
}
