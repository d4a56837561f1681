/*
 * Channel that logs in straight from the account string passed by the caller and reports SDK
 * payment results to the player. Login copies the account into the user ID and name, keeps a
 * nickname only when one is given, and calls AppLogin immediately. The pay callbacks parse the
 * SDK's JSON reply and show a notice.
 */
using System.Collections;
using LitJson;
using SSJJ;
using SSJJ.Common;
using SSJJ.Data;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Scene;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;
namespace SSJJ.Channel
{
    /// <summary>
    /// 三星渠道
    /// </summary>
    public class Channel_Sumang : Channel
    {
        public Channel_Sumang()
        {
            ChannelID = 19;
            ShowRollingBoard = true;
            hasExitWindow = true;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account);
            this.Account = account;
            ChannelUserID = account;
            ChannelUserName = account;
            // The parameter shadows the property of the same name, hence the this. prefix. A null
            // nickname leaves the previous value in place.
            if (ChannelUserNickName != null)
            {
                this.ChannelUserNickName = ChannelUserNickName;
            }

            AppLogin();
        }

        public override void Pay(string data, string name_str = null)
        {
            base.Pay(data, name_str);
          
        }

        public override void OnPaySuccess(string data)
        {
            base.OnPaySuccess(data);
            // The result keys are read without Contains checks, so resultCode, signvalue and
            // resultInfo are expected in every reply. resultCode goes through StringEx.GetValue to
            // become an int.
            JsonData json = JsonMapper.ToObject(data);
            int resultCode_int = (StringEx.GetValue<int>(json["resultCode"].ToString()));
            string signvalue_string = (json["signvalue"].ToString());
            string resultInfo_string = (json["resultInfo"].ToString());
            CommonManager.Instance.openNotify("支付成功！");
            Debug.Log("++++++++++++++++++++++++++++++++" + data + "++++++++++++++++++++++++++++++++");
            Debug.Log("三星PaySuccess");
        }

        public override void OnPayFailed(string data)
        {
            base.OnPayFailed(data);
            JsonData json = JsonMapper.ToObject(data);
            int resultCode_int = (StringEx.GetValue<int>(json["resultCode"].ToString()));
            string signvalue_string = (json["signvalue"].ToString());
            string resultInfo_string = (json["resultInfo"].ToString());
            // Only resultInfo reaches the player, appended to the failure text.
            CommonManager.Instance.openNotify("支付失败 : " + resultInfo_string);
            Debug.Log("++++++++++++++++++++++++++++++++" + data + "++++++++++++++++++++++++++++++++");
            Debug.Log("三星PayFailed");
        }

        public override void Quit(string data = "")
        {
            UnityEngine.Application.Quit();
        }

        void showJson(JsonData json)
        {

            // Writes each top-level key and value of a JSON object to the error log, one line per
            // entry.
            foreach (System.Collections.DictionaryEntry item in json)
            {
                Debug.LogError(item.Key.ToString() + " = " + item.Value.ToString());
            }

        }
    
 
    }
}
