/*
 * Calls leaveRaceRoom on the race match proxy with parameter 0 unboxed as an int, then raises
 * callbackleaveRaceRoom.
 */
using SSJJ.Manager;
using common.net;
using System.Collections;
namespace SSJJ.Packet.Handler
{
    public class callbackleaveRaceRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                // A plain (int) unbox throws unless the boxed value is exactly an int.
                LobbyManager.Instance.RaceMatchProxy.leaveRaceRoom((int)list[0]);
                EventManager.Instance.RaiseEvent("callbackleaveRaceRoom");
            }
        }
    }
}
