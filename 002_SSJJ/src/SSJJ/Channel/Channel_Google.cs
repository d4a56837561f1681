/*
 * Channel 2 logs in through Unity's Social API instead of a message to a native SDK. Login
 * authenticates the local user. On success it stores the user id and name and calls AppLogin. On
 * failure it passes a message to the base login-failure handler. Pay only logs, Quit closes the
 * application, and the rolling board is turned off.
 */
using UnityEngine;
using LitJson;



namespace SSJJ.Channel
{
    //###14###添加google play 登录#########
    public class Channel_Google : Channel
    {
        public const string SKU_REPAIR_KIT = "sku_away_0001";
        public const string SKU_PREMIUM_SKIN = "sku_away_0002";
        public const string SKU_GOD_MODE = "sku_away_0003";

        public Channel_Google() : base()
        {

            ChannelID = 2;//2 google play

            ShowRollingBoard = false;


        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account, null);    //调用父类（Channel）的Login函数

            // AppLogin runs inside the authentication callback, so the game login starts only
            // after authentication has answered.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Social.localUser.Authenticate==success");
                    string name = Social.localUser.userName;
                    string id = Social.localUser.id;
                    Debug.Log("Social.localUser.Authenticate==userName==" + name);
                    Debug.Log("Social.localUser.Authenticate==userID==" + id);

                    // The Social user id becomes the channel user id and the display name becomes
                    // the channel user name.
                    ChannelUserID = id;
                    ChannelUserName = name;

                    AppLogin();


                }
                else
                {
                    Debug.Log("Social.localUser.Authenticate==failure");

                    //note:该设备没有登录google账号。
                    base.OnSDKLoginFailed("Social.localUser.Authenticate == failure");

                }
            });


        }


        public override void Pay(string data, string name_str)
        {
            Debug.Log("Google==data==" + data);
        }




        public override void Quit(string data = "")
        {
            Application.Quit();
        }


        /// <summary>
        /// Walks the JsonData as a dictionary and logs each key and value at error level.
        /// </summary>
        void showJson(JsonData json)
        {
            foreach (System.Collections.DictionaryEntry entry in json)
            {
                Debug.LogError(entry.Key.ToString() + " = " + entry.Value.ToString());
            }
        }
    }
}
