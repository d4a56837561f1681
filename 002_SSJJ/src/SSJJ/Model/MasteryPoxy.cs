/*
 * Keeps the client's copy of skill levels, the reset count and the free-GP flag, and talks to the
 * server through LobbyManager remote calls. Replies come back into initData, onStudyMastery and
 * onResetAllMastery. These update masteryList and pass it to BattleGameManager's
 * masteryBean.initData. The query methods read only this local state and the user's level and GP.
 */
using System.Collections;
using SSJJ.Manager;
using Loader;
using UnityEngine;

namespace SSJJ.Model
{
	public class MasteryPoxy
	{
		private bool isInit = false;

		public MasteryPoxy()
		{
			for (int i =0; i<masteryList.Length; i++)
				 masteryList[i] = 0;
		}

		public bool HasGetFreeGP = false;//是否已经领取过免费的GP
		/// <summary>
		/// Indexed by skill ID. initData never fills slot 0, because key 0 carries the reset count,
		/// and an ID of 36 or more throws.
		/// </summary>
		public int[] masteryList = new int[36];
		private int hasLearnMastery =0;
		public int resetTimes = 0;
		
		
		public void GetMastery()
		{
			//只获取一次
			if(!isInit)
				LobbyManager.Instance.callRemote("getMastery", null);
		}
		
		/// <summary>
		/// 初始化技能数据  由服务器补足相应的masteryList长度
		/// </summary>
		/// <param name="para">Para.</param>
		public void initData(ArrayList para)
		{
			isInit = true;
			Hashtable data = para[0] as Hashtable;
			
			
			for (int i =0; i<masteryList.Length; i++)
				 masteryList[i] = 0;
			
			// Keys arrive as strings and values as boxed ints. Key "0" is the reset count and
			// "100" is the free-GP flag; any other key is a skill level, also added to
			// hasLearnMastery.
			foreach (DictionaryEntry d in data) {
				int index = int.Parse(d.Key as string);
				if (index == 0) {
					this.resetTimes = (int)d.Value;
				} else if (index == 100) {
					this.HasGetFreeGP = (int)d.Value == 0 ? false : true;
				} else {
					masteryList [index] = (int)d.Value;
					this.hasLearnMastery += masteryList [index];
				}
			}

			BattleGameManager.Instance.masteryBean.initData (masteryList);
		}
		
		/// <summary>
		/// 学习技能
		/// </summary>
		public void studyMastery(int mid)
		{
			LobbyManager.Instance.callRemoteParams("studyMastery", new object[]{mid});
		}
		
		/// <summary>
		/// 领取免费的100GP
		/// </summary>
		public void getMasteryGP()
		{
			// Reuses the studyMastery call with ID 100, which onStudyMastery reads back as the
			// free-GP flag.
			LobbyManager.Instance.callRemoteParams("studyMastery", new object[]{100});
		}
		
		public void onStudyMastery(ArrayList para)
		{
			int ret = (int)para[0];
			int id = (int)para[1];
			int lv = (int)para[2];
			
			Debug.Log(string.Format("$################ ret={0}    id={1}    lv={2}",ret, id, lv));

			// A nonzero result leaves local state unchanged and raises no event.
			if(ret!=0)
				return;
			
			if (id == 100) {
				this.HasGetFreeGP = (lv == 0 ? false : true);
			} else {
				masteryList[id]=lv;
				hasLearnMastery = 1;
				EventManager.Instance.RaiseEvent("onStudyMastery", ret, null, true);

				BattleGameManager.Instance.masteryBean.initData (masteryList);
			}
		}
		
		/// <summary>
		/// 是否是新手角色  能洗点
		/// </summary>
		/// <returns><c>true</c>, if now player was ised, <c>false</c> otherwise.</returns>
		public bool isNowPlayer()
		{
			// True only once data has loaded, no reset has been used and no level has been
			// learned.
			if(!isInit)
				return false;
			
			if(resetTimes>0)
				return false;
			
			if(hasLearnMastery>0)
				return false;
			
			return true;
		}
		
		/// <summary>
		/// 洗技能点
		/// </summary>
		public void resetAllMastery()
		{
			LobbyManager.Instance.callRemote("resetAllMastery", null);
		}
		
		public void onResetAllMastery(ArrayList para)
		{
			int ret = (int)para[0];
			if(ret==0)
			{
				//清空技能数组，扣除次数
				for (int i =0; i<masteryList.Length; i++)
				 masteryList[i] = 0;
				this.resetTimes=(int)para[1];
			}
			// The event carries ret even on failure, and the bonuses are recomputed either way.
			EventManager.Instance.RaiseEvent("resetAllMastery", ret, null, true);

			BattleGameManager.Instance.masteryBean.initData (masteryList);
		}

		/// <summary>
		/// 技能点状态: 0 可以升级，1 等级不够，2 技能已满级，3 没有学习前置技能，4 无多余技能点数，5 GP不足
		/// </summary>
		/// <param name="id">技能ID</param>
		/// <returns></returns>
		public int getMasteryStateByID(int id) {

			// The checks run in order and the first hit wins, so a player short of both GP and
			// points gets 5, not 4. price is indexed by the current level, so an unlearned skill
			// reads price[0].
			TplMastery st = TplManager.Instance.getMastery()[id];

			if(st.needlv > LobbyManager.Instance.userInfo.lv)
				return 1;

			if(st.maxnum == masteryList[id])
				return 2;

			if(st.preId > 0 && masteryList[st.preId] == 0)
				return 3;
			
			if(LobbyManager.Instance.userInfo.gp < st.price[masteryList[id]])
				return 5;

			//总和...
			int alllv = 0;
			for(int i=0; i<masteryList.Length; i++)
				alllv += masteryList[i];

            if (this.GetMasteryPoint() < 1)
                return 4;

			return 0;
		}

		/// <summary>
		/// 获取多余技能点数
		/// </summary>
		/// <returns>The mastery point.</returns>
        public int GetMasteryPoint()
        {
            // Below level 5 there are no points. From level 5 on, the points are the level minus
            // all levels spent, so level 12 with 9 learned leaves 3.
            if (LobbyManager.Instance.userInfo.lv < 5)
                return 0;

            int alllv = 0;
            for (int i = 0; i < masteryList.Length; i++)
                alllv +=  masteryList[i];

			//总等级-使用等级=剩余等级点数
			return LobbyManager.Instance.userInfo.lv - alllv;
		}
	}
}
