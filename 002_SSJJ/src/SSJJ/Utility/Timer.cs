/*
 * Named stopwatch whose start and last-tick times are both set by Begin; elapsed milliseconds are
 * computed from DateTime.Now on each read.
 */
using System;

namespace SSJJ.Utility
{
    public class Timer
    {
        public string Name;

        public DateTime BeginTime;
        public DateTime LastTickTime;
        /// <summary>
        /// The int casts truncate, so 1500.7 ms elapsed reads as 1500; the float variant keeps the
        /// fraction.
        /// </summary>
        public int TimeSinceBegin { get { return (int)(DateTime.Now - BeginTime).TotalMilliseconds; } }
        public int TimeSinceLastTick { get { return (int)(DateTime.Now - LastTickTime).TotalMilliseconds; } }
        public float TimeSinceLastTickDouble { get { return (float)(DateTime.Now - LastTickTime).TotalMilliseconds; } }

        public Timer(string name)
        {
            Name = name;
            Begin();
        }

        public void Begin()
        {
            BeginTime = DateTime.Now;
            LastTickTime = DateTime.Now;
        }

       
    }
}
