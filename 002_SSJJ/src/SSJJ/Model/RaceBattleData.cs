/*
 * Per-player battle statistics: battle, win, leave, kill, death and headshot counts, alive and
 * elimination totals, settlement count, and games played since the season began. isDirty starts
 * false and marks changes that have not been persisted.
 */
using SSJJ.Model.Constants;
using UnityEngine;
using Loader;

namespace SSJJ.Model
{
	public class RaceBattleData
	{
		public int 		id           				= 0;	/// 活跃值
        public long     cid                         = 0;    /// 玩家id
		public int 		battleNum 	 				= 0;	/// 大战总次数
		public int 		winNum 		 				= 0; 	/// 大战获胜次数
		public int 		runNum 		 				= 0;	/// 中途离开次数
		public int 		killNum 	 				= 0;	/// 杀敌数
		public int 		deadNum 	 				= 0;	/// 阵亡次数
		public int 		headKillNum  				= 0;	/// 爆头杀敌数
		public int 		aliveNum 	 				= 0;	/// 场均存活人数
		public int 		totleFieldNum 				= 0;	/// 总场均淘汰数
        public bool     isDirty                     = false;//是否修改过，没有持久化的
        public int      battleEndNum                = 0;    //大战结算总次数
        public int      seasonStartGameNum          = 0;    //赛季开始后玩游戏的次数（用于我的等级之后的历史段位判断）
	}
}
