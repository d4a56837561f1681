/*
 * Holds two UDP method IDs, 0 and 1, as int constants.
 */
namespace SSJJ.Packet
{
	public class ClientUdpMethod
	{
		
		public const int P2p = 0;
		
		public const int Shapshot = 1;
		
	}
}
