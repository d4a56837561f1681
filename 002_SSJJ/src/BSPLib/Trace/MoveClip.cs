/*
 * Carries the inputs of one box sweep (extents, endpoints, entity to skip, content mask) together
 * with the Trace that receives the result. Reset lets one instance be reused.
 */
using BSPLib.Math;

namespace BSPLib.Trace {
	public class MoveClip {
		public Vector3 mins = new Vector3();
		public Vector3 maxs = new Vector3();
		public Vector3 start = new Vector3();
		public Vector3 end = new Vector3();
		public Trace trace = new Trace();
		public int passEntityNum;
		public int contentmask;

		public void Reset()
		{
			trace.init();
			mins.Zero();
			maxs.Zero();
			start.Zero();
			end.Zero();
			passEntityNum = 0;
			contentmask = 0;
		}
	}
}
