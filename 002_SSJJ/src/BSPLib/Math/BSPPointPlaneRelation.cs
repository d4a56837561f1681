namespace BSPLib.Math
{
	/// <summary>
	/// Where a point lies against a plane, as Plane.ClassifyPoint and BSPPlane.ClassifyPoint answer.
	/// </summary>
	public enum BSPPointPlaneRelation
	{
		PointInFrontOfPlane,
		PointBehindPlane,
		PointOnPlane
	}
}
