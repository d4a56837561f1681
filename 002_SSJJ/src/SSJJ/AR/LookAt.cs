using UnityEngine;

namespace SSJJ.AR
{
    public class LookAt : MonoBehaviour
    {

        public GameObject _camera;

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // Turns this object's forward axis toward _camera every frame. _camera must be
            // assigned.
            transform.LookAt(_camera.transform);
        }
    }
}
