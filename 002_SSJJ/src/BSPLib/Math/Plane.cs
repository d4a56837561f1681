/*
 * A plane as a normal plus a Distance term, with normalization and a tolerance-based point test.
 */
using System;
using BSPLib.Model;

namespace BSPLib.Math
{
	public class Plane
	{

		public Vector3 normal{get{return Normal;}}
		public float distance{get{return Distance;}}


		public Vector3 Normal = new Vector3();
		public  float Distance = 0;
		
		
		// Normalizes a plane
		public float Normalize()
		{
			// Returns the original length; a zero normal leaves the plane unchanged. Normal (0, 3,
			// 4) with Distance 10 becomes (0, 0.6, 0.8) with 2.
			float length=(float)Normal.GetLength();
			
			if(length>0f)
			{
				Normal.Scale(1f/length);
				Distance /= length;
			}
			
			return length;
		}

		public BSPPointPlaneRelation ClassifyPoint(Vector3 point)
		{

			// Distance is added, so Normal·p + Distance within ±0.01 counts as on the plane.
			float	distance=point.X * Normal.X + point.Y * Normal.Y + point.Z * Normal.Z + Distance;
			
			if (distance > 0.01f)
				return BSPPointPlaneRelation.PointInFrontOfPlane;
			else if (distance < -0.01f)
				return BSPPointPlaneRelation.PointBehindPlane;
			else
				return BSPPointPlaneRelation.PointOnPlane;
		}
	}
}
