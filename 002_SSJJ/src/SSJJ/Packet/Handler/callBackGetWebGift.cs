/*
 * Reads four int lists from the APC parameters and opens the new-pack panel with them.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
	public class callBackGetWebGift : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
				int[] idList = (apc.parameters[0] as ArrayList).ToArray (typeof(int)) as int[];
				int[] numList = (apc.parameters[1] as ArrayList).ToArray (typeof(int)) as int[];
				// Parameter 3 supplies the prop ids and parameter 2 their counts;
				// ToArray(typeof(int)) throws if any element is not an int.
				int[] propIDList = (apc.parameters[3] as ArrayList).ToArray (typeof(int)) as int[];
				int[] propNumList = (apc.parameters[2] as ArrayList).ToArray (typeof(int)) as int[];
				LobbyManager.Instance.Scene.showGetNewPackPanel (idList, numList, propIDList, propNumList, true);
			}
		}
	}
}
