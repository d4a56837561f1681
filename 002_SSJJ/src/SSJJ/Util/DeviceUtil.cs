/*
 * A coroutine captures a screen rectangle into a texture and encodes it as PNG. It hands the bytes
 * to the Android activity, then runs an optional callback after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace SSJJ.Util
{
    public static class DeviceUtil
    {
        static public Texture2D screenShotTex { get; private set; }

        static public IEnumerator ScreenShot(string picName, Rect rect, Action act = null)
        {
            // Frees the previous capture so that only the latest texture is held.
            if (screenShotTex != null) {
                GameObject.Destroy(screenShotTex);
                screenShotTex = null;
            }

            // ReadPixels must run after rendering finishes, or it may read an incomplete frame.
            yield return new WaitForEndOfFrame();

            screenShotTex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            screenShotTex.ReadPixels(rect, 0, 0);
            screenShotTex.Apply();

            byte[] bytes = screenShotTex.EncodeToPNG();        
            try {
                AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("GetandSaveCurrentImage", bytes);
            } catch(Exception e) {
                Debug.LogError("截图失败！");
                Debug.LogException(e);
            }

            // The callback runs even when the Java save call failed.
            yield return new WaitForSeconds(0.3f);

            if (act != null) {
                act();
            }
        }
    }	
}
