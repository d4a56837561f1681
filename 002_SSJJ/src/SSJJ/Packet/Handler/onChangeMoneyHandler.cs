/*
 * Adds the signed change in parameter 0 to the stored money and raises changeMoney with that same
 * change; 500 stored and a packet of -120 leave 380.
 */
using SSJJ.Manager;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class onChangeMoneyHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                int money = (int)apcData.parameters[0];
                // 通知玩家信息变更
                LobbyManager.Instance.userInfo.money += money;
                EventManager.Instance.RaiseEvent("changeMoney", money);
            }
        }
    }

}
