using BSPLib.Trace;
using QUASATOR.Data;

namespace QUASATOR.Model
{
	/// <summary>
	/// Holds a global static flag that the shown code never sets.
	/// </summary>
	public class GameServerSetup
	{

		public static bool hitPlayerInfo = false;
	}
}
