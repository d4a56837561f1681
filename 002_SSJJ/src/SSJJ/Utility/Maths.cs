/*
 * Holds RAD, the degrees-to-radians factor (π / 180) used by the angle helpers.
 */
using BSPLib.Math;

namespace SSJJ.Utility
{
    public partial class Maths
    {
        public  const float RAD = 0.01745329251994f;

        public Maths()
        {
        }
    }
}
