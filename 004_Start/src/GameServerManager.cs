/*
 * Downloads the game server list over HTTP inside a Unity coroutine, parses the response text into
 * a shared static GameServerList, and tracks which server the player has chosen. LoadServerList
 * must complete successfully before SelectGameServer is called, because selection looks servers up
 * in ServerList.
 */
using UnityEngine;
using System;
using System.Collections;
using Start.Model;
using LitJson;

namespace Start
{
    public class GameServerManager
    {
        /// <summary>
        /// 服务器列表URL
        /// </summary>
        public const string ServerListUrl = "http://192.168.0.31/ssjj/serverlist/serverlist.php";     
        /// <summary>
        /// 服务器列表请求是否成功，只有在成功后这个值才有效
        /// </summary>
        public static bool ServerListRequestSuccess = false;
    

        /// <summary>
        /// 选择的服务器
        /// </summary>
        private static GameServerInfo selectedGameServer;


        /// <summary>
        /// 被选中的服务器,外部进行修改，请调用SelectGameServer
        /// </summary>
        public static GameServerInfo SelectedGameServer
        {
            get
            {
                // An explicit choice takes priority over the list's default.
                if (selectedGameServer != null)
                {
                    return selectedGameServer;
                }
                else
                {
                    // Before loading or after a failed request, ServerList is null, so this yields
                    // null.
                    if (ServerList != null && ServerList.DefaultGameServer != null)
                    {
                        return ServerList.DefaultGameServer;
                    }
                    else
                    {
                        return null;
                    }
                }
            }            
        }

        /// <summary>
        /// 选择服务器
        /// </summary>
        public static void SelectGameServer(string id)
        {
            // Throws if ServerList is still null. If the id lookup returns null, the getter falls
            // back to the default server.
            selectedGameServer = ServerList.GetServerByID(id);
        }

        /// <summary>
        /// 服务器列表
        /// </summary>
        public static GameServerList ServerList;

        /// <summary>
        /// 从服务器读取服务器列表
        /// </summary>
        public static IEnumerator LoadServerList()
        {
            // Reset first so callers polling the flag never see a stale list from an earlier
            // request.
            ServerListRequestSuccess = false;
            ServerList = null;
            Debug.Log("server list url : " + ServerListUrl);
            WWW request = new WWW(ServerListUrl);
            // Suspends the coroutine until the download finishes, so this must run through
            // StartCoroutine.
            yield return request;

            if (!String.IsNullOrEmpty(request.error))
            {
                Debug.LogError("server list request error :" + request.error);
            }
            else
            {
                Debug.Log("server list result : " + request.text);
                ServerList = new GameServerList(request.text);
                // Set only after parsing returns, so a throwing constructor leaves the flag false.
                ServerListRequestSuccess = true;
            }

        }
    }

}
