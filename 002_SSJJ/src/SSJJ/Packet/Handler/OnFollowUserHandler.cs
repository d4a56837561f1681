/*
 * Forwards the whole parameter list of the follow-user reply as the onFollowUser event. No proxy
 * or lobby state changes here.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onFollowUserHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onFollowUser", apc.parameters);

            }
        }

    }
}
