/*
 * Bundles hit-test data for one Career value: a list of joint hit boxes and a coarse
 * position-and-radius shape.
 */
using System.Collections.Generic;

namespace BSPLib.Trace {
	public class HitHelpInfo {
		public string Career = null;
		public IList<HitBox> hitBoxList = new List<HitBox>();
		public HitPreliminaryGeo hitPreliminaryGeo = new HitPreliminaryGeo();
	}
}
