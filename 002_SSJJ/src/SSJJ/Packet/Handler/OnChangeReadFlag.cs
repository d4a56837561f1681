/*
 * Reads the packet's APC data when present but takes no further action with it. No event or state
 * change follows.
 */
using common.net;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Packet;
using SSJJ.Model;
namespace SSJJ.Packet.Handler
{
    public class onChangeReadFlag : TcpPacketHandler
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
