namespace SSJJ.Utility
{
    /// <summary>
    /// Seeded uniform numbers: the same seed always gives the same value, so the client and the
    /// battle server work out the same bullet spread for a command's RandomSeed. The seed is
    /// scrambled with an integer hash (no state is kept between calls).
    /// </summary>
    public static class UniformRandom
    {
        private static uint Hash(int seed)
        {
            uint x = (uint)seed;
            x ^= x >> 16;
            x *= 0x7feb352d;
            x ^= x >> 15;
            x *= 0x846ca68b;
            x ^= x >> 16;
            return x;
        }

        /// <summary>A value in [min, max).</summary>
        public static double randomFloat(int seed, double min, double max)
        {
            double unit = Hash(seed) / 4294967296.0;
            return min + (max - min) * unit;
        }

        /// <summary>An integer in [min, max] (min when max is not above it).</summary>
        public static int randomInt(int seed, int min, int max)
        {
            if (max <= min)
                return min;
            return min + (int)(Hash(seed) % (uint)(max - min + 1));
        }
    }
}
