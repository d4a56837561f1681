/*
 * Stores the first APC parameter, as an ArrayList of reports, through
 * LobbyManager.setBattleReportInfos. Only then does it raise ShowCharacterBattleReport with no
 * argument, so listeners read the reports back from LobbyManager.
 */
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class callBackShowCharacterBattleReport : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList reports = apc.parameters[0] as ArrayList;
                LobbyManager.Instance.setBattleReportInfos(reports);
                EventManager.Instance.RaiseEvent("ShowCharacterBattleReport");
            }
        }
    }
}
