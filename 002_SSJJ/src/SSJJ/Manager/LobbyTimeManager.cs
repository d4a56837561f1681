/*
 * Keeps one shared offset between the local clock and the server clock, so lobby code can read
 * server time without asking the server again. SetServerTime stores the server's millisecond count
 * minus the local count since 1970-1-1, along with a time zone offset. Each getter adds that
 * offset to DateTime.Now, and some also add timeZoneOffset. The other methods turn millisecond or
 * second counts into dates or timestamps, and format durations with localized unit strings.
 */
using System;
using System.Text;
using Loader;
using UnityEngine;

namespace SSJJ.Manager
{
    public class LobbyTimeManager
    {
        private static LobbyTimeManager instance = new LobbyTimeManager();
        public bool timeFlag;

        /// <summary>
        /// This is zero until SetServerTime runs, so every getter returns plain local time before
        /// the first call.
        /// </summary>
        private double ServerTimeDelta;
        public int timeZoneOffset = 0;

        private LobbyTimeManager()
        {
            timeFlag = false;
        }

        public static LobbyTimeManager Instance => instance;

        private bool zeroflag = false;
        private DateTime _zeroxx;

        /// <summary>
        /// The epoch is parsed on the first read and cached in _zeroxx; zeroflag records that the
        /// parse has already happened.
        /// </summary>
        public DateTime zero
        {
            get
            {
                if (!zeroflag)
                {
                    zeroflag = true;
                    _zeroxx = DateTime.Parse("1970-1-1");
                    return _zeroxx;
                }
                else
                    return _zeroxx;
            }
        }

        public void SetServerTime(double serverTime, int offset)
        {
            // Local time is measured from the same epoch as the server value, so the difference is
            // the clock drift. For example, server 1000500 against local 1000000 stores 500 ms.
            TimeSpan delta = DateTime.Now - DateTime.Parse("1970-1-1");
            ServerTimeDelta = serverTime - delta.TotalMilliseconds;
            timeFlag = true;
            timeZoneOffset = offset;
        }

        public DateTime getServerTime()
        {
            DateTime dateTime = DateTime.Now;
            TimeSpan sd = TimeSpan.FromMilliseconds(ServerTimeDelta + timeZoneOffset);
            dateTime = dateTime + sd;
            return dateTime;
        }

        /// <summary>
        /// Gives milliseconds since the epoch for server time shifted by timeZoneOffset;
        /// getServerTimeUTCLong does the same without that shift.
        /// </summary>
        public long getServerTimeLong()
        {
            DateTime dateTime = DateTime.Now;
            TimeSpan sd = TimeSpan.FromMilliseconds(ServerTimeDelta + timeZoneOffset);
            dateTime = dateTime + sd;
            return (long)(dateTime - zero).TotalMilliseconds;
        }

        public long getServerTimeUTCLong()
        {
            DateTime dateTime = DateTime.Now;
            TimeSpan sd = TimeSpan.FromMilliseconds(ServerTimeDelta);
            dateTime = dateTime + sd;
            return (long)(dateTime - zero).TotalMilliseconds;
        }

        /// <summary>
        /// Turns a past millisecond timestamp into an elapsed-time string, measured against server
        /// time without the zone offset. A result of zero or less gives 未知生物. Under one day it
        /// rounds up to whole hours, and a round-up to 24 hours becomes 1天. Anything longer rounds
        /// up to whole days.
        /// </summary>
        public string SpendTime(long t)
        {
            DateTime now = getServerTimeUTC();
            var ts = now - zero; // 得到日期计算SpanDate
            var ms = ts.TotalMilliseconds; // 得到与UTC的相差时间

            t -= 1000; //加个1秒防止事件不精确

            // The long t/1000 is integer division, so t loses its sub-second part. For example, 3
            // hours elapsed gives 10800/86400 = 0.125 days, which rounds up to 3 hours.
            var oldDay = (ms / 1000f - t / 1000) / 86400f; // 得到使用时间

            string ret;
            if (oldDay <= 0)
            {
                ret = "未知生物";
            }
            else if (oldDay < 1)
            {
                if (Math.Ceiling(oldDay * 24) == 24)
                    ret = "1天";
                else
                {
                    if (oldDay > 0)
                    {
                        ret = Math.Ceiling(oldDay * 24) + LanguageManager.GetString(547);
                    }
                    else
                    {
                        ret = Math.Ceiling((ms / 1000 - t / 1000) / 60) + "分钟";
                    }
                }
            }
            else
            {
                ret = Math.Ceiling(oldDay) + LanguageManager.GetString(437);
            }
            return ret;
        }

        public DateTime getServerTimeUTC()
        {
            DateTime dateTime = DateTime.Now;
            TimeSpan sd = TimeSpan.FromMilliseconds(ServerTimeDelta);
            dateTime = dateTime + sd;
            return dateTime;
        }

        /// <summary>
        /// Gives whole seconds since the epoch taken as local time; the long cast drops the
        /// fraction, which ToTimestampDouble keeps in its milliseconds.
        /// </summary>
        public string ToTimestamp(DateTime value)
        {
            TimeSpan span = value - zero.ToLocalTime();
            return ((long)span.TotalSeconds).ToString();
        }

        public double ToTimestampDouble(DateTime value)
        {
            TimeSpan span = value - zero.ToLocalTime();
            return span.TotalSeconds * 1000;
        }

        /// <summary>
        /// Splits seconds into hours and leftover minutes and drops the remaining seconds. For
        /// example, 3725 gives h=1 and m=2; when h is 0, only the minutes are shown.
        /// </summary>
        public static string ToHM(int s)
        {
            var h = s / 3600;
            var m = (s - (h * 3600)) / 60;
            if (h > 0)
                return h + LanguageManager.GetString(547) + m + LanguageManager.GetString(549);
            else
                return m + LanguageManager.GetString(549);
        }

        /// <summary>
        /// Each unit is peeled off the fractional day left by the previous one. For example, 129600
        /// seconds is 1.5 days, so d=1, h=12, m=0 and s=0. Input of zero or less returns a fixed
        /// all-zero string.
        /// </summary>
        public static string time2String(long expiredTime)
        {
            if (expiredTime <= 0)
                return "0天0小时0分0秒";
            StringBuilder sb = new StringBuilder();
            double day = (double)expiredTime / 86400;
            int d = (int)Math.Floor(day);
            day -= d;
            int h = (int)Math.Floor(day * 24);
            day -= h / 24.0;
            int m = (int)Math.Floor(day * 24 * 60);
            day -= m / 24.0 / 60.0;
            int s = (int)Math.Floor(day * 24 * 3600);
            sb.Append(d);
            sb.Append(LanguageManager.GetString(437));
            sb.Append(h);
            sb.Append(LanguageManager.GetString(547));
            sb.Append(m);
            sb.Append("分");
            sb.Append(s);
            sb.Append("秒");
            return sb.ToString();
        }

        /// <summary>
        /// Reverses getServerTimeLong: it adds timeZoneOffset to the millisecond count and counts
        /// forward from the epoch.
        /// </summary>
        public DateTime long2DateTime(long t)
        {
            TimeSpan sd = TimeSpan.FromMilliseconds(t + timeZoneOffset);
            DateTime dateTime = zero;
            dateTime += sd;
            return dateTime;
        }

        /// <summary>
        /// t counts hours. Zero returns localized string 453, values under 24 are shown as hours,
        /// and larger values are shown as whole days by integer division, so 50 gives 2.
        /// </summary>
        public static string long2ItemTime(long t)
        {
            if (t == 0)
                return LanguageManager.GetString(453);
            else if (t < 24)
                return t + LanguageManager.GetString(547);
            else
                return t / 24 + LanguageManager.GetString(437);
        }
    }
}
