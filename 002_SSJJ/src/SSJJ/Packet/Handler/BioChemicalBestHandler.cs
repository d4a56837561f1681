/*
 * Fetches the payload by the type name BiochemicalBestData and forwards it unchanged to BioBest
 * event listeners.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class BioChemicalBestHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            BiochemicalBestData messageData = packet.GetAPCData("BiochemicalBestData") as BiochemicalBestData;
            EventManager.Instance.RaiseEvent("BioBest", messageData);
        }
    }
}
