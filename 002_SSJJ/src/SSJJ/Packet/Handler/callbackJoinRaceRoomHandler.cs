/*
 * Handles joining a race room the same way as creating one. The room and user list from parameters
 * 0 and 1 go to createRaceRoom, then callbackJoinRaceRoom is raised.
 */
using SSJJ.Manager;
using common.net;
using SSJJ.Model;
using System.Collections;
namespace SSJJ.Packet.Handler
{
    public class callbackJoinRaceRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                ClientRaceRoom clientRoom = list[0] as ClientRaceRoom;
                ArrayList userList = list[1] as ArrayList;
                LobbyManager.Instance.RaceMatchProxy.createRaceRoom(clientRoom, userList);
                EventManager.Instance.RaiseEvent("callbackJoinRaceRoom");
            }
        }
    }
}
