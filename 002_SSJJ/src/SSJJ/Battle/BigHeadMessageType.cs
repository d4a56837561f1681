/*
 * Assigns integer ids 0 through 9, one per message kind of the BigHead mode. The class holds only
 * constants and no behaviour, and no two ids are equal.
 */
namespace SSJJ.Battle
{
	public class BigHeadMessageType
	{
		public const int LASTTIME = 0;
		//可响应主题
		public const int CAN_HERODEBUT = 1;
		//念头最大时长条件
		public const int MAX_HERO = 2;
		//招唤大念头
		public const int HERODEBUT = 3;
		//切换念头王
		public const int BIGHEADKING = 4;
        //召唤治疗包
        public const int SHOW_TREATMENT = 5;
        //大招发射后6~10秒除念头王外随机玩家提示等待念头上线，
        public const int WATE_HERODEBUT = 6;
        //大招提示
        public const int SHOW_HERO = 7;
        //自己是龙头老大
        public const int SELF_LEAD = 8;
        //队友是龙头老大
        public const int NEAR_LEAD = 9;
	}
}
