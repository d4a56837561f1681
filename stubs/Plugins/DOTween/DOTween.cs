// Stand-in for the DOTween plug-in (namespace DG.Tweening), which no package registry serves.
// Only the members the game calls: DOTween.To/Sequence/Kill/Shake, the Tween/Tweener/Sequence settings
// (SetEase, SetLoops, SetDelay, SetId, SetRelative, From, OnStart, OnComplete, Append, Insert, Kill) and the
// shortcut extensions on Transform, RectTransform, Graphic, Outline, CanvasGroup and Material.
// Tweens really run: a hidden object advances them every frame by Time.deltaTime, applies the eased
// value through the setter and calls OnComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's own Ease enum also has Quint, Expo, Elastic, Back, Bounce and Flash eases, so this
    /// stub has fewer members, and InCirc, OutCirc and InOutCirc have lower numeric values than
    /// they do in DOTween.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InCirc, OutCirc, InOutCirc
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    [Flags]
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public abstract class Tween
    {
        internal object id;
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;
        internal bool isFrom;
        internal bool killed;
        internal bool started;
        internal float elapsed;
        internal TweenCallback onComplete;
        internal TweenCallback onStart;

        /// <summary>Length of all loops (infinite loops count as one).</summary>
        internal float FullDuration { get { return duration * (loops < 0 ? 1 : Math.Max(1, loops)); } }

        internal virtual void Startup() { }
        internal abstract void Apply(float easedPosition);

        /// <summary>Moves the tween to a time since its start (delay excluded); true once it has ended.</summary>
        internal bool Goto(float time)
        {
            if (killed) return true;
            if (!started) { started = true; Startup(); if (onStart != null) onStart(); }
            bool done = false;
            int loop = 0;
            float local;
            if (duration <= 0f)
            {
                local = 1f;
                done = true;
            }
            else
            {
                loop = (int)(time / duration);
                local = (time - loop * duration) / duration;
                if (loops >= 0 && loop >= Math.Max(1, loops))
                {
                    done = true;
                    loop = Math.Max(1, loops) - 1;
                    local = 1f;
                }
            }
            // LoopType.Incremental is handled like Restart in this stub. Each loop replays from
            // the start value. In DOTween, each Incremental loop instead adds the start-to-end
            // difference again, so a value tweened from 0 to 10 would reach 20 by the end of its
            // second loop.
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) local = 1f - local;
            // In this stub, From only mirrors progress once the tween starts after its delay, so
            // during the delay the target keeps its current value. DOTween's From puts the target
            // at the from value as soon as it is called.
            if (isFrom) local = 1f - local;
            Apply(EaseUtil.Evaluate(ease, local));
            return done;
        }

        internal bool Step(float dt)
        {
            if (killed) return true;
            if (target is UnityEngine.Object uo && uo == null) { killed = true; return true; }
            elapsed += dt;
            if (elapsed < delay) return false;
            bool done = Goto(elapsed - delay);
            if (done)
            {
                killed = true;
                if (onComplete != null) onComplete();
            }
            return done;
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class Tweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        T startValue;
        T endValue;

        internal Tweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            startValue = getter();
            if (isRelative && add != null) endValue = add(startValue, endValue);
        }

        internal override void Apply(float easedPosition)
        {
            setter(lerp(startValue, endValue, easedPosition));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            DOTween.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + t.delay + t.FullDuration);
        }

        internal float LastEnd;
        internal float LastStart;

        internal override void Apply(float easedPosition)
        {
            float time = easedPosition * duration;
            foreach (var kv in items)
            {
                Tween t = kv.Value;
                float local = time - kv.Key - t.delay;
                if (local < 0f || t.killed) continue;
                if (t.Goto(local) && !t.killed)
                {
                    t.killed = true;
                    if (t.onComplete != null) t.onComplete();
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.isFrom = true; return t; }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.LastStart = s.LastEnd;
            s.Add(s.LastEnd, t);
            s.LastEnd = s.LastStart + t.delay + t.FullDuration;
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            s.LastEnd = Math.Max(s.LastEnd, atPosition + t.delay + t.FullDuration);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete)
            {
                t.Goto(t.FullDuration);
                if (t.onComplete != null) t.onComplete();
            }
            t.killed = true;
            DOTween.Remove(t);
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.Step(dt)) tweens.Remove(t);
            }
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener<float>(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new Tweener<Vector2>(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener<Vector3>(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new Tweener<Color>(getter, setter, endValue, duration, LerpColor, (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
        }

        /// <summary>Shakes around the start value: a random offset within strength each step, back to the start at the end.</summary>
        public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool ignoreZAxis = true, bool fadeOut = true)
        {
            // In this stub, vibrato and randomness are ignored. Each step draws a fresh uniform
            // offset within strength, scaled down towards zero over the duration when fadeOut is
            // set. DOTween instead uses vibrato as the number of shakes and randomness as the
            // spread of their directions.
            var rnd = new System.Random();
            Vector3 origin = Vector3.zero;
            bool haveOrigin = false;
            DOGetter<float> g = () => 0f;
            DOSetter<float> s = p =>
            {
                if (!haveOrigin) { origin = getter(); haveOrigin = true; }
                if (p >= 1f) { setter(origin); return; }
                float k = fadeOut ? 1f - p : 1f;
                setter(origin + new Vector3(
                    strength.x * k * (float)(rnd.NextDouble() * 2 - 1),
                    strength.y * k * (float)(rnd.NextDouble() * 2 - 1),
                    ignoreZAxis ? 0f : strength.z * k * (float)(rnd.NextDouble() * 2 - 1)));
            };
            return To(g, s, 1f, duration).SetEase(Ease.Linear);
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>Kills every running tween whose id or target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        internal static Color LerpColor(Color a, Color b, float p)
        {
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
        }
    }

    /// <summary>The hidden object that advances the tweens each frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    internal static class EaseUtil
    {
        internal static float Evaluate(Ease ease, float t)
        {
            const float HalfPi = (float)(Math.PI / 2);
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
                case Ease.InOutQuart: { if (t < 0.5f) return 8f * t * t * t * t; float u = t - 1f; return 1f - 8f * u * u * u * u; }
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc: { float u = t - 1f; return (float)Math.Sqrt(1f - u * u); }
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? 0.5f * (1f - (float)Math.Sqrt(1f - 4f * t * t))
                        : 0.5f * ((float)Math.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f);
                default: return t;
            }
        }
    }
}
