/*
 * Forwards the first APC parameter, cast to ArrayList, as the callBackShowRoomList argument. It
 * stores nothing in LobbyManager, so keeping the list is left to listeners.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class ShowRoomListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList rooms = apc.parameters[0] as ArrayList;
                EventManager.Instance.RaiseEvent("callBackShowRoomList", rooms);
            }
        }
    }
}
