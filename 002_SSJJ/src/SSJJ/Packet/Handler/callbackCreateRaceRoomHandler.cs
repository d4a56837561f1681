/*
 * Builds the client's race room from the reply. Parameter 0 is the room and parameter 1 is the
 * user list; both go to the race match proxy before callbackCreateRaceRoom is raised.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class callbackCreateRaceRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                ClientRaceRoom clientRoom =  list[0] as ClientRaceRoom;
                ArrayList userList = list[1] as ArrayList;
                LobbyManager.Instance.RaceMatchProxy.createRaceRoom(clientRoom,userList);
                EventManager.Instance.RaiseEvent("callbackCreateRaceRoom");
            }
        }
         
    }
}
