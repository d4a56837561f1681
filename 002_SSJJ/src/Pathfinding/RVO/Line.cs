using UnityEngine;

namespace Pathfinding.RVO {
	/// <summary>A line given by a point and a direction</summary>
	public struct Line {
		/// <summary>
		/// Any point on the line; together with dir it fixes the line.
		/// </summary>
		public Vector2 point;
		public Vector2 dir;
	}
}
