/*
 * Holds integer method IDs as public constants on a class with no other members, one name per
 * number. Every value here is distinct, but the numbers are neither contiguous nor declared in
 * numeric order. Because they are const, each value is copied into every assembly that uses it, so
 * changing one means rebuilding those users too.
 */
namespace SSJJ.Packet
{
	//The functions in the range -1 and 1000 are reserved by the UTS Framework.
	public class ClientTcpMethod
	{
		public const int PolicyResult 				 = -1; //https://stackoverflow.com/questions/4185062/error-302-flash-5013-svcs-socket-error
		public const int CallbackLogin 				 = 1;	
		/// <summary>
		/// At 1000 this is the largest value here; all the others lie between -1 and 428.
		/// </summary>
		public const int TcpConnectionID		     = 1000;//not sure
		
		
		
		/// <summary>
		/// Numbering resumes at 2 and runs without gaps through 10.
		/// </summary>
		public const int SnapshotByTCP				 = 2;
		public const int OnGameInit					 = 3;
		public const int BroadcastScore				 = 4;
		public const int Win							 = 5;
		public const int KillPlayerInfo = 6;
		public const int BeKill = 7;
		public const int AllKillInfo = 8;
		
		public const int PLAYER_LOGIN = 9;
		public const int PLAYER_LOGOUT = 10;
		
		/// <summary>
		/// 11 is skipped; 12 through 28 follow in order.
		/// </summary>
		public const int RoomData = 12;
		public const int StartNewSection = 13;
		public const int C4ACTIVE = 14;
		public const int START_PROGRESS = 15;
		public const int C4MESSAGE = 16;
		public const int LastMvp = 17;
		public const int MissionSuccess = 18;
		
		public const int MissionFailed = 19;
		public const int damageCount = 20;//珍藏大伤害显示用
		public const int ResetYaw = 21;
		public const int TACTICS_SOUND = 22;
		
		
		public const int BioDeadPlayerNum = 23;
		public const int Ping = 24;
		public const int BioMessage = 25;
		public const int BioDamage = 26;
		public const int SKILLCDTIME = 27;
		
		
		public const int ASSISTSNUM = 28;
		/// <summary>
		/// 29, 31 to 34 and 36 to 38 are not assigned.
		/// </summary>
		public const int OBSERVERINFO = 30;
		
		public const int GameMessage = 35;//通知客户端显示
		
		public const int NewPlayerList = 39;//刷新英雄列表
		
		public const int NewWeaponList = 40;//刷新武器列表
		
		/// <summary>
		/// 这个如果更改，sslobby的battle状态里有，要更改！
		/// </summary>
		public const int SHOWCHANGEZOMBI = 41;
		/// <summary>
		/// 42 is skipped here, as are 53, 54, 58 and 63 further down.
		/// </summary>
		public const int ShowChangeHero = 43;
		public const int GameServerSetup = 44;
		public const int kingOfGunKingInfo = 45;//显示选择选择战争场上最新国王信息
		public const int kingOfGunSelfInfo = 46;//显示选择选择当前个人王级别和称号
		public const int showWeaponList = 47;//显示武器列表
		public const int upgradeWeaponLv = 48;//刷新升级武器 显示升级武器效果
		public const int groupKingOfGunKillNum = 49;//国王杀敌数
		public const int groupKingOfGunMessage = 50;//国王阵营升级通知
		public const int PlayerSkillAdditional = 51; //显示英雄星级贴花
		public const int showPlayerSkillList = 52;//即刻显示技能列表
		public const int ShowChangeHeroWoman = 55;//这个如果更改，sslobby的battle状态里有，要更改！
		public const int deathMatchMessage = 56;//通知客户端显示
		public const int updatePlayerFriendly = 57;//更新玩家友好度
		
		public const int FinalBioMessage = 59;//通知客户端最终boss减速技能通知id
		public const int biochemicalBest = 60;//新版灭绝，生化最佳
		
		public const int playerInfo = 61;//获取英雄详细，供对比模型使用
		
		//pk赛模式切换小结状态
		public const int clearForNewSection    = 62;//表示英雄大招的内cd数据
				
		public const int bigHeadProgress     = 64;
		public const int bigHeadMessage     = 65;
		
		public const int updateExp = 66;
		public const int addExp = 67;
		public const int updateMp = 68;
		public const int skillTreeList = 69;
		
		public const int showHpType = 70;
		
		public const int pveMessage = 71;
		public const int achievement=72;//新版勇者成就，最后一关显示该次完整游戏的成就总结
		
		
		/// <summary>
		/// 73 to 80 and 82 to 85 are not used in this class.
		/// </summary>
		public const int updateStronghold =86;
		public const int bladeStrongholdMessage = 87;
		
		//host打断小结状态数据接口 得出成功者未成功者名称 tempId==10
		public const int peekabooLikesCount=81;
		
		public const int buyPanel = 88;
		public const int buyArea = 89;
		public const int headShot = 90;//暴击一位前端
		
		//机器人大战 机甲大战
		public const int mechWarriorHumanInfo = 93; //人类数据
		public const int mechWarriorInfo = 94;      //机甲数据
		public const int mechWarriorMessage = 95;  //机甲暨时间获胜战报等信息
		/// <summary>
		/// After 95 the values jump to 101, 102 and 108.
		/// </summary>
		public const int mechCharageMessage = 101; //机甲充能信息
		public const int updateMechMaxScoreMessage = 102; //机甲得分战报信息
		public const int robChickenMessage = 108; // 抢鸡信息
		/// <summary>
		/// 428 lies far past the rest of the list, which otherwise ends at 108.
		/// </summary>
		public const int beingHitMessage = 428; //自己受到攻击(仅通知前端)
	}
	
	
	
}
