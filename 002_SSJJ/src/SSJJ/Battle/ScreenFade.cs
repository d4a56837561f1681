using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Util;

namespace SSJJ.Battle
{
    /// <summary>
    /// Fades the whole screen through a black overlay image (the "ScreenFade" object, made on first
    /// use): FADE_IN darkens the screen to black over the given seconds, FADE_OUT clears it again;
    /// the callback runs when the fade has finished.
    /// </summary>
    public static class ScreenFade
    {
        public enum EffectMode
        {
            FADE_IN,
            FADE_OUT
        }

        private static Image overlay;

        public static void SetEffect(EffectMode mode, float duration, Action onDone = null)
        {
            MonoSingleton<MonoHelper>.Instance.StartCoroutine(Fade(mode, duration, onDone));
        }

        private static Image Overlay
        {
            get
            {
                if (overlay == null)
                {
                    GameObject go = GameObject.Find("ScreenFade");
                    if (go == null)
                        go = new GameObject("ScreenFade");
                    overlay = go.GetComponent<Image>();
                    if (overlay == null)
                        overlay = go.AddComponent<Image>();
                    overlay.color = Color.clear;
                }
                return overlay;
            }
        }

        private static IEnumerator Fade(EffectMode mode, float duration, Action onDone)
        {
            Image image = Overlay;
            float from = mode == EffectMode.FADE_IN ? 0f : 1f;
            float to = mode == EffectMode.FADE_IN ? 1f : 0f;
            float time = 0f;
            while (time < duration)
            {
                image.color = new Color(0f, 0f, 0f, Mathf.Lerp(from, to, time / duration));
                time += Time.deltaTime;
                yield return null;
            }
            image.color = new Color(0f, 0f, 0f, to);
            if (onDone != null)
                onDone();
        }
    }
}
