/*
 * Plane defined by a normal and Dist, with a point classifier and helpers that derive a type, near
 * bits and far bits from the normal. The type, nearBits and farBits fields stay 0 until something
 * assigns them.
 */
using BSPLib.Math;

namespace BSPLib.Model
{
    public class BSPPlane
    {
        public const int Size = 16;
        public int PlaneIndex;

        public Vector3 Normal = new Vector3();
        public float Dist;

        public Vector3 normal
        {
            get{return Normal;}
        }
        public int type = 0;
        public int nearBits = 0;
        public int farBits = 0;
        /// <summary>
        /// 返回点然平面的洹
        /// </summary>
        /// <param name="point">对象点</param>
        /// <returns>点在平面的领域</returns>
        public BSPPointPlaneRelation ClassifyPoint(Vector3 point)
        {
            // Evaluates N·p + Dist with a tolerance of 0.01 either way. For normal (0,0,1), Dist
            // -10 and point (0,0,10.005), the result is 0.005, which counts as on the plane.
            float result = point.X * Normal.X + point.Y * Normal.Y + point.Z * Normal.Z + Dist;

            if (result > 0.01f)
                return BSPPointPlaneRelation.PointInFrontOfPlane;
            if (result < -0.01f)
                return BSPPointPlaneRelation.PointBehindPlane;
            return BSPPointPlaneRelation.PointOnPlane;
        }

        /// <summary>
        /// Only a component exactly equal to 1 gives an axial type, so (-1,0,0) and (0.99999,0,0)
        /// both give PLANE_NON_AXIAL.
        /// </summary>
        public int planeTypeForNormal()
        {
            if (Normal.x == 1)
            {
                return BSPConstant.PLANE_X;
            }
            else if (Normal.y == 1)
            {
                return BSPConstant.PLANE_Y;
            }
            else if (Normal.z == 1)
            {
                return BSPConstant.PLANE_Z;
            }
            return BSPConstant.PLANE_NON_AXIAL;
        }

        /// <summary>
        /// Sets bit 1, 2 or 4 for a negative x, y or z, so (-0.6,0.8,0) gives 1.
        /// planeFarbitsForNormal sets the same bits for positive components and gives 2 for that
        /// normal. A zero component sets no bit in either method.
        /// </summary>
        public int planeNearbitsForNormal()
        {
            int index = 0;
            if (Normal.x < 0) index |= 1;
            if (Normal.y < 0) index |= 2;
            if (Normal.z < 0) index |= 4;

            return index;
        }

        public int planeFarbitsForNormal()
        {
            int index = 0;
            if (-Normal.x < 0) index |= 1;
            if (-Normal.y < 0) index |= 2;
            if (-Normal.z < 0) index |= 4;
            return index;
        }
        public override string ToString()
        {
            return Normal.ToString() + " : " + Dist;
        }
    }
}
