// Stand-in for UnityEngine.Random.
using System;

namespace UnityEngine
{
    public sealed partial class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// Never returns max here, unlike Unity, whose float Range includes it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static Vector3 insideUnitSphere
        {
            get { while (true) { var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); if (v.sqrMagnitude <= 1f) return v; } }
        }
    }
}
