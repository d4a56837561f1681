/*
 * Adds the joining race user from the first APC parameter to the race match proxy, then raises
 * callbackRaceUserJoin without an argument.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class callbackRaceUserJoinHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                LoginRaceUser info = list[0] as LoginRaceUser;
                LobbyManager.Instance.RaceMatchProxy.addUser(info);
                EventManager.Instance.RaiseEvent("callbackRaceUserJoin");
            }
        }
         
    }
}
