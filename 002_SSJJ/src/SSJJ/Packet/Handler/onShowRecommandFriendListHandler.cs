/*
 * Raises onShowRecommandFriend with the first parameter. onRefreshRecommandFriendListHandler uses
 * the same index under the onRefreshRecommandFriend name.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onShowRecommandFriendListHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onShowRecommandFriend", apc.parameters[0]);

            }
        }

    }
}
