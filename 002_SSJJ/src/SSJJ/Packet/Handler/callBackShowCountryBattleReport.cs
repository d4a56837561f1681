/*
 * Works like the character report handler: the first APC parameter goes to
 * LobbyManager.setCountryBattleReportInfos before the argument-less OnShowCountryBattleReport
 * event fires, so listeners fetch the stored reports.
 */
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class callBackShowCountryBattleReport : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList reports = apc.parameters[0] as ArrayList;
                LobbyManager.Instance.setCountryBattleReportInfos(reports);
                EventManager.Instance.RaiseEvent("OnShowCountryBattleReport");
            }
        }
    }
}
