/*
 * Plain data for one server channel: address and port, capacity, level and rank limits, room
 * limits and mode flags. Every field starts at zero, empty or false.
 */
namespace SSJJ.Model
{
	public class ChannelInfo
	{
		public int id = 0;

		public string name = "";

		public string ip = "";

		public string serverDomain = "";

		public int port = 0;

		public int number = 0;

		public int maxClient = 0;

		public int limitMinLV = 0;

		public int limitMaxLV = 0;

		public int ranklimitMinLV = 0;

		public int ranklimitMaxLV = 0;

		public bool moreServerFlag = false;

		public int position = 0;

		public bool promiseToFightFlag = false;

		public bool countryToFightFlag = false;

		public int maxRoom = 0;

		public int session = 0;

		public int allowedRoomTypeId = 0;
	}
}
