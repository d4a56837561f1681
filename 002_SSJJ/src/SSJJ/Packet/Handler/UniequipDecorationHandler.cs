/*
 * Unequips a decoration: it takes the slot position from the APC, clears that slot through
 * LobbyManager, then raises UnequipDecoration with the slot.
 */
using System;
using common.net;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    class UniequipDecorationHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                
                // Unboxed as Double, then truncated toward zero to long, e.g. 3.0 becomes 3.
                var slotPosition = (Double) apc.parameters[0];
               
                LobbyManager.Instance.unEquipDecoration((long)slotPosition);
                EventManager.Instance.RaiseEvent("UnequipDecoration", (long)slotPosition);
            }
        }
    }
}
