/*
 * Describes a race room by its id, creator, capacity and status.
 */
namespace SSJJ.Model
{
	public class ClientRaceRoom
	{
		public int capacity;
		public long id;
		public int creatorId;
		public int status;
	}
}
