/*
 * Handles two shop replies from the server: the result of a purchase, and a welfare-shop purchase
 * whose goods id the shop proxy records and then announces.
 */
using SSJJ.Manager;
using common.net;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class callBackBuyHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                // Parameter 0 is the result code: 0 hands the whole parameter list to the shop
                // proxy as a success, and any other value goes to LobbyManager as the failure
                // code.
                int code = (int)apcData.parameters[0];
                if (code != 0)
                {
                    LobbyManager.Instance.executeBuyFailed(code);
                }
                else
                {
                    LobbyManager.Instance.shopProxy.executeBuySucceed(apcData.parameters);
                }
            }
        }
    }

    public class callBackBuyWelfareShopGoods : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                int goodsId = (int)apcData.parameters[0];
                // The goods id is added at most once, but the refresh event is raised even when it
                // was already recorded.
                if (!LobbyManager.Instance.shopProxy.welfareShopGoodsRecordList.Contains(goodsId))
                {
                    LobbyManager.Instance.shopProxy.welfareShopGoodsRecordList.Add(goodsId);
                }
                EventManager.Instance.RaiseEvent("refreshWelfareShopGoods", null);
            }
        }
    }
}
