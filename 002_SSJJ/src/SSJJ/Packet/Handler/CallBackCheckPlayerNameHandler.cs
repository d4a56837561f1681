/*
 * Relays a name-check result. The first parameter is converted to a 16-bit integer, widened to
 * int, and raised as callBackCheckPlayerName for listeners.
 */
using System;
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Login;
using SSJJ.Packet;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class callBackCheckPlayerNameHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int status = Convert.ToInt16(apc.parameters[0]);
                EventManager.Instance.RaiseEvent("callBackCheckPlayerName", status);
            }
        }

    }
}
