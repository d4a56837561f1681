/*
 * Adds the first parameter to the mail proxy as a friend mail. It then raises updateFriendMail
 * with no payload, after the proxy has been updated.
 */
using common.net;
using SSJJ.Manager;
using UnityEngine;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class onAddFriendMailHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.mailProxy.addFriendMail(apc.parameters[0]);
                EventManager.Instance.RaiseEvent("updateFriendMail", null);

            }
        }

    }
}
