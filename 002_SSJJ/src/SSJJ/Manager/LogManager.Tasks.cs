namespace SSJJ.Manager
{
    public partial class LogManager
    {
        /// <summary>The step of a guided task a log line reports.</summary>
        public enum Label
        {
            Start,
            Finish
        }

        /// <summary>Logs that the player received the guide task with this id.</summary>
        public void SendReceiveTaskEvent(int taskId)
        {
            AddLog("ReceiveTask:" + taskId);
        }
    }
}
