/*
 * Makes the object's rotation follow the device gyroscope's attitude, and shows a notice when the
 * device reports no gyroscope.
 */
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.AR{
    public class ArByRotate : MonoBehaviour{
        private const float lowPassFilterFactor = 0.2f;

        float x = 0f;
        float y = 0f;
        float z = 0f;

        void Start () {
            if (!SystemInfo.supportsGyroscope) {
                CommonManager.Instance.openNotify("抱歉，您的设备不支持陀螺仪，将影响部分体验！");
            }
            // The gyro is enabled even when no gyroscope is reported, and it is updated every 0.1
            // seconds.
            Input.gyro.enabled = true;
            Vector3 gra = Input.gyro.gravity;
            Vector3 ration = Input.gyro.rotationRate;
            Vector3 rationunbiased = Input.gyro.rotationRateUnbiased;
            Input.gyro.updateInterval = 0.1f;
            Vector3 useac = Input.gyro.userAcceleration;
        }
        /// <summary>
        /// The attitude is copied only when it differs by more than 1 degree, so small jitter is
        /// ignored.
        /// </summary>
        void Update () {
            //  旋转飘动  取全局坐标
            if (Quaternion.Angle(transform.rotation, Input.gyro.attitude) > 1)
                transform.rotation = Input.gyro.attitude;
        }
    }
}
