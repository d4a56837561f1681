/*
 * Handles daily-task packets. Two handlers store the ClientDailyTaskBean from the first APC
 * parameter, sort its dailyTaskArr with SortDailyTaskData and raise onGetDailyTaskInfo, while two
 * gift handlers pass the whole APC to their own events.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;
using System;
using SSJJ.Model;
using System.Collections;

 
namespace SSJJ.Packet.Handler
{
	//用于日常任务的排序
	internal class SortDailyTaskData : IComparer
	{
		/// <summary>
		/// Orders tasks by IsCompleted ascending, then by order ascending; for example, IsCompleted
		/// values 0 and 1 give -1, putting the first task ahead. When tpDataList is empty, InitXml
		/// runs before comparing.
		/// </summary>
		int IComparer.Compare (Object a, Object b)
		{
			if(LobbyManager.Instance.tpDataList.Count == 0)
			{
				LobbyManager.Instance.InitXml();
			}

			if(((DailyTaskData)a).IsCompleted() != ((DailyTaskData)b).IsCompleted()){
				return ((DailyTaskData)a).IsCompleted() - ((DailyTaskData)b).IsCompleted();
			}
			return ((DailyTaskData)a).order - ((DailyTaskData)b).order;
     	}
	} 
	
	public class onGetDailyTaskInfoHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
                LobbyManager.Instance.CDTaskBean = apc.parameters[0] as ClientDailyTaskBean;
                
                SortDailyTaskData sort = new SortDailyTaskData();
                // Compare casts both arguments, so every element of dailyTaskArr must be a
                // DailyTaskData.
                LobbyManager.Instance.CDTaskBean.dailyTaskArr.Sort(sort);
                    
				EventManager.Instance.RaiseEvent ("onGetDailyTaskInfo");
			}
		}
	}
	
		public class onUpdateDailyTaskInfoHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
	            LobbyManager.Instance.CDTaskBean = apc.parameters[0] as ClientDailyTaskBean;
                
    
				SortDailyTaskData sort = new SortDailyTaskData();
                LobbyManager.Instance.CDTaskBean.dailyTaskArr.Sort(sort);
                
				// Raises the same event name as onGetDailyTaskInfoHandler, so listeners treat both
				// packets alike.
				EventManager.Instance.RaiseEvent ("onGetDailyTaskInfo");
			}
		}
	}

	
	public class onGetDailyTaskGiftHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
				int dailyTaskid = Convert.ToInt16( apc.parameters[0]);//序列号(日常任务xml表id的合集)
                int status = Convert.ToInt16(apc.parameters[1]);//状态（0：还没收集；1：已经接收；2：已经完成；3：数据错误）
                
				// Listeners receive the whole APC rather than the two values read above.
				EventManager.Instance.RaiseEvent ("onGetDailyTaskGift",apc);
			}
		}
	}
	
	public class onGetDailyTreasureGiftHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
				int type = Convert.ToInt16( apc.parameters[0]);//状态
				string items = apc.parameters[1]as string ;//物品ID集合 多个道具之间用逗号，分割
                int topExp = Convert.ToInt16(apc.parameters[2]);//获得金币 
				EventManager.Instance.RaiseEvent ("onGetDailyTreasureGift",apc);
			}
		}
	}
}
