/*
 * Integer codes 0 to 5 naming the crouch and duck-jump states.
 */
namespace SSJJ.Model
{
	public class DuckState
	{
		public const int DUCKED = 0;

		public const int DUCKING = 1;

		public const int DUCK_JUMP = 2;

		public const int UNDUCK = 3;

		public const int DUCK_JUMP_LAND = 4;

		public const int DUCK_JUMP_FINISH = 5;
	}
}
