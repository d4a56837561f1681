/*
 * Static float and double angle helpers for Unity and BSPLib vectors. They give a signed angle
 * about world up, wrap angles to [-180, 180] degrees or [-π, π] radians, turn yaw and pitch into
 * forward, right and up vectors, rotate about the Y axis, and build an MD5 signature over a sorted
 * key-value table. The methods keep no state.
 */
using System;
using System.Text;
using System.Collections;
using SSJJ.Model;
using Loader;
using Loader.Model;
using ThreadPriority = System.Threading.ThreadPriority;
using UnityEngine;

using System.Threading;

namespace SSJJ.Utility
{
    public class MathUtility
    {
        public static float GetSignAngle(Vector3 a, Vector3 b)
        {
            // Vector3.Angle gives 0 to 180 degrees, and the sign depends on whether a × b points
            // along world up. For a = (0, 0, 1) and b = (1, 0, 0) the cross product is (0, 1, 0),
            // so the result is +90; Mathf.Sign returns 1 for zero, so parallel vectors give a
            // positive value.
            return Vector3.Angle(a, b) * Mathf.Sign(Vector3.Dot(Vector3.Cross(a, b), Vector3.up));
        }

        public static float makeAngleInRange(float angle)
        {
            while (angle > 180)
            {
                angle -= 360;
            }
            while (angle < -180)
            {
                angle += 360;
            }

            return angle;
        }

        public static double makeAngleInRange(double angle)
        {
            while (angle > 180)
            {
                angle -= 360;
            }
            while (angle < -180)
            {
                angle += 360;
            }

            return angle;
        }

        public static float makeAngleInRange2(float angle)
        {
            // Radian counterpart of makeAngleInRange, keeping the value in [-π, π].
            while (angle > Math.PI)
            {
                angle -= (float)(2 * Math.PI);
            }
            while (angle < -Math.PI)
            {
                angle += (float)(2 * Math.PI);
            }
            return angle;
        }


        public static void anglesToVectors2Double(double cameraYaw, double cameraPitch, Vector3Double forward, Vector3Double right, Vector3Double up)
        {
            double sy, sp, sr, cy, cp, cr;
            // Both angles are in degrees; roll is fixed at 0 below, so sr is 0 and cr is 1.
            double angle = cameraYaw * (Math.PI / 180);
            sy = Math.Sin(angle);
            cy = Math.Cos(angle);

            angle = cameraPitch * (Math.PI / 180);
            sp = Math.Sin(angle);
            cp = Math.Cos(angle);

            angle = 0;
            sr = Math.Sin(angle);
            cr = Math.Cos(angle);


            // Each output is skipped when null. With roll 0, forward is (cp·cy, cp·sy, sp) with z
            // vertical, right reduces to (sy, -cy, 0) and up to (sp·cy, sp·sy, -cp), so yaw 0 and
            // pitch 0 give forward (1, 0, 0), right (0, -1, 0) and up (0, 0, -1).
            if (forward != null)
            {
                forward.x = cp * cy;
                forward.y = cp * sy;
                forward.z = sp;
            }

            if (right != null)
            {
                right.x = (-1 * sr * sp * cy + -1 * cr * -sy);
                right.y = (-1 * sr * sp * sy + -1 * cr * cy);
                right.z = (1 * sr * cp);
            }

            if (up != null)
            {
                up.x = (cr * sp * cy + -sr * -sy);
                up.y = (cr * sp * sy + -sr * cy);
                up.z = (-cr * cp);
            }
        }

        public static void AnglesToVectors2(float cameraYaw, float cameraPitch, Vector3D forward, Vector3D right, Vector3D up)
        {
            float sy, sp, sr, cy, cp, cr;
            // Same formulas as anglesToVectors2Double, computed in float and written through the
            // X, Y and Z members of Vector3D.
            double angle = cameraYaw * ((float)Math.PI / 180);
            sy = (float)Math.Sin(angle);
            cy = (float)Math.Cos(angle);

            angle = cameraPitch * ((float)Math.PI / 180);
            sp = (float)Math.Sin(angle);
            cp = (float)Math.Cos(angle);

            angle = 0;
            sr = (float)Math.Sin(angle);
            cr = (float)Math.Cos(angle);


            if (forward != null)
            {
                forward.X = cp * cy;
                forward.Y = cp * sy;
                forward.Z = sp;
            }

            if (right != null)
            {
                right.X = (-1 * sr * sp * cy + -1 * cr * -sy);
                right.Y = (-1 * sr * sp * sy + -1 * cr * cy);
                right.Z = (1 * sr * cp);
            }

            if (up != null)
            {
                up.X = (cr * sp * cy + -sr * -sy);
                up.Y = (cr * sp * sy + -sr * cy);
                up.Z = (-cr * cp);
            }
        }

        /// <summary>
        /// 绕Y轴旋转
        /// </summary>
        /// <param name="point"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static Vector3 RotateAroundY(Vector3 point, float angle)
        {
            // angle is in degrees and RAD converts it to radians; y passes through unchanged.
            float sin = Mathf.Sin(Maths.RAD * angle);
            float cos = Mathf.Cos(Maths.RAD * angle);

            // Rotating (1, 0, 0) by 90 gives about (0, 0, 1).
            float tx = cos * point.x - sin * point.z;
            float ty = point.y;
            float tz = sin * point.x + cos * point.z;

            return new Vector3(tx, ty, tz);
        }
        /// <summary>
        /// 公用哈希算法
        /// </summary>
        /// <param name="hashValue"></param>
        /// <returns></returns>
        public static string stringToMd5(Hashtable hashValue)
        {
            // The loop casts each key to string, so a non-string key throws; ArrayList.Sort uses
            // the default comparer, so pairs follow that comparer's string order.
            ArrayList akeys = new ArrayList(hashValue.Keys);

            akeys.Sort();

            StringBuilder content = new StringBuilder();
            // Pairs are written as "key|value" and joined by "|", so {b: 2, a: 1} gives "a|1|b|2"
            // before the trailing "|" and fixed string are added; an empty table gives just "|"
            // plus that string.
            foreach (string key in akeys)
            {
                if (content.Length > 0)
                {
                    content.Append("|");
                }

                content.Append(key);
                content.Append("|");
                content.Append(hashValue[key]);
            }
            content.Append("|");
            content.Append("SIGNING_SALT_PLACEHOLDER");
            // The joined text is passed to Loader.HttpUtility.MD5, and its result is returned
            // unchanged.
            string md5 = Loader.HttpUtility.MD5(content.ToString());
            return md5;
        }
    }
}
