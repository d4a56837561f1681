/*
 * Names three view modes as integer constants: FIRST 1, THIRD 2, Free 3.
 */
namespace SSJJ.Model{
	/// <summary>
	/// Observer mode.
	/// </summary>
	public class ObserverMode
	{
		public const int FIRST = 1;
		public const int THIRD = 2;
		public const int Free = 3;

		public ObserverMode ()
		{
		}
	}
}
