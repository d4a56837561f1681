/*
 * Reads parameter 1 as cId and parameter 0 as rId with Convert.ToInt32, passes them to
 * raceUserLeave in that order, then raises callbackRaceUserLeave with cId.
 */
using System;
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class callbackRaceUserLeaveHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                // Convert.ToInt32 accepts any boxed numeric type, unlike a direct (int) unbox.
                int cId = Convert.ToInt32(list[1]);
                int rId = Convert.ToInt32(list[0]);
                LobbyManager.Instance.RaceMatchProxy.raceUserLeave(cId, rId);
                EventManager.Instance.RaiseEvent("callbackRaceUserLeave",cId);
            }
        }
         
    }
}
