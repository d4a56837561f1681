/*
 * Integer codes for weapon categories and rifle subtypes, kept in two separate classes.
 */
namespace SSJJ.Model.Weapon
{
	public partial class WeaponType
	{
		// 武器类型
		public const int WEAPONTYPE_PISTOL = 0;
		public const int WEAPONTYPE_RIFLE = 1;
		public const int WEAPONTYPE_KNIFE = 2;
		public const int WEAPONTYPE_BOMB = 3;
		public const int WEAPONTYPE_C4 = 4;
		public const int WEAPONTYPE_SNIPER_RIFLE = 5;
		public const int WEAPONTYPE_SHOTGUN = 6;

		public const int ACCIDENT_AREA = 7; //意外事故区域
		
	}

	/// <summary>
	/// WEAPONTYPE_RIFLE is 0 here but 1 in WeaponType, so a value must be read with the class it
	/// came from.
	/// </summary>
	public class WeaponRifleType 
	{
		// 次要武器 种类
		public const int WEAPONTYPE_RIFLE = 0;
		public const int WEAPONTYPE_MACHINE = 1;
		public const int WEAPONTYPE_SUBMACHINE = 2;
	}
}
