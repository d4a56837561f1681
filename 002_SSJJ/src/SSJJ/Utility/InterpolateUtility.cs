/*
 * Static linear interpolation helpers for scalars, angles in degrees and Vector3D points. All of
 * them compute begin + t * (end - begin) without clamping t, so values outside 0 to 1 extrapolate.
 */
using SSJJ.Model;

namespace SSJJ.Utility
{
    /// <summary>
    /// 插值工具类
    /// </summary>
    public class InterpolateUtility
    {
        /// <summary>
        /// 线性插值float
        /// </summary>
        public static float LinearInterpolate(float begin, float end, float t)
        {
            return begin + t * (end - begin);
        }

        /// <summary>
        /// 线性插值角度
        /// </summary>
        public static float LinearInterpolateAngel(float begin, float end, float t)
        {
            // Moves end by 360 at most once so the interpolation follows the shorter arc. With
            // begin 350 and end 10, end becomes 370 and t = 0.5 gives 360 rather than 180, so
            // results can fall outside 0 to 360.
            if (end - begin > 180)
            {
                end -= 360;
            }
            if (end - begin < -180)
            {
                end += 360;
            }
            return begin + t * (end - begin);
        }

        /// <summary>
        /// 线性插值角度
        /// </summary>
        public static double LinearInterpolateAngel(double begin, double end, double t)
        {
            // Same shorter-arc adjustment as the float overload, in double precision.
            if (end - begin > 180)
            {
                end -= 360;
            }
            if (end - begin < -180)
            {
                end += 360;
            }
            return begin + t * (end - begin);
        }

        /// <summary>
        /// 线性插值Vector3
        /// </summary>
        public static Vector3D LinearInterpolateVector3(Vector3D begin, Vector3D end, float t)
        {
            return LinearInterpolateVector3(begin.X, begin.Y, begin.Z, end.X, end.Y, end.Z, t);
        }

        /// <summary>
        /// 线性插值Vector3
        /// </summary>
        public static Vector3D LinearInterpolateVector3(float beginX, float beginY, float beginZ, float endX, float endY, float endZ, float t)
        {
            // Each axis is interpolated independently with the same t.
            float x = LinearInterpolate(beginX, endX, t);
            float y = LinearInterpolate(beginY, endY, t);
            float z = LinearInterpolate(beginZ, endZ, t);
            return new Vector3D(x, y, z);
        }
    }
}
