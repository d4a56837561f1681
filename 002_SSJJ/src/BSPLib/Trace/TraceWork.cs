/*
 * Holds the scratch state of one trace: endpoints, extents, two-entry size and bounds lists, eight
 * offsets, contents and a point flag, plus the Trace that receives the result.
 */
using System.Collections.Generic;
using BSPLib.Math;

namespace BSPLib.Trace {
	public class TraceWork {
		public Vector3 start = new Vector3();

		public Vector3 end = new Vector3();

		public IList<Vector3> size = new List<Vector3>();

		public IList<Vector3> offsets = new List<Vector3>();

		public Vector3 extents = new Vector3();

		public IList<Vector3> bounds = new List<Vector3>();

		public int contents = 0;

		public bool isPoint = false;

		public Trace trace = new Trace();

		/// <summary>
		/// Fills the lists once with fixed counts (2, 8, 2). reset zeroes them by index and relies
		/// on those counts.
		/// </summary>
		public TraceWork() {
			for (int i = 0; i < 2; ++i) {
				size.Add(new Vector3());
			}

			for (int i = 0; i < 8; ++i) {
				offsets.Add(new Vector3());
			}

			for (int i = 0; i < 2; ++i) {
				bounds.Add(new Vector3());
			}
		}

		private void resetVec3(Vector3 vec) {
			vec.Zero();
		}

		public void reset() {
			// Creates a new Trace rather than calling init, so a Trace handed out earlier keeps
			// its values. The vectors below are zeroed in place.
			trace = new Trace();
			resetVec3(start);
			resetVec3(end);
			resetVec3(extents);
			contents = 0;
			isPoint = false;
			int i = 0;

			while (i < 2) {
				resetVec3(size[i]);
				++i;
			}

			i = 0;

			while (i < 8) {
				resetVec3(offsets[i]);
				++i;
			}

			i = 0;

			while (i < 2) {
				resetVec3(bounds[i]);
				++i;
			}
		}
	}
}
