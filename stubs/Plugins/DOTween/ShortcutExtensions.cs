// Stand-in for the DOTween plug-in (namespace DG.Tweening): the shortcut extensions the game calls
// (DOMove*, DOLocalMove*, DOScale, DORotate, DOLocalRotate, DOLookAt, DOAnchorPosX/Y, DOFade, DOColor (also of a named material colour),
// DOFloat, DOKill). Each one builds a tween on the matching property, with the object as its target.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static T Target<T>(T t, object target) where T : Tween { t.target = target; return t; }

        /// <summary>
        /// The snapping argument is ignored here and in every other move and anchor shortcut of
        /// this stub, while DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position, x => target.position = x, endValue, duration), target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration), target);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position.z, z => { var p = target.position; p.z = z; target.position = p; }, endValue, duration), target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration), target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration), target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Target(DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// The mode argument is ignored here and in DOLocalRotate: the Euler angles are tweened as
        /// a plain Vector3, while in DOTween the RotateMode chooses how the rotation is reached,
        /// with Fast taking the shortest way.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(DOTween.To(() => target.eulerAngles, x => target.eulerAngles = x, endValue, duration), target);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(DOTween.To(() => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration), target);
        }

        /// <summary>Turns the transform to face towards (the rotation is set at the end of the tween).</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            Quaternion start = Quaternion.identity;
            bool started = false;
            // The axisConstraint argument is ignored in this stub, while DOTween limits the turn
            // to the given axis.
            return Target(DOTween.To(() => 0f, p =>
            {
                if (!started) { start = target.rotation; started = true; }
                Vector3 dir = towards - target.position;
                if (dir == Vector3.zero) return;
                target.rotation = Quaternion.Slerp(start, Quaternion.LookRotation(dir, up ?? Vector3.up), p);
            }, 1f, duration), target);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.anchoredPosition.x, x => { var p = target.anchoredPosition; p.x = x; target.anchoredPosition = p; }, endValue, duration), target);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.anchoredPosition.y, y => { var p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; }, endValue, duration), target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration), target);
        }

        public static Tweener DOFade(this Outline target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.effectColor.a, a => { var c = target.effectColor; c.a = a; target.effectColor = c; }, endValue, duration), target);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Target(DOTween.To(() => target.color, c => target.color = c, endValue, duration), target);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return Target(DOTween.To(() => target.color, c => target.color = c, endValue, duration), target);
        }

        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            return Target(DOTween.To(() => target.GetColor(property), c => target.SetColor(property, c), endValue, duration), target);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return Target(DOTween.To(() => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration), target);
        }

        /// <summary>Kills the tweens that have this component as their target; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Options of a vector tween (the game only imports this namespace).</summary>
    public struct VectorOptions
    {
    }
}
