/*
 * Integer codes for skill types: key slots F, E, Y, G and P, two aura bonuses and a mech cover
 * aura, with CLEAR_ALL at -1.
 */
namespace SSJJ.Model
{
	/// <summary> 技能类型
	/// </summary>
	public class ActiveSkillType
	{
		public const int CLEAR_ALL = -1;
		 
		public const int KEY_TYPE_F = 1;
		 
		public const int KEY_TYPE_E = 2;
		 
		public const int KEY_TYPE_Y = 3;
	    
		public const int AURA_DAMAGE_BONUS = 4;
		 
		public const int AURA_SPEED_BONUS = 5;
		public const int AURA_MECH_COVER_SKILL = 10;
		public const int KEY_TYPE_G = 11;
		 
		public const int KEY_TYPE_P = 13;
	}
}
