/*
 * Takes the first APC parameter as a single battle report and stores it in the lobby manager, both
 * as race battle data and as report info. It then raises ShowSingleBattleReport with the whole
 * parameter list.
 */
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;
namespace SSJJ.Packet.Handler
{
    public class callBackShowSingleBattleReport : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                if (list != null)
                {
                    LobbyManager.Instance.setRaceBattleData(list[0]);
                    LobbyManager.Instance.setRaceBattleReportInfos(list[0]);
                }               
                // Raised even when the parameter list is null, so listeners get a null argument in
                // that case.
                EventManager.Instance.RaiseEvent("ShowSingleBattleReport", list);
            }
        }
    }
}
