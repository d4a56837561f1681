/*
 * Deletes a friend mail whose id arrives boxed as a double and is truncated to long. It then
 * raises updateFriendMail with no payload.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class onDeleteFriendMailHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.mailProxy.deleteFriendMail((long)(double)apc.parameters[0]);
                EventManager.Instance.RaiseEvent("updateFriendMail", null);
            }
        }

    }
}
