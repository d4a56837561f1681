/*
 * Integer codes that identify individual active skills, one constant per skill, exposed as public
 * const ints so they can be used in switch cases and compared with stored skill values. Codes run
 * 1 through 33 and then continue at 55 for the mech warrior skills, so code that iterates or
 * indexes by skill code must not assume the values are contiguous.
 */
namespace SSJJ.Model.Constants
{
	/// <summary> 技能名
	/// </summary>
	public class ActiveSkillName
	{
		public const int ACCELERATE      = 1;
	     
		public const int CALLONEPLAYER   = 2;
	     
		public const int DAMAGEBONUS     = 3;
	     
		public const int SHIELD          = 4;
	     
		public const int STEALTH         = 5;
	     
		public const int DEATHCALL       = 6;
	     
		public const int DEATHSHIELD     = 7;
	     
		public const int PETRIFIED       = 8;
	     
		public const int PHANTOM         = 9;
	     
		public const int TWINE           = 10;
	     
		public const int DEATHARMY       = 11;
	     
		public const int DOUN            = 12;
	     
		public const int DEATHARMYREPLY  = 13;
	     
		/// <summary>
		/// These are skill-name codes, separate from ActiveSkillType, so DAMAGEBONUS_AURA 14 and
		/// SPEEDBONUS_AURA 15 do not equal its AURA codes 4 and 5.
		/// </summary>
		public const int DAMAGEBONUS_AURA  = 14;
	     
		public const int SPEEDBONUS_AURA = 15;
	     
		public const int WIDLFIRE = 16;
	     
		public const int VIRUSMOISTURE = 17;//美杜莎
	     
		public const int SOULLINK = 18;//复制
	     
		public const int STEALTH_PLUS = 19;//时空隐身
	     
		public const int VIRUSMISSILE = 20;//病毒蓄力
	     
		public const int ACCELERATE_PLUS = 21;
	     
		public const int THUMP = 22;
	     
		public const int AMMUNITIONSUPPLY = 23;
	     
		public const int ADDHP = 24;
	     
		public const int LIGHTNINGBOUND = 25;
	     
		public const int BREASTWALL = 26;
	     
		public const int TOWER_THUMP = 27;//冲击术
	     
		public const int TOWER_DEATHCALL = 28;//灭魂印
	     
		public const int TOWER_BOMB = 29;//炸裂
	     
		public const int TOWER_FLASH = 30;//光爆术
	     
		public const int SWORD_SLEEVE = 31;
	     
		public const int TOWER_PARTICLE = 32;//幻影术
	    
		public const int SPRINT = 33;//浣熊技能
		/// <summary>
		/// The mech warrior skills start at 55, leaving 34 to 54 unassigned in this class.
		/// </summary>
		public const int MECH_WARRIOR_RUSH  = 55;  
		public const int MECH_WARRIOR_COVER  = 56;  
		public const int MECH_WARRIOR_COVER_AURA = 57;  
		public const int MECH_WARRIOR_FLY = 58;  
		public const int MECH_WARRIOR_ENERGY = 59;  
	}
}
