/*
 * Adds the first parameter to the mail proxy, then raises addMail with no payload. The proxy is
 * updated before listeners run.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class onAddMailHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.mailProxy.addMail(apc.parameters[0]);
                EventManager.Instance.RaiseEvent("addMail", null);
            }
        }
    }
}
