/*
 * Serializable game server entry; its ping is not stored but fetched from AppManager by address on
 * each read.
 */
using System;
using Loader;

namespace Loader.Model
{
    [Serializable]
    public class Server
    {
        public int id;
        public string sid;
        public string name;
        public string status;
        public string msg;
        public string othersid;
        public string address;
        public int port;
        public string tag;

        public int ping {
            get
            {
                return AppManager.GetPing(address);
            }
        }
    }
}
