using System;
using Xunit;

namespace Tests.Start
{
    /// <summary>What the tests read in a run's log.</summary>
    static class LogAssert
    {
        /// <summary>The parts stand in the log in this order.</summary>
        public static void AssertInOrder(string log, params string[] parts)
        {
            int at = 0;
            foreach (var part in parts)
            {
                int i = log.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                at = i + part.Length;
            }
        }
    }
}
