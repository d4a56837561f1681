/*
 * Saves the full screen as a PNG. OnScreenShot starts a coroutine that waits for the end of the
 * frame so rendering has finished. It then reads the pixels into an RGB24 texture and writes the
 * encoded bytes into an Android-style screenshots folder, creating the folder first when needed.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;
using SSJJ.Util;

namespace SSJJ.AR
{
    public class ScreenShot : MonoBehaviour
    {
        public void OnScreenShot()
        {
            StartCoroutine(ScreenShotMethod(new Rect(0, 0, Screen.width, Screen.height)));
        }

        IEnumerator ScreenShotMethod(Rect rect)
        {
            yield return new WaitForEndOfFrame();

            var tex = new Texture2D((int)Screen.width, (int)Screen.height, TextureFormat.RGB24, false);
            tex.ReadPixels(rect, 0, 0);
            tex.Apply();

            byte[] bytes = tex.EncodeToPNG();
            string dic = "/sdcard/DCIM/Screenshots";
            if (!Directory.Exists(dic))
            {
                Directory.CreateDirectory(dic);
            }

            // The name carries a timestamp to the second, so two shots taken within the same
            // second write to the same path.
            string path = dic + "/QUASATOR" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            File.WriteAllBytes(path, bytes);
        }
    }
}
