/*
 * Receives the player's new GP total, stores it and raises changeGP with the difference from the
 * old value.
 */
using SSJJ.Manager;
using common.net;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class onChangeGPHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                int gp = (int)apcData.parameters[0];
                // The difference is taken before the stored value is overwritten; old 100 and new
                // 150 give 50.
                int add = gp - LobbyManager.Instance.userInfo.gp;
                // 通知玩家信息变更
                LobbyManager.Instance.userInfo.gp = gp;
                EventManager.Instance.RaiseEvent("changeGP", add);
            }
        }
    }
}
