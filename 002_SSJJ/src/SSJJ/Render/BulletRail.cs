/*
 * Rolls a bullet trail about its forward axis each frame so that its face turns toward the main
 * camera. It caches the camera transform and keeps retrying the lookup while no main camera
 * exists.
 */
using UnityEngine;
using SSJJ.Utility;

namespace SSJJ.Render
{
    public class BulletRail : MonoBehaviour
    {
        private Transform cam;
        private Vector3 viewDir, moveDir;

        private void Start()
        {
            if (Camera.main != null)
                cam = Camera.main.transform;
        }

        private void Update()
        {
            if (cam != null)
            {
                moveDir = transform.forward;
                viewDir = cam.position - transform.position;
                Vector3 cross = Vector3.Cross(moveDir, viewDir);
                // Adds to the z (roll) angle the signed angle that GetSignAngle returns for the
                // cross product of the flight and view directions against transform.right.
                transform.eulerAngles += new Vector3(0, 0, MathUtility.GetSignAngle(cross, transform.right));
            }
            else if (Camera.main != null)
            {
                cam = Camera.main.transform;
            }
        }
    }
}
