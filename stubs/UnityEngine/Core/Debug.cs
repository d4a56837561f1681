// Stand-in for UnityEngine.Debug (and Debug.logger / ILogger): every log line goes to standard output, and to
// Application.logMessageReceivedThreaded.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public sealed partial class Debug
    {
        static readonly object gate = new object();
        static readonly Logger defaultLogger = new Logger();

        public static ILogger logger { get { return defaultLogger; } }

        internal static void Write(LogType type, string text, string stack)
        {
            string prefix = type == LogType.Log ? "" : "[" + type + "] ";
            lock (gate) Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, stack ?? "", type);
        }

        public static void Log(object message) { Write(LogType.Log, Str(message), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, Str(message), null); }
        public static void LogError(object message) { Write(LogType.Error, Str(message), null); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace); lock (gate) Console.Out.WriteLine(exception.StackTrace); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void Break() { }

        static string Str(object o) { return o == null ? "Null" : o.ToString(); }
    }

    public partial interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public partial interface ILogger : ILogHandler
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        ILogHandler logHandler { get; set; }
        void Log(object message);
        void Log(LogType logType, object message);
        void LogError(string tag, object message);
        void LogWarning(string tag, object message);
        void LogException(Exception exception);
    }

    public partial class Logger : ILogger
    {
        public Logger() { logHandler = this; }
        public Logger(ILogHandler logHandler) { this.logHandler = logHandler; }
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
        public ILogHandler logHandler { get; set; }
        bool Allowed(LogType t) { return logEnabled && (t == LogType.Exception || t <= filterLogType); }
        public void Log(object message) { Log(LogType.Log, message); }
        /// <summary>
        /// The message goes straight to Debug.Write, so a logHandler assigned to this logger is
        /// never called; Unity's Logger passes the message on to logHandler.LogFormat.
        /// </summary>
        public void Log(LogType logType, object message) { if (Allowed(logType)) Debug.Write(logType, message?.ToString() ?? "Null", null); }
        public void LogError(string tag, object message) { Log(LogType.Error, tag + ": " + message); }
        public void LogWarning(string tag, object message) { Log(LogType.Warning, tag + ": " + message); }
        public void LogFormat(LogType logType, Object context, string format, params object[] args) { Log(logType, string.Format(format, args)); }
        /// <summary>
        /// Unity hands the exception and its context to logHandler.LogException; this stub skips
        /// the handler and calls Debug.LogException directly.
        /// </summary>
        public void LogException(Exception exception, Object context) { if (logEnabled) Debug.LogException(exception); }
        public void LogException(Exception exception) { LogException(exception, null); }
    }

    public partial class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }
}
