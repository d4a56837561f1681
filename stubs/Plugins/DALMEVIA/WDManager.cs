// Stand-in for the account SDK (DALMEVIA.WDManager, DALMEVIA.WDResult) that SSJJ/Login and SSJJ/Channel
// call. It is a sign-in service that cannot be had: every request is answered at once through Callback
// with a failure (not signed in), and no saved accounts are found. Written from the callers.
using System.Collections.Generic;

namespace DALMEVIA
{
    public class WDResult
    {
        // The last answer's code and message, read by LoginScene.
        public static int CodeResult = 0;
        public static string MsgResult = "";

        public string Method;
        public int Code;
        public string Msg;
        public LitJson.JsonData Json;
    }

    public static class WDManager
    {
        public const int NotSignedIn = 1;
        public const string NotSignedInMsg = "not signed in";

        public static event WDCallback Callback;

        public static IList<WDAccount> Accounts = new List<WDAccount>();

        static void Answer(string method)
        {
            WDResult result = new WDResult { Method = method, Code = NotSignedIn, Msg = NotSignedInMsg };
            WDResult.CodeResult = result.Code;
            WDResult.MsgResult = result.Msg;
            if (Callback != null) Callback(result);
        }

        public static void LoadAccounts() { Accounts = new List<WDAccount>(); }

        public static void Login(string name, string cryptedPassword, int type) { Answer("login"); }
        public static void LoginThirdParty(string platform, string userId, string nickName, string code, int type) { Answer("login_third_party"); }
        public static void AutoRegister(int type) { Answer("auto_register"); }
        public static void Register(string name, string password, int type) { Answer("register"); }
        public static void RegisterPhone(string phone, string code, string password, int type) { Answer("register_phone"); }
        public static void GetCode(string phone, int type) { Answer("get_code"); }
        public static void RequestBindPhone(int uid, string phone) { Answer("request_bind_phone"); }
        public static void ConfirmBindPhone(int uid, string phone, string code) { Answer("confirm_bind_phone"); }
        public static void UnbindDevice(int uid, int deviceId) { Answer("unbind_device"); }
        public static void ChangePassword(string name, string cryptedPassword, string newPassword) { Answer("change_password"); }
        public static void RequestResetPassword(string name, string phone) { Answer("request_reset_password"); }
        public static void ConfirmResetPassword(string name, string phone, string code) { Answer("confirm_reset_password"); }
    }
}
