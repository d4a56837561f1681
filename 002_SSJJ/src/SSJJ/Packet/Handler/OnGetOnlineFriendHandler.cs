/*
 * Raises onGetOnlineFriend with the first parameter as received. No friend proxy state is updated
 * by this handler.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onGetOnlineFriendHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onGetOnlineFriend", apc.parameters[0]);

            }
        }

    }
}
