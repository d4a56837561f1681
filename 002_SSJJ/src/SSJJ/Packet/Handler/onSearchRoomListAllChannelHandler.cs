/*
 * Takes the first APC parameter as an ArrayList and raises onSearchRoomListAllChannel with it,
 * storing nothing in LobbyManager; a first parameter of another type reaches listeners as null.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class onSearchRoomListAllChannelHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList channels = apc.parameters[0] as ArrayList;
                EventManager.Instance.RaiseEvent("onSearchRoomListAllChannel", channels);
            }
        }
    }
}
