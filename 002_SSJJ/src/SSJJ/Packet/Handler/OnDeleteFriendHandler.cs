/*
 * Deletes a friend by the first parameter. The parameter must be a boxed int for the unboxing cast
 * to succeed.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class onDeleteFriendHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.friendProxy.deleteFriend((int)apc.parameters[0]);
            }
        }

    }
}
