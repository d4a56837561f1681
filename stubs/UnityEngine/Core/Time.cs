// Stand-in for UnityEngine.Time: the frame loop's clock (EngineLoop.Frame advances it).
using System.Diagnostics;

namespace UnityEngine
{
    public sealed partial class Time
    {
        /// <summary>
        /// The clock starts when this class is first used, so realtimeSinceStartup counts from
        /// then, not from process start as in Unity.
        /// </summary>
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float timeValue, deltaValue, fixedTimeValue;
        static int frames;
        static float scale = 1f;

        internal static void Advance(float realDelta)
        {
            if (realDelta > maximumDeltaTime) realDelta = maximumDeltaTime;
            if (realDelta < 0) realDelta = 0;
            frames++;
            deltaValue = realDelta * scale;
            timeValue += deltaValue;
            fixedTimeValue = timeValue;
            smoothDeltaTime = smoothDeltaTime * 0.8f + deltaValue * 0.2f;
        }

        public static float time { get { return timeValue; } }
        public static float deltaTime { get { return deltaValue; } }
        public static float smoothDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static int frameCount { get { return frames; } }
        public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
    }
}
