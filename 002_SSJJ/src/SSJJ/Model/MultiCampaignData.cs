/*
 * A bonus window with start and end times, experience and GP multipliers, and added amounts.
 */
namespace SSJJ.Model
{
	public class MultiCampaignData
	{
		public bool isAvailable = false;

		public long startTime = 0L;

		public long endTime = 0L;

		public int expMuti = 0;

		public int gpMuti = 0;

		public int addExp = 0;

		public int addGp = 0;
	}
}
