/*
 * Forwards the whole APC parameter list of a race room invitation to onInviteJoinRaceRoom
 * listeners without reading any entry.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class onInviteJoinRaceRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                EventManager.Instance.RaiseEvent("onInviteJoinRaceRoom", list);
            }
        }
         
    }
}
