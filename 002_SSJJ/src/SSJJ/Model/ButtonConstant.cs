/*
 * Bit flags for input buttons. ISACTIVIT combines forward, backward, left, right, throw-weapon and
 * jump (1071), and CLEARMOVE is its complement, used with a bitwise AND to clear those bits.
 */
namespace SSJJ.Model
{
	public partial class ButtonConstant
	{
		public static int ISACTIVIT
		{
			get
			{
				return 1 | 2 | 4 | 8 | 1024 | 32;
			}
		}

		public static int CLEARMOVE
		{
			get
			{
				return ~ButtonConstant.ISACTIVIT;
			}
		}

		public const int FORWARD = 1;

		public const int BACKWARD = 2;

		public const int LEFT = 4;

		public const int RIGHT = 8;

		public const int SWITCHWALK = 16;

		public const int JUMP = 32;

		public const int ATTACK = 64;

		public const int DUCK = 128;

		public const int RELOAD = 256;

		public const int ATTACK2 = 512;

		public const int THROWWEAPON = 1024;

		public const int DEMOLITION = 2048;

		public const int SHOWGUN = 4096;

		/// <summary>
		/// SKILL and SHOWGUN share bit 4096, so a mask cannot tell them apart.
		/// </summary>
		public const int SKILL = 4096;

		public const int SPRAY = 8192;

		public const int Y = 32768;

		public const int TACTICSSOUND = 262144;

		public const int HEROSKILL = 16384;
	}
}
