/*
 * Converts positions, yaw, pitch and field of view between the SSJJ and Unity axis conventions
 * noted below.
 */
using UnityEngine;

namespace SSJJ.Utility
{
    public class TransformUtility
    {
        // Unity:   left-handled coorinate, up is positive y, front is positive z
        // SSJJ :   right-handled coorinate, up is positive z, front is positive y

        public static Vector3 SSJJVector3ToUnityVector3(float x, float y, float z)
        {
            // Swapping y and z maps SSJJ's up axis z onto Unity's y, so (1, 2, 3) becomes (1, 3,
            // 2).
            return new Vector3(x, z, y);
        }

        public static Vector3 SSJJVector3ToUnityVector3(Vector3 vec)
        {
            return SSJJVector3ToUnityVector3(vec.x, vec.y, vec.z);
        }

        public static float SSJJYawToUnityYaw(float yaw)
        {
            // 90 - yaw is its own inverse, so both directions share it: SSJJ yaw 0 gives Unity 90,
            // and 90 gives back 0.
            return 90 - yaw;
        }

        public static double SSJJYawToUnityYaw(double yaw)
        {
            return 90 - yaw;
        }
        public static float SSJJPitchToUnityPitch(float pitch)
        {
            return -pitch;
        }

        public static double SSJJPitchToUnityPitch(double pitch)
        {
            return -pitch;
        }

        public static float UnityYawToSSJJYaw(float yaw)
        {
            return 90 - yaw;
        }

        public static double UnityYawToSSJJYaw(double yaw)
        {
            return 90 - yaw;
        }

        public static float UnityPitchToSSJJPitch(float pitch)
        {
            return -pitch;
        }

        public static double UnityPitchToSSJJPitch(double pitch)
        {
            return -pitch;
        }

        public static float SSJJFovToUnityFov(float fov, float width, float height)
        {
            // Treats fov as spanning the width and converts it to Unity's vertical angle: fov 90
            // at 960x640 gives tan 45° = 1, times 0.667, atan 33.69°, doubled to 67.38°.
            float t = Mathf.Tan(fov / 2 * Mathf.Deg2Rad) * height / width;
            return Mathf.Atan(t) * Mathf.Rad2Deg * 2;
        }
        public static float SSJJFovToUnityFov1(float fov, float width, float height)
        {
            // A different formula: fov 90 at 960x640 gives a = 1, b = 2.25, c = 1 - 1/1.125 ≈
            // 0.111, and acos ≈ 83.62°.
            float a = 1 - Mathf.Cos(fov * Mathf.Deg2Rad);
            float b = Mathf.Pow(width / height, 2);
            float c = 1 - 1 / (b / a - b / 2);
            return Mathf.Acos(c) * Mathf.Rad2Deg;
        }
    }
}
