/*
 * Interprets a channel-entry reply from the APC parameters. A first parameter below one is treated
 * as a failure and clears LobbyManager.currChannel; otherwise the second parameter becomes
 * channelId and onEnterChannel is raised with it.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class EnterChannelSuccessHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int channelRoomCount = (int)apc.parameters[0];
                // For example, a first parameter of 0 raises onEnterChannelFail with 0 and never
                // reads parameter 1.
                if (channelRoomCount < 1)
                {
                    EventManager.Instance.RaiseEvent("onEnterChannelFail", channelRoomCount);
                    LobbyManager.Instance.currChannel = null;
                }
                else
                {
                    int chanelId = (int)apc.parameters[1];
                    LobbyManager.Instance.channelId = chanelId;
                    EventManager.Instance.RaiseEvent("onEnterChannel", chanelId);
                }
            }
        }
    }
}
