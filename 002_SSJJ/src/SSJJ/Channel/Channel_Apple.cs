/*
 * Channel 1 logs in without a message to a native SDK. The account passed to Login becomes both
 * the user id and the user name, and AppLogin is called at once. Pay only logs its data, Quit
 * closes the application, and the constructor turns the rolling board off.
 */
using UnityEngine;
using LitJson;

namespace SSJJ.Channel
{
    public class Channel_Apple : Channel
    {
        public const string SKU_REPAIR_KIT = "com.jaguar.melrenia.dfp.gold180";
        public const string SKU_GOD_MODE = "com.jaguar.melrenia.dfp.gold1200";
        public const string SKU_PREMIUM_SKIN = "com.jaguar.melrenia.dfp.gold300";

        public Channel_Apple()
            : base()
        {
            ChannelID = 1;              //apple
            ShowRollingBoard = false;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account, null);        //调用父类（Channel）的Login函数

            this.Account = account;                     //Account作为渠道UserID

            ChannelUserID = account;
            ChannelUserName = account;

            AppLogin();
        }
        public override void Pay(string data, string name_str)
        {
            Debug.Log("Apple==data==start==" + data);
            Debug.Log("Apple==data==end==");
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
