/*
 * Raises a payload-free MissionSuccess event for any packet, without reading the packet's
 * contents.
 */
using SSJJ.Manager;
using UnityEngine;
using SSJJ.Model;
using SSJJ.UI;

using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class MissionSuccessHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
			EventManager.Instance.RaiseEvent("MissionSuccess");
        }


    }
}
