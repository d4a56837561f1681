/*
 * Passes the DamageCountData payload, looked up by its type name, unchanged to DamageCount
 * listeners through EventManager.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    class DamageCountHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            DamageCountData messageData = packet.GetAPCData("DamageCountData") as DamageCountData;
            EventManager.Instance.RaiseEvent("DamageCount", messageData);
        }
    }
}
