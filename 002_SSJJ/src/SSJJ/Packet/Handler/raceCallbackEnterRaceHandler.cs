/*
 * Reads parameter 1 as a long user ID with Convert.ToInt64 and raises raceCallbackEnterRace with
 * it; parameter 0 is not read.
 */
using System;
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class raceCallbackEnterRaceHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                long userId = Convert.ToInt64(list[1]);
                EventManager.Instance.RaiseEvent("raceCallbackEnterRace", userId);
            }
        }
         
    }
}
