/*
 * Passes the first parameter of the add-message callback to the lobby talk proxy's addMessage. The
 * parameter is cast to string, and becomes null if it is not one.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class callBackAddMessageHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.talkProxy.addMessage(apc.parameters[0] as string );
            }
        }

    }
}
