/*
 * Integer sub-race ids 51 to 57, one per weapon class plus ALL. Rule.SubRaceTypeIsBombMode accepts
 * WEAPONTYPE_BOMB from this class.
 */
namespace SSJJ.Battle
{
	public class PersonalSubRaceType
	{
		// 全武器

		public const int ALL = 51;
		// 近战
		public const int WEAPONTYPE_KNIFE = 52;
		// 狙击
		public const int WEAPONTYPE_SNIPER_RIFLE = 53;
		// 手枪
		public const int WEAPONTYPE_PISTOL = 54;
		// 炸弹
		public const int WEAPONTYPE_BOMB = 55;
		// 步枪
		public const int WEAPONTYPE_RIFLE = 56;
		// 霰弹
		public const int WEAPONTYPE_SHOTGUN = 57;
	}
}
