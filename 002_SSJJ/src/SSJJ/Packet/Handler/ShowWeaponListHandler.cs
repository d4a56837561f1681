/*
 * Passes the KingOfGunShowWeaponListData payload of the packet to ShowWeaponList listeners as is,
 * or null if the payload has another type.
 */
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class ShowWeaponListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            KingOfGunShowWeaponListData weapons = packet.GetAPCData("KingOfGunShowWeaponListData") as KingOfGunShowWeaponListData;
            EventManager.Instance.RaiseEvent("ShowWeaponList", weapons);
        }


    }

}
