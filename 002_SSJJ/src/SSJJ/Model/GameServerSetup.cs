/*
 * Holds one process-wide static switch, hitPlayerInfo, which starts false.
 */
using BSPLib.Trace;
using SSJJ.Data;

namespace SSJJ.Model
{
	public class GameServerSetup
	{

		public static bool hitPlayerInfo = false;
	}
}
