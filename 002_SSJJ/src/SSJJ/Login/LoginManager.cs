namespace SSJJ.Login
{
	/// <summary>
	/// Login and connection settings kept as static fields, so one copy is shared by every scene
	/// and caller in the process.
	/// </summary>
	public class LoginManager 
	{
		//场景ID
		public static int SceneID = 102;

		/// <summary>
		//聊天服务器IP地址
		/// </summary>
		public static string serverIp ="192.168.0.31";
		/// <summary>
		//聊天服务器端口号
		/// </summary>
		public static int serverPort =2000;
		/// <summary>
		/// 房间服务器 IP
		/// </summary>
		public static string roomServerIp = "";
		/// <summary>
		/// 房间服务器 端口
		/// </summary>
		public static int roomServerPort = 2000;

		/// <summary>
		/// 登录服务器
		/// </summary>
		public static string Address = "192.168.0.31";
		public static int Port = 1800;

		/// <summary>
		/// Defaults to true unless set elsewhere.
		/// </summary>
		public static bool IsTestLogin = true;

		public static bool isInGameing = false;

		public static bool QuitBattle = false;

		public static long RoomID = 0;
		/// <summary>
		/// 玩家ID
		/// </summary>
		public static long UserID = 0;
		/// <summary>
		/// 登录时间码
		/// </summary>
		public static string TimeStamp = "";
		/// <summary>
		/// 验证
		/// </summary>
		public static string Sign = "";
		/// <summary>
		/// 选择服
		/// </summary>
		public static int ServerID = 1;

		public static bool LoginSucceed = false;

		public static bool isInWaitQueue = false;

        /// <summary>
        /// Starting state for the login flow. It is Idle unless assigned before use.
        /// </summary>
        public static LoginState initState = LoginState.Idle;

        public static bool hasGotoLoading = false;

    }
}
