/*
 * Replaces the user's rank bean with parameter 0 cast to RankUserBean, then raises ChangeRank; a
 * parameter of another type leaves the bean null.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class onChangeRankHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.userInfo.rankBean = apc.parameters[0] as RankUserBean;
                EventManager.Instance.RaiseEvent("ChangeRank");
            }
        }
         
    }
}
