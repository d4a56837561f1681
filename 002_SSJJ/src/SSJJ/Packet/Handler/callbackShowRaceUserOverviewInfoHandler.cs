/*
 * Adds the race user overview info from parameter 0 to the race match proxy, then raises
 * callbackShowRaceUserOverviewInfo with that info's cId as the argument.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class callbackShowRaceUserOverviewInfoHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
				ClientRaceUserOverviewInfo info = list[0] as ClientRaceUserOverviewInfo;
                LobbyManager.Instance.RaceMatchProxy.addRacePop(info);
                EventManager.Instance.RaiseEvent("callbackShowRaceUserOverviewInfo",info.cId);
            }
        }
         
    }
}
