/*
 * Trace result record; defaults are no collision, Fraction 1 and Time 0.
 */
using SSJJ.Model;

namespace SSJJ.Utility
{
    public class Trace
    {
        public bool Collision = false;
        public float Fraction = 1;
        public float Time = 0;
        public Vector3D EndPoint = new Vector3D();
        public Vector3D PlaneNormal = new Vector3D();
    }
}
