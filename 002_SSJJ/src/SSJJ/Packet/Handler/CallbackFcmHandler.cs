/*
 * Stores the first parameter as the user's isadult value and raises callbackFcmHandler with that
 * raw parameter.
 */
using common.net;
using SSJJ.Manager;
using UnityEngine;
namespace SSJJ.Packet.Handler
{
    public class callbackFcmHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                object[] args = apc.parameters.ToArray();
                // The parameter must be a numeric string. A non-string becomes null through 'as',
                // and int.Parse then throws.
                LobbyManager.Instance.userInfo.isadult = int.Parse(args[0] as string);
                EventManager.Instance.RaiseEvent("callbackFcmHandler", args[0]);
            }
        }

    }
}
