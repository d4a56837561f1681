/*
 * A single shared relay for log text: AddLog hands each message to the handlers attached to
 * LogEvent, and does nothing when none are attached.
 */
namespace SSJJ.Manager {
    public partial class LogManager {

        private static LogManager instance = new LogManager ();
        public LogDelegate LogEvent;

        private LogManager () {}

        public static LogManager Instance { get { return instance; } }

        public void AddLog (string log) {
            if (LogEvent != null)
                LogEvent (log);
        }
    }
}
