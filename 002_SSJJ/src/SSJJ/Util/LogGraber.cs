/*
 * Captures Unity log output, writes errors to a daily local file on test bundles, PC and editor,
 * and queues Assert and Exception entries for upload. Awake subscribes OnLogThreaded to the
 * threaded log event. Each callback is handed to MonoActionPool, whose action writes the file line
 * and, after type and repeat checks, enqueues a LogBean carrying the breadcrumbs gathered since
 * the last queued entry. A repeating loop set up in Start dequeues entries and passes them to
 * SendToKibana, which builds a form-encoded body and posts it. AddBreadCrumbs fills the static
 * breadcrumb list, and the handler clears it after each queued entry.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Loader.Model;
using Loader;
using SSJJ.Channel;

namespace SSJJ.Util
{
    /// <summary>
    /// One captured log entry, set once through the constructor; breadCrumbs holds the comma-joined
    /// crumb text, not the list.
    /// </summary>
    public class LogBean
    {
        public string message { get; private set; }
        public string stacktrace { get; private set; }
        public string breadCrumbs { get; private set; }
        public LogType type { get; private set; }

        public LogBean(string message, string stacktrace, string breadCrumbs, LogType type)
        {
            this.message = message;
            this.stacktrace = stacktrace;
            this.breadCrumbs = breadCrumbs;
            this.type = type;
        }
    }

    public class LogGraber : MonoBehaviour
    {
        /// <summary>
        /// Set to Application.persistentDataPath in Awake; the daily log file sits directly inside
        /// this folder.
        /// </summary>
        public string path { get; private set; }
        public StreamWriter sw { get; private set; }
        private FileStream fs { get; set; }
        /// <summary>
        /// Shared with the static AddBreadCrumbs; Awake replaces it with a new list, so crumbs
        /// added before Awake are dropped.
        /// </summary>
        public static List<string> breadCrumbs { get; private set; } = new List<string>();
        /// <summary>
        /// Together with lastMessage, this is the last entry queued for upload; IsReapeat compares
        /// only against these, so an error that repeats after a different one is queued again.
        /// </summary>
        private string lastStacktrace;
        private string lastMessage;
        /// <summary>
        /// The last text passed to AddBreadCrumbs, used to skip consecutive duplicates; it is not
        /// reset when breadCrumbs is cleared.
        /// </summary>
        private static string lastCrumb;
        private bool badSetup = false;


        /// <summary>
        /// Interval handed to LoopTodoByTime outside test versions; test versions use 1 instead.
        /// </summary>
        public readonly int logInterval = 30;
        /// <summary>
        /// Filled by the actions that OnLogThreaded hands to MonoActionPool, and drained by the
        /// loop started in Start.
        /// </summary>
        public Queue<LogBean> logQueue = new Queue<LogBean>();


        private void Awake()
        {
            breadCrumbs = new List<string>();
            path = Application.persistentDataPath;
            // The file is opened only under these platform flags, and OnDisable closes it under
            // the same check.
            if (PlatformManager.IsTestBundle || PlatformManager.IsPC || PlatformManager.IsEditor)
                OpenLogFile();
            // Keeps the grabber, its open file and its queue alive across scene loads.
            DontDestroyOnLoad(gameObject);
            // Unity can raise this event from threads other than the main one.
            Application.logMessageReceivedThreaded += OnLogThreaded;
        }

        void Start()
        {
            // Outside test versions each tick uploads at most one entry, so a burst of errors is
            // spread over many ticks; test versions tick at 1 and empty the whole queue each time.
            CoroutineTaskManager.Instance.LoopTodoByTime(() =>
            {
                if (!ChannelManager.IsTestVersion)
                {
                    if (logQueue.Count > 0)
                    {
                        // The entry is dequeued before SendToKibana runs, so if the send throws,
                        // the entry is lost and the loop carries on.
                        try
                        {
                            SendToKibana(logQueue.Dequeue());
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
                else
                {
                    while(logQueue.Count > 0)
                    {
                        try
                        {
                            SendToKibana(logQueue.Dequeue());
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
            }, ChannelManager.IsTestVersion ? 1 : logInterval, -1, gameObject, 0);
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
            if (PlatformManager.IsTestBundle || PlatformManager.IsPC || PlatformManager.IsEditor)
                CloseLogFile();
            Application.logMessageReceivedThreaded -= OnLogThreaded;
        }

        private void OnLogThreaded(string message, string stacktrace, LogType type)
        {
            // The handler does no work on the calling thread; message, stacktrace and type are
            // captured by this action and used when MonoActionPool runs it.
            MonoActionPool.AddAction(() => {
                
                if (PlatformManager.IsTestBundle || PlatformManager.IsPC || PlatformManager.IsEditor)
                {
                    // Both are null unless OpenLogFile has run and CloseLogFile has not, so writes
                    // stop once the file is closed.
                    if (sw != null && fs != null)
                    {
                        // Only Error and Exception reach the file; StreamWriter buffers output, so
                        // lines may reach disk only when its buffer fills or CloseLogFile closes
                        // it.
                        if (type == LogType.Error || type == LogType.Exception)
                            sw.WriteLine("Message: " + message + " StackTrace: " + stacktrace);
                    }
                }

                //Error时上传kibana
                if (Application.platform != RuntimePlatform.WindowsEditor && ChannelAllow() && !IsReapeat(stacktrace, message) && IsAllowType(type))
                {
                    // This branch is reached only off the Windows editor and only for Assert or
                    // Exception, so a plain Error goes to the file but is never uploaded; the
                    // values are stored before queuing so that an identical repeat fails
                    // IsReapeat.
                    lastStacktrace = stacktrace;
                    lastMessage = message;

                    StringBuilder builder = new StringBuilder("");
                    if (breadCrumbs != null)
                    {
                        foreach (var crumb in breadCrumbs)
                        {
                            // Each crumb is followed by a comma, so crumbs "A" and "B" give "A,B,"
                            // and an empty list gives an empty string.
                            builder.Append(crumb).Append(",");
                        }
                    }
                    string breadCrums = builder.ToString();

                    logQueue.Enqueue(new LogBean(message, stacktrace, breadCrums, type));

                    // Clearing after queuing means the next entry carries only the crumbs added
                    // since this one.
                    breadCrumbs.Clear();
                }
            });
        }

        public bool ChannelAllow()
        {
            // Always true, so the upload branch depends only on platform, type and repetition.
            return true; //渠道是否允许上传错误；
        }

        public bool IsReapeat(string stacktrace, string message)
        {
            return (lastStacktrace == stacktrace) && (lastMessage == message);
        }

        public bool IsAllowType(LogType type)
        {
            // Error, Warning and Log are rejected, which also keeps the Debug.Log and LogWarning
            // calls in SendToKibana out of the queue.
            return type == LogType.Assert || type == LogType.Exception;
        }

        public void SendToKibana(LogBean bean)
        {
            StringBuilder builder = new StringBuilder();
            // The counter lives in PlayerPrefs and survives restarts; on the first call it is set
            // to 1 and then raised to 2, so a device's first errorID ends in "_2".
            if (!PlayerPrefs.HasKey("ErrorId"))
            {
                PlayerPrefs.SetInt("ErrorId", 1);
            }
            PlayerPrefs.SetInt("ErrorId", PlayerPrefs.GetInt("ErrorId") + 1);

            builder.Append("errorID=").Append(SystemInfo.deviceUniqueIdentifier + "_" + PlayerPrefs.GetInt("ErrorId"));

            // gameVersion is added only when the config file and its Version exist.
            if (Loader.ConfigManager.ConfigFile != null && Loader.ConfigManager.ConfigFile.Version != null)
                builder.Append("&gameVersion=").Append(Loader.ConfigManager.ConfigFile.Version);
            builder.Append("&message=").Append(bean.message);
            var globalServerID = SSJJ.Login.LoginScene.Instance.globalServerID;
            Loader.Model.Server server = null;
            // A negative globalServerID leaves server null, and serverID and serverName are then
            // sent as the text "null".
            if (globalServerID >= 0)
            {
                server = AppManager.Status.servers[globalServerID];
                
            }
            builder.Append("&serverID=").Append(server != null ? server.id.ToString() : "null");
            builder.Append("&serverName=").Append(server != null ? server.name.ToString() : "null");
            builder.Append("&stack=").Append(bean.stacktrace);
            // account and userName are left out when LobbyManager or its userInfo is absent.
            if (SSJJ.Manager.LobbyManager.Instance != null)
                builder.Append("&account=").Append(SSJJ.Manager.LobbyManager.Instance.username);
            if (SSJJ.Manager.LobbyManager.Instance != null && SSJJ.Manager.LobbyManager.Instance.userInfo != null)
                builder.Append("&userName=").Append(SSJJ.Manager.LobbyManager.Instance.userInfo.playerName);
            builder.Append("&currentScene=").Append(SceneManager.CurrentScene);
            builder.Append("&currentPlatform=").Append(Application.platform.ToString());
            builder.Append("&buildId=").Append(ConfigManager.ConfigFile.Build);
            builder.Append("&BreadCrumbs=").Append(bean.breadCrumbs);

            builder.Append("&method=addMobileLog");
            string sendString = builder.ToString();
            // This is logged at Log level, which IsAllowType rejects and the file branch ignores,
            // so it does not feed back into the queue.
            Debug.Log(sendString);

            string url = "http://203.0.113.19/log_error";
            // The body is the UTF-8 bytes of the form string, sent with a form-urlencoded content
            // type; 5000 is passed through to HttpUtil.Request.
            HttpUtil.Request(url, (result) =>
            {
                if (result.ResponseString == null) Debug.LogWarning("Kibana无返回");
            }, null, 5000, System.Text.Encoding.UTF8.GetBytes(sendString), (request) => { request.ContentType = "application/x-www-form-urlencoded"; });
        }

        public static void AddBreadCrumbs(string text)
        {
            // Consecutive identical crumbs are stored only once.
            if (text == lastCrumb) return;
            lastCrumb = text;
            breadCrumbs.Add(text);
            // Once the list passes 50 entries the oldest 10 are removed, so it drops from 51 to 41
            // and stays bounded.
            if (breadCrumbs.Count > 50)
            {
                breadCrumbs.RemoveRange(0, 10);
            }
        }

        void OpenLogFile()
        {
            // The name comes from the current date in yyyy-MM-dd form; the file is opened once in
            // Awake, so lines written after midnight still go to the file of the opening day.
            if (File.Exists(path + "/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt"))
            {
                // An existing file is appended to with write-only access; a new file is created
                // read-write and given normal attributes.
                fs = new FileStream(path + "/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", FileMode.Append, FileAccess.Write);
                sw = new StreamWriter(fs);
            }
            else
            {
                fs = new FileStream(path + "/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", FileMode.Create, FileAccess.ReadWrite);
                sw = new StreamWriter(fs);
                File.SetAttributes(path + "/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", FileAttributes.Normal);
            }
        }

        void CloseLogFile()
        {
            if (sw != null && fs != null)
            {
                // Closing the writer also flushes its buffered lines and closes the FileStream it
                // wraps; the second check closes fs when the writer was already null.
                sw.Close();
                sw = null;
            }
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
        }
    }
}
