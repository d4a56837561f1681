/*
 * Sign-in reward state: the awarded day count, the award id, and claim flags for the milestone and
 * whole-sign gifts.
 */
namespace SSJJ.Model
{
	public class SignGiftStatusBean
	{
		public int awardDayCount = 0;

		public int awardID = 0;

		public bool dayThreeGift = false;

		public bool daySevenGift = false;

		public bool dayFourteenGift = false;

		public bool dayTwentyGift = false;

		public bool wholeSignGift = false;
	}
}
