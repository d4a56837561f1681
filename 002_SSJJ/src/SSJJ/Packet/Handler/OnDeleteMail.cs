    

/*
 * Raises mail_deteleMail with the whole APC object rather than just its parameters.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onDeleteMail: TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                  EventManager.Instance.RaiseEvent("mail_deteleMail", apc);
            }
        }
    }
}
