/*
 * Mutable holder for one HTTP exchange: request URL and body, start and end times, error and
 * response fields, a save path, caller arguments and two HttpHandler callbacks. PostString is a
 * UTF-8 view over PostData, so setting either one replaces the other.
 */
using System;
using System.Text;

namespace Loader.Model
{
    public class HttpResult
    {
        public string Url;
        public byte[] PostData;

        public string PostString
        {
            get { return PostData == null ? null : Encoding.UTF8.GetString(PostData); }
            set
            {
                if (value != null) PostData = Encoding.UTF8.GetBytes(value);
                else PostData = null;
            }
        }

        public DateTime BeginTime = DateTime.MinValue;
        public DateTime EndTime = DateTime.MinValue;
        /// <summary>
        /// Stays 0 until both timestamps have moved off DateTime.MinValue; after that it is the
        /// elapsed whole milliseconds, e.g. 1.25 seconds apart gives 1250.
        /// </summary>
        public long Time { get { if (BeginTime == DateTime.MinValue || EndTime == DateTime.MinValue) return 0; return (long)(EndTime - BeginTime).TotalMilliseconds; } }

        public int ErrorCode = -1;
        public string ErrorMessage;
        public string ResponseString;
        public long ResponseLength;

        public long ContentLength;
        public object Args;

        public int TimeOut = 5000;

        public string SavePath;

        public HttpHandler Handler;
        public HttpHandler Progress;
    }
}
