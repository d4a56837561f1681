/*
 * Equips the decoration whose id arrives as the first parameter, then raises EquipDecoration with
 * the same id.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    class EquipDecorationHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                object[] args = apc.parameters.ToArray();
                // The id must be boxed as a double, or the unboxing cast throws. It is truncated
                // to long, so 12345.0 becomes 12345.
                double id = (double)args[0];
                LobbyManager.Instance.EquipDecoration((long)id);
                EventManager.Instance.RaiseEvent("EquipDecoration", (long)id);

            } 
        }

    }
}
