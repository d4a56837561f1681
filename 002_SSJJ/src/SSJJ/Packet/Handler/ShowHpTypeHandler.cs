/*
 * Forwards the packet's HpTypeData payload unchanged to ShowHpType listeners; the as-cast gives
 * null if the payload has another type.
 */
using SSJJ.Data;
using SSJJ.Manager;


namespace SSJJ.Packet.Handler
{
    class ShowHpTypeHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            HpTypeData hpType = packet.GetAPCData("HpTypeData") as HpTypeData;
            EventManager.Instance.RaiseEvent("ShowHpType", hpType);
        }
    }
}
