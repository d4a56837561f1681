/*
 * Holds a spawn position together with the isCT and isSingleSide flags.
 */
using BSPLib.Math;

namespace BSPLib.Model
{
    public class BSPBornPointEntity
    {
        public BSPLib.Math.Vector3 point;
        public bool isCT;
        public bool isSingleSide;
    }
}
