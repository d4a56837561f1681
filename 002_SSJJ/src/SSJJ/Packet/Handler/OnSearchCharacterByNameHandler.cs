/*
 * Registers the found character with the friend proxy as a temporary user. It then raises
 * onSearchCharacterByName with the first parameter, and the value addTempUser returns is not used.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onSearchCharacterByNameHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                var args = apc.parameters;
                LobbyManager.Instance.friendProxy.addTempUser(args);
                EventManager.Instance.RaiseEvent("onSearchCharacterByName", args[0]);
            }
        }

    }
}
