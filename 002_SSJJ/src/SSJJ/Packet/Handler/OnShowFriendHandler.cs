/*
 * Passes the list at index 0 to the lobby's setFriends, the same call onShowOfflineFriendHandler
 * makes. A value that is not an ArrayList reaches setFriends as null.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using System.Collections;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onShowFriendHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                object[] args = apc.parameters.ToArray();
                LobbyManager.Instance.setFriends(args[0] as ArrayList);              
            }
        }

    }
}
