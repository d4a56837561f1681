/*
 * When the lobby scene exists, delivers the notice to it directly, passing the message string and
 * a boolean flag. Without a scene it raises onFangChenMiNotice with only the first parameter.
 */
using common.net;
using UnityEngine;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class onFangChenMiNotice : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                if (LobbyManager.Instance.Scene != null)
                {
                    // The second parameter must be a boxed bool, or the unboxing cast throws.
                    LobbyManager.Instance.Scene.onFCMnMiNotice(apc.parameters[0] as string, (bool)apc.parameters[1]);
                }
                else
                {
                    EventManager.Instance.RaiseEvent("onFangChenMiNotice", apc.parameters[0]);
                }
            }
        }

    }
}
