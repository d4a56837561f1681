/*
 * Holds a point and a radius; it has no behavior of its own.
 */
using BSPLib.Math;

namespace BSPLib.Model
{
    public class BSPBreakEntity
    {
        public BSPLib.Math.Vector3 point;
        public float radius;
    }
}
