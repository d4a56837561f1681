/*
 * Holds a position and an integer radius as a coarse shape, with z as the vertical axis.
 */
using BSPLib.Math;

namespace BSPLib.Trace {
	public class HitPreliminaryGeo {
		//pos Z是高度
		public Vector3 pos = new Vector3();
		public int r = 0;
	}
}
