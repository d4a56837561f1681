/*
 * Shows a device camera feed as the main texture of this object's renderer. OnEnable computes the
 * scale and schedules InitCamera 0.1s later. InitCamera creates the front and back camera textures
 * and calls ChangeCamera, which stops the current feed, flips between the two and plays the other.
 * The textures, the flag and the scale are static, so ChangeCamera can be called from the UI
 * without a reference, but it relies on the instance set in Awake.
 */
using UnityEngine;
using SSJJ.Event;
using static SSJJ.Event.EventsConst;
using SSJJ.Util;

namespace SSJJ.AR
{
    public class MoblieCamera : MonoBehaviour
    {
        string deviceName;
        static WebCamTexture webCam;
        static WebCamTexture backCam;
        static WebCamTexture fronCam;
        private static bool isback=false;
        private static MoblieCamera instance;

        static float x;
        static float y;

        float width;
        float height;

        void Awake()
        {
            instance = this;
           
        }

        void OnEnable()
        {
            float width = Screen.width;
            float height = Screen.height;
    
            // Swaps the values so that width is the shorter side and height the longer, whatever
            // the current orientation.
            if (width > height)
            {
                float tmpY = width;
                width = height;
                height = tmpY;
            }

            // Resetting the flag to false means the first ChangeCamera call flips it and starts
            // with the back camera.
            isback = false;
            x = 44;
            // The y scale is 44 × short/long × 1.2. For example, 1080x1920 gives 44/1920 × 1080 ×
            // 1.2 = 29.7.
            y = 44 / height * width * 1.2f;
            MonoSingleton<CoroutineTaskManager>.Instance.WaitSecondTodo(InitCamera, 0.1f);
        }

        void InitCamera()
        {
            WebCamDevice[] cams = WebCamTexture.devices;
            // With no cameras the event fires, and ChangeCamera still runs with null textures. The
            // null check before Play keeps that from failing.
            if (cams.Length <= 0)
            {
                EventDispatcher.TriggerEvent(AREvent.CanNotUseMobileCamera);
            }

            // If several cameras face the same way, the last one listed wins.
            for (int i = 0; i < cams.Length; i++)
            {
                if (cams[i].isFrontFacing)
                {
                    fronCam = new WebCamTexture(cams[i].name, (int)(width / 2), (int)(height / 2), 25);
                }
                else
                {
                    backCam = new WebCamTexture(cams[i].name, (int)(width / 2), (int)(height / 2), 25);
                }
            }
            ChangeCamera();
        }

        void OnDestroy()
        {
            if (webCam != null) webCam.Stop();
        }

       

        public static void ChangeCamera()
        {
            if (webCam != null)
            {
                webCam.Stop();
            }
            isback = !isback;
            // The back camera is rotated 90° with positive y scale. The front camera is rotated
            // -90° with y flipped, which mirrors the image.
            instance.transform.localEulerAngles = isback ? new Vector3(0, 0, 90) : new Vector3(0, 0, -90);
            instance.transform.localScale = isback ? new Vector3(x, y, 1) : new Vector3(x, -y, 1);
            webCam = isback ? backCam : fronCam;
            instance.GetComponent<Renderer>().material.mainTexture = webCam;
            if (webCam != null) webCam.Play();
        }
    }

}
