/*
 * After a race battle, passes parameter 0, taken as an ArrayList, to updateZhanJi on the race
 * match proxy, then raises onChangeRankScoreAfterRaceBattle.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class onChangeRankScoreAfterRaceBattleHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                LobbyManager.Instance.RaceMatchProxy.updateZhanJi (list[0] as ArrayList);
                EventManager.Instance.RaiseEvent("onChangeRankScoreAfterRaceBattle");
            }
        }
         
    }
}
