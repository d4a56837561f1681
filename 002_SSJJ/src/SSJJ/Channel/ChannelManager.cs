/*
 * Chooses and holds the single Channel object for this build and routes native SDK callbacks to
 * it. The CurrentChannel getter creates the channel on first access from
 * ConfigManager.ConfigFile.ChannelID and returns the same object afterward. ChannelScript, a
 * MonoBehaviour, registers itself as CurrentScript in Start so Channel code can start coroutines.
 * Its public methods take string messages and forward them to the matching Channel callbacks or to
 * EventManager.
 */
using Loader;
using SSJJ.Manager;
using SSJJ.Scene;
using System;
using UnityEngine;
using SSJJ.Utility;
using SSJJ.Lobby;
using SSJJ.Battle;
using SSJJ.Common;
using LitJson;



namespace SSJJ.Channel
{
    public class ChannelManager
    {
        private static Channel currentChannel = null;
        public static Channel CurrentChannel
        {
            get
            {
                if (currentChannel == null)
                    createChannel();
                return currentChannel;
            }
        }

        public static ChannelScript CurrentScript;
        public static string loginThirdParty = "";
        /// <summary>
        /// True in the editor or on PC; on other platforms only when the bundle identifier ends in
        /// ".test".
        /// </summary>
        public static bool IsTestVersion
        {
            get
            {

                if (PlatformManager.IsEditor || PlatformManager.IsPC)
                {
                    return true;
                }
                return Application.bundleIdentifier.EndsWith(".test");
            }
        }

        /// <summary>
        /// Written by Channel.OnPaySuccess (0 on "0") and Channel.OnPayFailed (100 on "100"); it
        /// starts at 0.
        /// </summary>
        public static int ifPaySuccess = 0;

        /// <summary>
        /// Maps the configured id to a channel subclass. Only ids 1, 5 and the default case pass
        /// the id to the constructor, and any id not listed falls to the default class. For
        /// example, id 5 builds the same class as id 1 with 5 as its argument.
        /// </summary>
        private static void createChannel()
        {
            int channelID = ConfigManager.ConfigFile.ChannelID;
            int id = channelID;
            Debug.Log("chanelID==" + channelID);
            switch (channelID)
            {
                case 1:
                    currentChannel = new Channel_Melrenia(id);
                    break;
                case 2:
                    currentChannel = new Channel_Google();
                    break;
                case 5:
                    currentChannel = new Channel_Melrenia(id);
                    break;
                case 4:
                    currentChannel = new Channel_4399();
                    break;
                case 6:
                    currentChannel = new Channel_UC();
                    break;
                case 7:
                    currentChannel = new Channel_360();
                    break;
                case 8:
                    currentChannel = new Channel_baidu();
                    break;
                case 9:
                    currentChannel = new Channel_Xiaomi();
                    break;
                case 10:
                    currentChannel = new Channel_yyb();
                    // The getter sees the object just assigned, so this does not recurse. It asks
                    // the SDK for its platform, and the answer arrives at
                    // ChannelScript.GetPlatform.
                    CurrentChannel.SendSDKMessage("GetPlatform", "");
                    break;
                case 11:
                    currentChannel = new Channel_Meizu();
                    break;
                case 12:
                    currentChannel = new Channel_Galvorio();
                    break;
                case 13:
                    currentChannel = new Channel_oppo();
                    break;
                case 14:
                    currentChannel = new Channel_Vivo();
                    break;
                case 15:
                    currentChannel = new Channel_jl();
                    break;
                case 16:
                    currentChannel = new Channel_coolpad();
                    break;
                case 17:
                    currentChannel = new Channel_Lenovo();
                    break;
                case 18:
                    currentChannel = new Channel_Vietnam();
                    break;
                case 19:
                    currentChannel = new Channel_Sumang();
                    break;
                case 20:
                    currentChannel = new Channel_leshi();
                    break;
                case 21:
                    currentChannel = new Channel_Zhangyue();
                    break;
                case 22:
                    currentChannel = new Channel_YiWan();
                    break;
                case 101:
                    currentChannel = new Channel_Melrenia_UC();
                    break;
                case 1000:
                    currentChannel = new Channel_PC();
                    break;
                case 32:
                    currentChannel = new Channel_qqgame();
                    break;
                default:
                    currentChannel = new Channel_quick(id);
                    break;
            }
            Debug.Log("channel id : " + currentChannel.ChannelID);
        }

    }

    public class ChannelScript : MonoBehaviour
    {
        /// <summary>
        /// Channel.OnLogout starts its scene-loading coroutine on this script, so this must run
        /// before any logout callback.
        /// </summary>
        public void Start()
        {
            ChannelManager.CurrentScript = this;

        }

        //********************渠道回调******************************
        public void LoginSuccess(string data)
        {
            ChannelManager.CurrentChannel.OnSDKLoginSuccess(data);
        }
        public void LoginFailed(string data)
        {
            ChannelManager.CurrentChannel.OnSDKLoginFailed(data);
        }
        /// <summary>
        /// 登录取消
        /// </summary>
        /// <param name="data">Data.</param>
        public void OnSDKLoginOnResume(string data)
        {
            // Only "0" is treated as a cancelled login; other values are ignored.
            if (data.Equals("0"))
            {
                ChannelManager.CurrentChannel.OnSDKLoginOnResume();
            }
        }
        public void Logout(string data)
        {
            ChannelManager.CurrentChannel.OnLogout(data);
        }
        public void SwitchAccount(string data)
        {
            ChannelManager.CurrentChannel.OnSwitchAccount(data);
        }
        public void PaySuccess(string data)
        {
            ChannelManager.CurrentChannel.OnPaySuccess(data);
        }
        public void PayFailed(string data)
        {
            Debug.Log("PayFailed==001=充值失败");
            ChannelManager.CurrentChannel.OnPayFailed(data);
            Debug.Log("PayFailed==002=充值失败");
        }
        public void Quit(string data)
        {
            ChannelManager.CurrentChannel.OnQuit(data);
        }
        /// <summary>
        /// Quits directly, skipping Channel.OnQuit and its logging.
        /// </summary>
        public void ExitGame(string data)
        {
            Application.Quit();
        }


        /// <summary>
        /// Raises a named event through EventManager with no payload, so listeners get only the
        /// name.
        /// </summary>
        public void KFLoginSuccess()
        {
            SSJJ.Manager.EventManager.Instance.RaiseEvent("KFLoginSuccess", null, null, true);
        }

        public void KFLoginFailed()
        {
            SSJJ.Manager.EventManager.Instance.RaiseEvent("KFLoginFailed", null, null, true);
        }


        /// <summary>
        /// "1" and "2" select the two known platform types, and any other non-empty value resets to
        /// "None". Null or empty data leaves PlatformType unchanged.
        /// </summary>
        public void GetPlatform(string data)
        {
            Debug.Log("GetPlatform:"+data);
            if (!string.IsNullOrEmpty(data))
            {

                if (data.Equals("1"))
                {
                    ChannelManager.CurrentChannel.PlatformType = "QQ";
                }
                else if (data.Equals("2"))
                {
                    ChannelManager.CurrentChannel.PlatformType = "WX";
                }
                else
                {
                    ChannelManager.CurrentChannel.PlatformType = "None";
                }
            }
        }
    }
}
