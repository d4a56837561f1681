/*
 * Unlike the GP handler, the packet carries a change rather than a total: it is added to the
 * stored gold and raised as changeGold; 200 stored and -30 received leave 170.
 */
using SSJJ.Manager;
using common.net;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class onChangeGoldHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                int gold = (int)apcData.parameters[0];
                // 通知玩家信息变更
                LobbyManager.Instance.userInfo.gold += gold;
                EventManager.Instance.RaiseEvent("changeGold", gold);
            }
        }
    }

}
