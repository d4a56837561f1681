/*
 * Holds two UDP method IDs, 0 and 1, as int constants.
 */
namespace SSJJ.Packet
{
	public class ServerUdpMethod
	{
		
		public const int P2p = 0;
		public const int OnUserCmd = 1;


	}
}
