/*
 * Stores parameter 0 as the history report list on the user's current rank bean, then raises
 * onGetHistory with the full parameter list. A rank bean must already be set.
 */
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;
namespace SSJJ.Packet.Handler
{
    public class onGetHistoryHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                LobbyManager.Instance.userInfo.rankBean.historyReport = list[0] as ArrayList;
                EventManager.Instance.RaiseEvent("onGetHistory", list);
            }
        }
    }
}
