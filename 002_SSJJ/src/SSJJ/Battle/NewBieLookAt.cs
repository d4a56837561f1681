/*
 * Keeps a camera aimed at a sibling transform every frame and switches the camera on only after a
 * short delay.
 */
using UnityEngine;

namespace SSJJ.Battle
{
    public class NewBieLookAt : MonoBehaviour
    {
        private Transform target;
        private float curTimer = 0f;
        /// <summary>
        /// The delay is in milliseconds, because Update adds deltaTime * 1000 each frame.
        /// </summary>
        private const int startFrom = 30;
        private Camera curCamera;
        void Start()
        {
            // The target is the parent's third child, so the parent needs at least three children.
            target = transform.parent.GetChild(2);
            curCamera = GetComponent<Camera>();
            curCamera.enabled = false;
        }

        void Update()
        {
            curTimer += Time.deltaTime * 1000;
            if (curTimer >= startFrom)
            {
                curCamera.enabled = true;
            }

            transform.LookAt(target);
        }
    }
}
