/*
 * Keeps named Timer objects in a static Hashtable so code anywhere can start, tick and read timers
 * by name, with null mapping to "default". Begin creates a timer on first use and restarts it
 * afterwards. The read methods return 0 for a name never begun and do not create it.
 */
using System;
using System.Collections;
using System.Linq;

namespace SSJJ.Utility
{
    public class TimerUtility
    {
        public const string DefaultTimerName = "default";

        static Hashtable timers = new Hashtable();

        static Timer getTimer(string timerName)
        {
            if (timers.Contains(timerName))
                return timers[timerName] as Timer;
            return null;
        }

        static Timer createTimer(string timerName)
        {
            Timer result = new Timer(timerName);
            timers[timerName] = result;
            return result;
        }

        public static System.DateTime Begin(string timerName = null)
        {
            timerName = timerName == null ? DefaultTimerName : timerName;

            Timer timer = getTimer(timerName);
            
            if (timer == null)
                timer = createTimer(timerName);
            
            // For an existing timer this restarts both the begin and last-tick times.
            timer.Begin();

            return timer.BeginTime;
        }

        public static int Tick(string timerName = null)
        {
            timerName = timerName == null ? DefaultTimerName : timerName;
            Timer timer = getTimer(timerName);
            if (timer == null)
                return 0;

            // Returns milliseconds since the previous Tick or Begin, then moves the mark: after
            // Begin, ticks at 200 ms and 250 ms return 200, then 50.
            int result = timer.TimeSinceLastTick;

            timer.LastTickTime = System.DateTime.Now;

            return result;
        }

        public static float TickFloat(string timerName = null)
        {
            timerName = timerName == null ? DefaultTimerName : timerName;
            Timer timer = getTimer(timerName);
            if (timer == null)
                return 0;

            float result = timer.TimeSinceLastTickDouble;

            timer.LastTickTime = System.DateTime.Now;

            return result;
        }

        public static int TimeSinceBegin(string timerName = null)
        {
            timerName = timerName == null ? DefaultTimerName : timerName;
            Timer timer = getTimer(timerName);
            if (timer == null)
                return 0;

            // Unlike Tick, this leaves the tick mark alone and counts from Begin.
            return timer.TimeSinceBegin;
        }

    }
}
