/*
 * Passes the first APC parameter, turned into a string with ToString, to the shop proxy's welfare
 * record setup; a packet without APC data changes nothing.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class GetWelfareShopGoodsRecordInfoHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                string info = apc.parameters[0].ToString();
                LobbyManager.Instance.shopProxy.initWelfareShopGoodsRecordInfo(info);
            }
        }
    }
}
