namespace SSJJ.Packet
{
	//The functions in the range -1 and 1000 are reserved by the UTS Framework.
	public class ServerTcpMethod
	{
		/// <summary>
		/// IDs of packets the client sends over TCP. -1 pairs with ClientTcpMethod.PolicyResult.
		/// Values are not in numeric order (4 and 8 are listed last), so check them all before
		/// adding one.
		/// </summary>
		public const int PolicyRequest			= -1; //<policy-file-request/>

		public const int TestLogin 				= 0;
		public const int TestLoginWithParam 	= 100;
		public const int Login 					= 2; //NOTE: not used
		public const int LoadingSuccess			= 3;
		
		public const int tacticsSound     		= 5;//TacticsSound
		public const int selectPlayerID			= 9;//选英雄ID
 
		public const int OnUserCmdTcp        	= 11;        
		
		public const int StudioSkillName		= 13;
        
		public const int BuyItem				= 17;//购买物品
		
		public const int disConnected           = 4;//断线通知
		
		public const int checkHitPlayerInfo     = 8;//确认击中目标
	}
	
}
