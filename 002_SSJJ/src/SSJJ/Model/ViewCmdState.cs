/*
 * Holds view smoothing state. ViewChangeState keeps the step and landing easing amounts with their
 * remaining times, plus a list of per-sequence ViewCmdState entries, each carrying its own step
 * change and time. isPush scans that list linearly for a sequence number, returning false on an
 * empty list, so membership cost grows with the list. Reset zeroes both easings and clears the
 * list.
 */
using System.Collections.Generic;
using SSJJ.Model.Constants;
using SSJJ.Model;

namespace SSJJ.Model
{
	public class ViewChangeState
	{
        /// <summary>
		/// 缓动移动
		/// </summary>
        public const int STEP_TIME = 200;
        /// <summary>
        /// 缓动着陆
        /// </summary>
		public const int LAND_DEFLECT_TIME = 150;

		/// <summary> 缓动累计剩余
		/// </summary>
        public int stepTime;
        /// <summary> 缓动着陆
		/// </summary>
		public int landTime;

        /// <summary> 缓动步幅
        /// </summary>
        public float stepChange = 0; 

		public IList<ViewCmdState> viewCmdSataList = new List<ViewCmdState>();

		/// <summary>
		/// 着陆变化
		/// </summary>
		public float landChange = 0;
		 
		public bool isPush(uint seq)
		{
			for ( int i = 0, count = viewCmdSataList.Count; i < count; i++ )
			{
				if ( seq == viewCmdSataList[i].seq )
				{
					return true;
				}
			}
			return false;
		}

        public void Reset()
        {
            this.stepChange = 0;
            this.stepTime = 0;

            viewCmdSataList.Clear();

            this.landChange = 0;
            this.landTime = 0;
        }
	}

	public class ViewCmdState
	{
		public uint seq = 0;
		/// <summary>
		/// 缓动步幅
		/// </summary>
		public float stepChange = 0; 
		public int stepTime = 0;
	}
}
