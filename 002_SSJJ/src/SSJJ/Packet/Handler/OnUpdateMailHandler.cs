/*
 * Updates a mail in the mail proxy from the first parameter. It then raises updateMail with no
 * payload, after the proxy has changed.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class onUpdateMailHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.mailProxy.updateMail(apc.parameters[0]);
                EventManager.Instance.RaiseEvent("updateMail", null);
            }
        }
    }
}
