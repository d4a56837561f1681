/*
 * Works out whether artifact pieces can be claimed from one login activity and six online-time
 * activities. Init loads the seven activity templates (ids 739 to 745) that Check needs. Check
 * reads today's online time and the claim states from the activity proxy, sets two lobby flags and
 * raises an event. GetPiecesInfo asks the server for the state of those same seven activities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Manager;

namespace SSJJ.Model
{
	public class ArtifactProxy
	{
		public TplActivity acts0;
		public TplActivity[] actslist = new TplActivity[6];

		public int artifactId = 0;

		private int todayOnlineTime = 0;

		public int openArtifactId = 1;

		public ArtifactProxy()
		{
			// When the online config has no artifact_id under the artifact section, the default of
			// 1 is kept.
			if (Loader.OnlineConfigManager.Contains("artifact_id", "artifact"))
			{
				this.openArtifactId = Loader.OnlineConfigManager.GetInt("artifact_id", "artifact");
			}
		}

		public void Init()
		{
			this.acts0 = TplManager.Instance.getActivityInfo()[739];
			for (int i = 0; i < 6; i++)
			{
				// Slot i holds activity 740 + i, so the slots cover 740 to 745.
				this.actslist[i] = TplManager.Instance.getActivityInfo()[740 + i];
			}
		}

		public void Check()
		{
			if (this.todayOnlineTime != LobbyManager.Instance.activityProxy.todayOnlineTime)
			{
				this.todayOnlineTime = LobbyManager.Instance.activityProxy.todayOnlineTime;
			}
			LobbyManager.Instance.artifactLoginGetSuipianFlag = false;
			// The login flag is set only when an entry exists and is false; with no entry it stays
			// false.
			if (LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(this.acts0.id) && !LobbyManager.Instance.activityProxy.OnlineTimeActInfos[this.acts0.id])
			{
				LobbyManager.Instance.artifactLoginGetSuipianFlag = true;
			}
			LobbyManager.Instance.artifactOnlineGetSuipianFlag = false;
			for (int i = 5; i >= 0; i--)
			{
				// Here a missing entry counts as unclaimed, so reaching any threshold with no
				// record sets the flag. The loop stops at the first match.
				if (this.todayOnlineTime >= this.actslist[i].onlineTime && (!LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(this.actslist[i].id) || !LobbyManager.Instance.activityProxy.OnlineTimeActInfos[this.actslist[i].id]))
				{
					LobbyManager.Instance.artifactOnlineGetSuipianFlag = true;
					break;
				}
			}
			EventManager.Instance.RaiseEvent("artifact_pieces_check", null, null, true);
		}

		/// <summary>
		/// Returns the amount of the first stored item whose template id is 129, or 0 when there is
		/// none.
		/// </summary>
		private int getSuipianBalance()
		{
			int num = 0;
			foreach (KeyValuePair<long, StorageBean> entry in LobbyManager.Instance.userInfo.stuffs)
			{
				StorageBean storageBean = entry.Value;
				if (storageBean.tid == 129)
				{
					num = storageBean.amount;
					break;
				}
			}
			return num;
		}

		public void GetPiecesInfo()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(33);
			ArrayList arrayList2 = new ArrayList();
			for (int i = 0; i < 7; i++)
			{
				arrayList2.Add(739 + i);
			}
			arrayList.Add(arrayList2);
			LobbyManager.Instance.callRemote("getMultipleActInfo", arrayList);
		}
	}
}
