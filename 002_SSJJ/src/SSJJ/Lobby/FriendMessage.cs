/*
 * Pairs each numeric result code for a friend request with a message string, so a caller can turn
 * a code such as ERROR_MAX_FRIEND (5) into ERROR_MAX_FRIEND_MESSAGE for display.
 */
using SSJJ.Login;
using LitJson;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Utility;
using UnityEngine;

namespace SSJJ.Lobby
{
    public class FriendMessage
    {
        //错误
        public const int ERROR = 1;

        public const int ERROR_ALREADY_SEND_APPLYA = 2;

        public const int ERROR_BE_BLACK = 3;

        public const int ERROR_ALREADY_FRIEND = 4;

        public const int ERROR_MAX_FRIEND = 5;

        public const int ERROR_MAX_BLACK = 6;

        public const int ERROR_OTHER_MAX_FRIEND = 7;

        public const int ERROR_ADD_MYSELF = 8;//添加自己

        /// <summary>
        /// The message fields are static but not const or readonly, so any code can reassign them
        /// at runtime. Only the integer codes above are compile-time constants.
        /// </summary>
        public static string ERROR_MESSAGE = "添加好友失败";
		public static string ERROR_ALREADY_SEND_APPLYA_MESSAGE = "已经发送过好友请求，等待对方响应";
		public static string ERROR_BE_BLACK_MESSAGE = "加好友失败 被对方拉进黑名单了";
		public static string ERROR_ALREADY_FRIEND_MESSAGE = "加好友失败 已经是好友了";
		public static string ERROR_MAX_FRIEND_MESSAGE = "好友达到上限";
		public static string ERROR_MAX_BLACK_MESSAGE = "黑名单达到上限";
		public static string ERROR_OTHER_MAX_FRIEND_MESSAGE = "对方好友达到上限";
		public static string ERROR_ADD_MYSELF_MESSAGE = "不能加自己为好友";
    }
}
