/*
 * Describes the box for one joint: a center offset (orig) and full edge lengths along X, Y and Z.
 * HitBoxBrush reads these to build brush planes.
 */
using BSPLib.Math;
using BSPLib.Model;

namespace BSPLib.Trace {
	public class HitBox {
		/// <summary>
		/// Starts as null, so setOrig must be called before HitBoxBrush reads this box.
		/// </summary>
		private Vector3 orig = null;
		/// <summary>
		/// The sizes are full widths. HitBoxBrush halves them to get the corners at orig ± size/2.
		/// </summary>
		public float sizeX = (float) 0.0;
		public float sizeY = (float) 0.0;
		public float sizeZ = (float) 0.0;
		private int jointIndex = 0;
		private string jointName = null;


		public HitBox() {
		}
				public Vector3 getOrig() {
			return orig;
		}

		public void setOrig(Vector3 o) {
			orig = o;
		}

		public void setJointName(string name) {
			jointName = name;
		}

		public string getJointName() {
			return jointName;
		}

		public void setJointIndex(int __jointIndex) {
			jointIndex = __jointIndex;
		}

		public int getJointIndex() {
			return jointIndex;
		}


	}
}
