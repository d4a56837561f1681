/*
 * Hands the entire APC to callbackCountryRankDes listeners without reading any parameters; nothing
 * is raised when the packet has no APC.
 */
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class callbackCountryRankDes : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("callbackCountryRankDes",apc);
            }
        }
    }
}
