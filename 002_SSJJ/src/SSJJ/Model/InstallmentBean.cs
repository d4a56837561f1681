/*
 * Installment refund record: the timeValueRefundMap Hashtable, which starts null, plus ids, buy
 * and activity end times, and refund-ended, frozen and dirty flags.
 */
using System.Collections;

namespace SSJJ.Model
{
	public class InstallmentBean
	{
        public Hashtable timeValueRefundMap = null;
		public long id = 0L;
        public long cid = 0L; 
        public long storageId = 0L; 
        public long buyTime = 0L; 
        public long activityEndTime = 0L; 
        public bool refundEndFlag = false; 
        public bool freezeFlag = false;
        public bool isDirty = false;
	}
}
