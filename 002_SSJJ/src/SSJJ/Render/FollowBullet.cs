/*
 * Flies a bullet object to a target point while a camera found in the scene as "BulletCamera"
 * chases it part of the way, then ends the shot and removes the bullet. Start is a coroutine that
 * launches both eased moves and waits out the bullet's travel time. It then raises "LastShoot",
 * clears lookBullet, tilts the camera and destroys the bullet. Update keeps the camera looking at
 * the bullet only while lookBullet is true.
 */
using UnityEngine;
using System.Collections.Generic;

using SSJJ.Manager;
using SSJJ.Utility;

namespace SSJJ.Render
{
    public class FollowBullet : MonoBehaviour
    {
        public Camera bulletcamera;
        public Vector3 target;
        public float bulletSpeed = 2000;
        public float cameraSpeed = 1800;
        bool lookBullet = true;
        System.Collections.IEnumerator Start()
        {
            bulletcamera = GameObject.Find("BulletCamera").GetComponent<Camera>();
            transform.forward = this.transform.position - target;
            bulletcamera.transform.SetParent(null);
            float distant = Vector3.Distance(target, transform.position);
            // The camera covers 60% of its own gap to the target in 90% of the bullet distance at
            // cameraSpeed. For example, a distance of 1800 gives the bullet 1800/2000 = 0.9 s and
            // the camera 1620/1800 = 0.9 s.
            float cameraDistant = distant * 0.9f;
            Vector3 temp = (target - bulletcamera.transform.position) * 0.6f + bulletcamera.transform.position;
            iTween.MoveTo(gameObject, iTween.Hash("position", target, "time", distant / bulletSpeed, "easetype", iTween.EaseType.easeInCubic));
            iTween.MoveTo(bulletcamera.gameObject, iTween.Hash("position", temp, "time", cameraDistant / cameraSpeed, "easetype", iTween.EaseType.easeInCubic));
			Debug.Log(distant / bulletSpeed); 
            yield return new WaitForSeconds(distant / bulletSpeed);
        	EventManager.Instance.RaiseEvent("LastShoot", null, null, true);
            lookBullet = false;
            iTween.Stop(gameObject);
            iTween.RotateAdd(bulletcamera.gameObject, new Vector3(10, 0, 0), 3.0f);
            GameObject.Destroy(gameObject);
        }

        void Update()
        {
            if (lookBullet) iTween.LookUpdate(bulletcamera.gameObject, iTween.Hash("looktarget", gameObject.transform, "time", 1f));
        }
    }
}
