namespace SSJJ.Battle
{
	/// <summary>
	/// 生化战消息类型
	/// </summary>
	public class BioMessageType
	{
		
		//可以响应的主题
		public const int AMMUNITIONREFRESH = 0;       //弹药补充
		/// <summary>
		/// Codes 0 to 6 are the respondable group named above; 7 and up are the group with sound
		/// prompts.
		/// </summary>
		public const int CHANGEHERO = 1;          //切换天降英雄
		public const int HEROKILL = 2;          //天降英雄击杀
		public const int RESURRECTION = 3;         //复活
		public const int USEALLWEAPON = 4;           //使用全部武器
		public const int USESKILL = 5;             //使用技能
		public const int WEAPONKILL = 6;             //武器击杀
		//要播放声音提示
		public const int KILLHERO = 7;             //击杀天降英雄
		public const int SUCCESSFULINFECTION = 8;      //成功感染
		/// <summary>
		/// The DAMAGE codes step through health bands of the killed target, from up to 1000 through
		/// 3000–4000.
		/// </summary>
		public const int DAMAGE1000 = 9;               //成功击杀1000血量以内
		public const int DAMAGE1500 = 10;               //击杀1000～1500血量
		public const int DAMAGE1800 = 11;               //击杀1500～1800血量
		public const int DAMAGE2000 = 12;               //击杀1800～2000血量
		public const int DAMAGE3000 = 13;               //击杀2000～3000血量
		public const int DAMAGE4000 = 14;               //击杀3000～4000血量
		public const int KILLBIO = 15;             //击杀生化英雄
		public const int CHANG_FAILED = 16;            //换人失败
		public const int GETVIRUSY = 17;          //特化：抗体
		public const int USEINGDEATHCALLSKILL = 18;          //死神降临时间打死玩家会提示 后端通知
		public const int DEATHCALLOVER = 19;          //特化：死神降临结束
		public const int DESTROYPROTECTIVECOVER = 20;          //破坏护盾～急凍掩體被摧毀
		public const int DOUNCHANGED = 21;			//特化：死神掩体变化 
		public const int HUMANITYCHANGED = 22;			//特化：人性变化
		public const int DEATHCHANGED = 23;			//特化：死神变化
		public const int SELFDEATHCHANGED = 24;			//特化：个人死神变化
		public const int DEATHMAX = 25;				//死神数值到达极限
		public const int SKILLNOTARGET = 26;		//技能失效-无目标
		public const int CHANGEDEATH = 27;				//特化： 切换死神以及死神变化
		public const int WARRANTDECELERATE = 28;//死神降临技能作用下开启不能减速
		public const int DISARM = 29;							//所有武器无法使用与切换
		public const int KNIFEKILL = 30;						//匕首击杀英雄（单机生化模式下提示）
		public const int INSANEFULINFECTION = 31;   //人性满值触发感染
		public const int CHANGEDHUMANITY = 32;          //特化：切换人性
		public const int WAITULTIMATETIMECOMEON = 33;       //5秒后终极人类士兵降临
		public const int ULTIMATETIMECOMEON = 34;           //终极人类士兵降临
		public const int PLAYERINVINCIBLE = 35;					//玩家无敌
		public const int USEDOUNCALL = 36;							//使用死神降临
		public const int NEARLEADER = 37;						//近处出现龙头
		public const int LEADERFULINFECTIONFAIL = 38;	    //龙头满值感染失败
		public const int LEADER = 39;							//自己是龙头
		public const int HUMANITYCALL = 40;						//龙头使用人性召唤
		public const int HUMANITYBECALL = 41;           //玩家成功被诱惑
		public const int DOUNRELIVE = 42;				        //特化：死神复活
		public const int DOUNFULINFECTIONFAIL = 43;     //死神满值感染失败
		public const int BEDOUNCALL = 44;                //龙头降临
		public const int SUPERHUMANITY = 45;             //人性满值
		public const int HERODEBUT = 46;                //天降英雄之前提示
		public const int NOHERODEBUT = 47;             //天降英雄不满足召唤条件
		public const int USEINGDOUNCALL = 48;         //使用期间死神降临触发的提示
	}
}
