/*
 * Passes the whole parameter list to the lobby scene's ChangeNameEvent, calling the scene directly
 * instead of raising an event.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Login;
using SSJJ.Packet;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class onChangePlayerName : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.Scene.ChangeNameEvent(apc.parameters);
            }
        }
    }
}
