/*
 * Reply fields for a global match: result code, channel id, room id and need.
 */
namespace SSJJ.Model
{
	public class ClientGlobalMatchResp
	{
		public int ret;

		public int channelId;

		public long roomId;

		public int need;
	}
}
