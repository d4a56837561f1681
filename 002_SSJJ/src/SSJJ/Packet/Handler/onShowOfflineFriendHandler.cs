/*
 * Passes the list at index 0 to the lobby's setFriends, exactly as onShowFriendHandler does. A
 * value that is not an ArrayList arrives as null.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using System.Collections;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onShowOfflineFriendHandler : TcpPacketHandler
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
