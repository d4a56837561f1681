/*
 * Turns its object every frame to look at the main camera, and skips any frame in which no main
 * camera exists.
 */
using UnityEngine;

namespace SSJJ.Render
{
    public class BillBoardToCamera : MonoBehaviour
    {
        private void Update()
        {
            if(Camera.main != null)
                transform.LookAt(Camera.main.transform);
        }
    }
}
