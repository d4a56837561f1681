using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    public static class GameObjectFadeExt
    {
        /// <summary>
        /// Fades every UI graphic under go from alpha from to alpha to over duration seconds,
        /// starting after delay; onComplete runs when the fade has ended (at once if there is
        /// nothing to fade).
        /// </summary>
        public static void Fade(this GameObject go, float to, float from, float duration, float delay, Action onComplete)
        {
            Graphic[] graphics = go.GetComponentsInChildren<Graphic>();
            bool completeSet = false;
            foreach (Graphic graphic in graphics)
            {
                Color c = graphic.color;
                graphic.color = new Color(c.r, c.g, c.b, from);
                Tweener tween = graphic.DOFade(to, duration).SetDelay(delay);
                if (!completeSet && onComplete != null)
                {
                    tween.OnComplete(() => onComplete());
                    completeSet = true;
                }
            }
            if (!completeSet && onComplete != null)
                onComplete();
        }
    }
}
