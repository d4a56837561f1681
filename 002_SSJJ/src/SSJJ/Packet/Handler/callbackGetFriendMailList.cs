/*
 * Sets the friend mail list from index 0, which becomes null if it is not an ArrayList. It then
 * raises updateFriendMail, the same event the add and delete friend mail handlers raise.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using System.Collections;
using SSJJ.Packet;
using UnityEngine;
namespace SSJJ.Packet.Handler
{
    public class callbackGetFriendMailList : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.mailProxy.setFriendMailList(apc.parameters[0] as ArrayList);
                EventManager.Instance.RaiseEvent("updateFriendMail", null);
            }
        }

    }
}
