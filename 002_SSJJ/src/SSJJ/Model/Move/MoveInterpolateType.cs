/*
 * Integer codes for movement interpolation modes, from stationary (0) up to gravity (4).
 */
namespace SSJJ.Model.Move
{
    public class MoveInterpolateType
    {
        public const int TR_STATIONARY = 0;
        public const int TR_LINEAR = 1;
        public const int TR_LINEAR_STOP = 2;
        public const int TR_SINE = 3;
        public const int TR_GRAVITY = 4;
    }
}
