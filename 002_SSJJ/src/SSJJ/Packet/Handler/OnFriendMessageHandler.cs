/*
 * Raises onFriendMessage with the first parameter as received. Storing or showing the message is
 * left to listeners.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class onFriendMessageHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onFriendMessage", apc.parameters[0]);
            }
        }

    }
}
