/*
 * Raises onBatchInviteJoinRaceRoom with only the first APC parameter rather than the whole list,
 * unlike the single race invite handler, which passes the full list.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class onBatchInviteJoinRaceRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                EventManager.Instance.RaiseEvent("onBatchInviteJoinRaceRoom", list[0]);
            }
        }
         
    }
}
