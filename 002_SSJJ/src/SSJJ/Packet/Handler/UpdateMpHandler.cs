/*
 * Raises UpdateMp with the packet's UpdateMpData payload. A payload of another type is raised as
 * null.
 */
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    class UpdateMpHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket (TcpPacket packet)
        {
            UpdateMpData data = packet.GetAPCData ("UpdateMpData") as UpdateMpData;
            EventManager.Instance.RaiseEvent ("UpdateMp", data);
        }
    }
}
