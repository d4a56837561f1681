/*
 * Raises clearForNewSection first and then calls BattleGameManager's
 * PlayerInfoList.startNewSection, so listeners run before that call; the packet's contents are not
 * read.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;
using SSJJ.Model;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
    public class clearForNewSectionHandler:TcpPacketHandler 
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            EventManager.Instance.RaiseEvent("clearForNewSection");
            BattleGameManager.Instance.PlayerInfoList.startNewSection();
        }
    }
}
