/*
 * Forwards the APC parameter list of the race start reply to startRaceGame listeners without
 * reading or storing any entry.
 */
using SSJJ.Manager;
using common.net;
using SSJJ.Model;
using System.Collections;


namespace SSJJ.Packet.Handler
{
	public class startRaceGameHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList list = apc.parameters;
                EventManager.Instance.RaiseEvent("startRaceGame", list);                
            } 
        }
    }
}
