/*
 * Raises onCallbackGetMailPackById with no payload whenever the packet carries APC data. The
 * parameters themselves are not read.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;
using UnityEngine;




namespace SSJJ.Packet.Handler
{
    public class callbackGetMailPackById : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onCallbackGetMailPackById", null);
            }
        }

    }
}
