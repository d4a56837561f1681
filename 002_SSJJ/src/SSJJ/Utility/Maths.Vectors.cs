using System;
using SSJJ.Model;

namespace SSJJ.Utility
{
    public partial class Maths
    {
        /// <summary>a + (b - a) * t.</summary>
        public static float lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        /// <summary>The unit view direction for yaw and pitch in degrees (z up), written into forward.</summary>
        public static void anglesToVector(float yaw, float pitch, Vector3D forward)
        {
            double y = yaw * (Math.PI / 180), p = pitch * (Math.PI / 180);
            float cp = (float)Math.Cos(p);
            forward.x = cp * (float)Math.Cos(y);
            forward.y = cp * (float)Math.Sin(y);
            forward.z = (float)Math.Sin(p);
        }

        /// <summary>As anglesToVector, in double precision.</summary>
        public static void anglesToVectorDouble(double yaw, double pitch, Vector3Double forward)
        {
            double y = yaw * (Math.PI / 180), p = pitch * (Math.PI / 180);
            double cp = Math.Cos(p);
            forward.x = cp * Math.Cos(y);
            forward.y = cp * Math.Sin(y);
            forward.z = Math.Sin(p);
        }
    }
}
