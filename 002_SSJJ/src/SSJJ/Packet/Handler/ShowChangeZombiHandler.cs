/*
 * Reads an IntData payload from the packet and raises ShowChangeZombi with its integer as the id.
 */
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class ShowChangeZombiHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            IntData integer = packet.GetAPCData("IntData") as IntData;
            int id = integer.Data;
            EventManager.Instance.RaiseEvent("ShowChangeZombi", id);
        }


    }

}
