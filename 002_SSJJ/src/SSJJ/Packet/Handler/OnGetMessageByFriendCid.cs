/*
 * Stores a friend's message list under the friend id taken from index 0, then raises
 * GetMessageByFriendCid with that id. The id must be a boxed int, and a non-ArrayList list arrives
 * as null.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
using System.Collections;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class onGetMessageByFriendCid : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
      {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.talkProxy.setFriendMessage((int)apc.parameters[0],apc.parameters[1] as ArrayList );
                EventManager.Instance.RaiseEvent("GetMessageByFriendCid", apc.parameters[0]);
            }
        }

    }
}
