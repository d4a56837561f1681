/*
 * Syncs the section clock from the server's elapsed time. It derives remainTime from the room's
 * SectionTime, raises PastTime with it and backdates SectionStartTime, and it starts a new section
 * when the value is zero.
 */
using System;
using SSJJ.Manager;
using common.net;
using SSJJ.Data;
using SSJJ.Utility;
using SSJJ.Battle;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
    public class StartSectionHandler : TcpPacketHandler
    {
        BattleScene scene;

        public override void HandleTcpPacket(TcpPacket packet)
        {
            TimeData tm = packet.GetAPCData("TimeData") as TimeData;
            
            // With WinCondition 2 and no SectionTime yet, WinScore is read as minutes; for
            // example, 5 gives 300000 ms.
            if(BattleGameManager.Instance.RoomData.WinCondition==2 && BattleGameManager.Instance.RoomData.SectionTime == 0)
                BattleGameManager.Instance.RoomData.SectionTime = BattleGameManager.Instance.RoomData.WinScore*60000;
            int fullTime = BattleGameManager.Instance.RoomData.SectionTime;
			int remainTime=fullTime-tm.Time;
			EventManager.Instance.RaiseEvent ("PastTime", remainTime);
			if(tm.Time==0)
				TimeManager.Instance.SectionStartTime = DateTime.MinValue;
			else				
				TimeManager.Instance.SectionStartTime = DateTime.Now.AddMilliseconds(-remainTime);
			
			if (remainTime == 0) {
				MyPlayerManager.Instance.allKillInfoChanged = true;
				EventManager.Instance.RaiseEvent("StartNewSection", null);
			}
        }
    }
}
