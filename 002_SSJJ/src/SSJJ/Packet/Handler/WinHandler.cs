/*
 * Raises the Win event on EventManager each time this packet arrives, ignoring its contents.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
    public class WinHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {


            EventManager.Instance.RaiseEvent("Win");
        }
    }
   


}
