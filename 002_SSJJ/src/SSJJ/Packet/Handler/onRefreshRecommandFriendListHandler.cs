/*
 * Raises onRefreshRecommandFriend with the first parameter. onShowRecommandFriendListHandler
 * raises onShowRecommandFriend with the same index.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Packet;
using SSJJ.Model;
using SSJJ.Manager;
namespace SSJJ.Packet.Handler
{
    public class onRefreshRecommandFriendListHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onRefreshRecommandFriend", apc.parameters[0]);
            }
        }

    }
}
