/*
 * Raises callBackCastingArtifact with the whole APC object when one is present and leaves
 * unpacking the parameters to listeners.
 */
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class callBackCastingArtifact : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("callBackCastingArtifact", apc);
            }
        }
    }
}
