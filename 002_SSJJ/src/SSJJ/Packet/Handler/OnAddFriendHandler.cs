/*
 * Hands the first parameter, as an untyped object, to the friend proxy's addFriend. No event is
 * raised here.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onAddFriendHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {

                LobbyManager.Instance.friendProxy.addFriend(apc.parameters[0]);
            }
        }

    }
}
