/*
 * Passes parameter 0, converted to an int, and parameter 1, unboxed as a bool, to
 * refreshRaceUserStatus on the race match proxy, then raises callbackRefreshRaceUserStatus.
 */
using System;
using common.net;
using SSJJ.Manager;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class callbackRefreshRaceUserStatusHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                LobbyManager.Instance.RaceMatchProxy.refreshRaceUserStatus(Convert.ToInt32(list[0]), (bool)list[1]);
                EventManager.Instance.RaiseEvent("callbackRefreshRaceUserStatus");
            }
        }
         
    }
}
