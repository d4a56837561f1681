/*
 * Raises the same ShowChangeHero event as the hero handler, but with true as its argument.
 */
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class ShowChangeWomanHeroHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            EventManager.Instance.RaiseEvent("ShowChangeHero", true);
        }


    }

}
