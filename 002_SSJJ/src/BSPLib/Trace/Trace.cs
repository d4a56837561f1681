/*
 * Holds the result of one trace: solid flags, the fraction of the move completed, the end point,
 * the plane hit, and surface, content, entity and bone data. init resets every field for reuse,
 * and copyTrace copies another result into this one.
 */
using BSPLib.Math;
using BSPLib.Model;

namespace BSPLib.Trace {
	public class Trace {
		public bool allsolid = false;
		public bool startsolid = false;

		//[0, 1]
		public float fraction = (float) 1;
		public Vector3 endpos = new Vector3();
		public BSPPlane plane = new BSPPlane();
		public int surfaceFlags = 0;
		public int contents = 0;
		public int entityNum = 0;
		
		public string boneName = "";

		public void init() {
			allsolid = false;
			startsolid = false;
			fraction = 1;
			endpos.Zero();
			plane.Dist = 0;
			plane.farBits = 0;
			plane.nearBits = 0;
			plane.type = 0;
			// init replaces the plane's Normal with a new vector. copyTrace instead copies into
			// the existing Normal.
			plane.Normal = new Vector3();
			surfaceFlags = 0;
			contents = 0;
			entityNum = 0;
			boneName = "";
		}

		public void copyTrace(Trace tTrace)
		{
			fraction = tTrace.fraction;
			allsolid = tTrace.allsolid;
			startsolid = tTrace.startsolid;
			surfaceFlags = tTrace.surfaceFlags;
			contents = tTrace.contents;
			entityNum = tTrace.entityNum;
			endpos.copyFrom(tTrace.endpos);
			// Only the plane's normal is copied, so this trace keeps its own Dist, type, nearBits
			// and farBits.
			plane.Normal.copyFrom(tTrace.plane.Normal);
			boneName = tTrace.boneName;
		}
	}
}
