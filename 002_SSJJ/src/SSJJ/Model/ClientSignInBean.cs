/*
 * Sign-in record for one character: total count, online time, desktop and mobile sign-in and
 * re-sign-in lists, gift status and basic profile fields.
 */
using System.Collections;

namespace SSJJ.Model
{
	public class ClientSignInBean
	{
		public int charId = 0;

		public int totalCount = 0;

		public int onlineTime = 0;

		public ArrayList signInList = new ArrayList();

		public ArrayList reSignInList = new ArrayList();

		public SignGiftStatusBean signGiftStatusBean = new SignGiftStatusBean();

		public string username = "";

		public int lv = 0;

		public long StartServiceTime = 0L;

		public bool teamExist = false;

		public ArrayList mobileSignInList = new ArrayList();

		public ArrayList mobileReSignInList = new ArrayList();
	}
}
