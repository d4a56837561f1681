/*
 * Loads the welfare shop list from the first APC parameter into the shop proxy, saves the second
 * parameter's string as its update time, then raises shop_welfareweaponlist.
 */
using System.Collections;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class GetWelfareShopListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList shoplist = apc.parameters[0] as ArrayList;
                LobbyManager.Instance.shopProxy.initWelfareShopInfo(shoplist);
                LobbyManager.Instance.shopProxy.welfareUpdataTime = apc.parameters[1].ToString();
                // Raised last, so listeners see both the list and the update time.
                EventManager.Instance.RaiseEvent("shop_welfareweaponlist");
            }
        }
    }
}
