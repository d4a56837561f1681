/*
 * Builds a BeingHitEventEntity from the BeingHitEventEntityData payload, with null as the second
 * argument, and hands it straight to MyPlayerManager.BeingHitProcess; no event is raised.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;
using SSJJ.Model.Entity;

namespace SSJJ.Packet.Handler
{
    public class BeingHitMessageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            BeingHitEventEntityData entityData = packet.GetAPCData("BeingHitEventEntityData") as BeingHitEventEntityData;
            BeingHitEventEntity beingHitEventEntity = BeingHitEventEntity.CreateBeingHitEventEntity(entityData, null);
            MyPlayerManager.Instance.BeingHitProcess(beingHitEventEntity);
        }
    }
}
