/*
 * Takes the first APC parameter as an ArrayList of channels and raises onCallChannelList with it.
 * LobbyManager.channelId is reset to 0 before the event, so listeners see the reset value.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class ChannelsProxyHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList channels = apc.parameters[0] as ArrayList;
                LobbyManager.Instance.channelId = 0;
                EventManager.Instance.RaiseEvent("onCallChannelList", channels);
            }
        }
    }
}
