/*
 * Stores the server time from the first APC parameter in LobbyManager.sysTime and in
 * LobbyTimeManager, together with the second parameter as an int, then raises onSyncServerTime.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;
using System;

namespace SSJJ.Packet.Handler
{
    public class SyncServerTimeHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (null != apc)
            {
                long serverTime=Convert.ToInt64(apc.parameters[0]);
                LobbyManager.sysTime=serverTime;
				LobbyTimeManager.Instance.SetServerTime(serverTime,(int)apc.parameters[1]);
                EventManager.Instance.RaiseEvent("onSyncServerTime");
            }
        }
    }
}
