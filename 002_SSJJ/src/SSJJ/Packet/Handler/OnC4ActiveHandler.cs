/*
 * Copies the C4 active flag and time from the packet into the battle game manager, where other
 * code can read them.
 */
using SSJJ.Data;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
    public class OnC4ActiveHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            C4ActiveData data = packet.GetAPCData("C4ActiveData") as C4ActiveData;
            BattleGameManager.Instance.c4Active = data.Active;
            BattleGameManager.Instance.c4Time = data.Time;
        }
    }
}
