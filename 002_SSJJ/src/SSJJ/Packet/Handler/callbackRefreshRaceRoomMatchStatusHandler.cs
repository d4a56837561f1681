/*
 * Sets the race match proxy's status from the first APC parameter, converted with Convert.ToInt32,
 * then raises callbackRefreshRaceRoomMatchStatus so listeners can read the new status.
 */
using System;
using common.net;
using SSJJ.Manager;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class callbackRefreshRaceRoomMatchStatusHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;

                LobbyManager.Instance.RaceMatchProxy.status = Convert.ToInt32(list[0]);
                EventManager.Instance.RaiseEvent("callbackRefreshRaceRoomMatchStatus");
            }
        }
         
    }
}
