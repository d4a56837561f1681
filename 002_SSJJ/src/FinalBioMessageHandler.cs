/*
 * Turns the packet into its FinalBioMessageData payload and rebroadcasts it unchanged as the
 * FinalBioMessage event.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Packet;

public class FinalBioMessageHandler : TcpPacketHandler
{
    public override void HandleTcpPacket(TcpPacket packet)
    {          
        FinalBioMessageData data = packet.GetAPCData("FinalBioMessageData") as FinalBioMessageData;
        EventManager.Instance.RaiseEvent("FinalBioMessage", data);
    }
}
