/*
 * Reads the packet's APC data when present and does nothing further with it. No event or state
 * change follows.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;
using UnityEngine;


namespace SSJJ.Packet.Handler
{
    public class onGetAllMailPacks : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
            }
        }

    }
}
