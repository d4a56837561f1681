/*
 * Raises the ShowChangeHero event with false when this packet arrives; the woman-hero handler
 * raises it with true.
 */
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class ShowChangeHeroHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            EventManager.Instance.RaiseEvent("ShowChangeHero", false);
        }


    }

}
