/*
 * Test channel that needs no SDK: Login takes the account string as the account, user ID and user
 * name, calls AppLogin at once and logs the account before and after. Quit closes the application.
 */
using Loader;
using LitJson;
using SSJJ;
using UnityEngine;
using UnityEngine.UI;


namespace SSJJ.Channel
{
    public class Channel_Test : Channel
    {
        public Channel_Test()
        {
            this.ChannelID = 0;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account);
            this.Account = account;
           
			Debug.Log("Channel_Test==002==Account=="+this.Account);
            ChannelUserID = account;
            ChannelUserName = account;

            AppLogin();
			Debug.Log("Channel_Test==003==Account=="+this.Account);
        }

        public override void Quit(string data = "")
        {
            Application.Quit();
        }
    }

}
