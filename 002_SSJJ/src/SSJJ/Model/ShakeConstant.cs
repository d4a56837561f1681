/*
 * Names the camera-shake type strings and the grenade shake's duration and distance values.
 */
namespace SSJJ.Model
{
    public class ShakeConstant
    {
        public const string DEFINE = "define";
        public const string GRENADE = "GRENADE";

        public const int GRENADETIME = 250;
        public const float GRENADSHAKEDISTANCE = 0.7f;
    }
}
