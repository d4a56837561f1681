/*
 * Handles the shop list reply: takes the list from the first APC parameter, stores it in the lobby
 * manager and in the shop proxy, then raises ShopInfoOK.
 */
using System.Collections;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class GetShopListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int mainPageId = (int)apc.parameters[1];
                ArrayList shoplist = apc.parameters[0] as ArrayList;
                LobbyManager.Instance.setShopinfos(shoplist);
                LobbyManager.Instance.shopProxy.initShopInfo(shoplist);
                // Raised only after both stores are filled, so listeners see the new list.
                EventManager.Instance.RaiseEvent("ShopInfoOK");                
            }
        }
    }
}
