/*
 * Battle settings for one room; revive time defaults to 3 and PvE level to 0.
 */
namespace SSJJ.Model
{
	public class RoomData
	{
		public long roomId = 0L;

		public int sceneId = 0;

		public int winCondition = 0;

		public int winScore = 0;

		public int raceType = 0;

		public int subRaceType = 0;

		public int sectionTime = 0;

		public int reLiveTime = 3;

		public int pveLevel = 0;
	}
}
