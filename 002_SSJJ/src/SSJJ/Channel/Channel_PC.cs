/*
 * Desktop channel with no SDK round trip: Login uses the given account string as the account, user
 * ID and user name and calls AppLogin at once, and Quit closes the application.
 */
using Loader;
using LitJson;
using SSJJ;
using UnityEngine;


namespace SSJJ.Channel
{
    public class Channel_PC : Channel
    {
        public Channel_PC()
        {
            this.ChannelID = 1000;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account);
            this.Account = account;
            ChannelUserID = account;
            ChannelUserName = account;

            AppLogin();
        }

        public override void Quit(string data = "")
        {
            Application.Quit();
        }
    }
}
