// Stand-in for the game's lobby server, the lobby screens' side: answers the calls the lobby sends after
// the login (the staged start-up load and the screens' calls) from what the client sent, with the plain
// empty answers its handlers (SSJJ/Server/LobbyServer.cs, SSJJ/Packet/Handler) read. No game logic here (the
// shop's is in LobbyShop.cs): no friends, mails, teams or rooms exist but those the client makes.
using System.Collections;
using SSJJ.Packet.AmfData;

namespace GameServer
{
    /// <summary>bean.ClientSignInBean: nothing signed yet.</summary>
    public class SignInBeanData
    {
        public int charId;
        public int totalCount;
        public int onlineTime;
        public ArrayList signInList = new ArrayList();
        public ArrayList reSignInList = new ArrayList();
        public string username = "";
        public int lv = 1;
        public ArrayList mobileSignInList = new ArrayList();
        public ArrayList mobileReSignInList = new ArrayList();
    }

    /// <summary>bean.ClientDailyTaskBean: no task today.</summary>
    public class DailyTaskBeanData
    {
        public int score;
        public ArrayList dailyTaskArr = new ArrayList();
    }

    /// <summary>bean.RankUserBean: not ranked yet (section 0).</summary>
    public class RankUserBeanData
    {
        public int rankSect;
        public int rankLv;
        public int score;
    }

    /// <summary>The lobby reads the user's rank from the login's user info (LoadingScene.PreloadAssetLobby).</summary>
    public partial class UserInfoBean
    {
        public RankUserBeanData rankBean = new RankUserBeanData();
    }

    /// <summary>bean.ClientWeaponStorageBean: an empty weapon storage.</summary>
    public class WeaponStorageBeanData
    {
    }

    public partial class LobbyServer
    {
        static readonly bool screenBeans = RegisterScreenBeans();

        static bool RegisterScreenBeans()
        {
            lock (CAmf3Helper.classNameIndex)
            {
                CAmf3Helper.sendClassNameIndex[typeof(SignInBeanData)] = "bean.ClientSignInBean";
                CAmf3Helper.sendClassNameIndex[typeof(DailyTaskBeanData)] = "bean.ClientDailyTaskBean";
                CAmf3Helper.sendClassNameIndex[typeof(WeaponStorageBeanData)] = "bean.ClientWeaponStorageBean";
                CAmf3Helper.sendClassNameIndex[typeof(RankUserBeanData)] = "bean.RankUserBean";
            }
            return true;
        }

        static int IntArg(ArrayList args, int index)
        {
            var v = Arg(args, index);
            int n;
            return v is int ? (int)v : v != null && int.TryParse(v.ToString(), out n) ? n : 0;
        }

        partial void HandleScreens(Session session, string function, ArrayList args)
        {
            long cid = session.Character != null ? session.Character.Id : 0;
            switch (function)
            {
                // The staged start-up load (LobbyManager.callRemoteArray): each answer moves it on.
                case "getAvilableActivityList":
                    Send(session, "onGetAvilableActivityList", new ArrayList());
                    break;
                case "getWelfareShopList":
                    Send(session, "callBackGetWelfareShopList", new ArrayList(), "0");
                    break;
                case "getClientSignInBean":
                    Send(session, "onGetClientSignInBean", 1, new SignInBeanData
                    {
                        charId = (int)cid,
                        username = session.Account ?? "",
                    });
                    break;
                case "getDailyTaskInfo":
                    Send(session, "onGetDailyTaskInfo", new DailyTaskBeanData());
                    break;
                case "showFriend":
                    Send(session, "onShowFriend", new ArrayList());
                    break;
                case "getMailList":
                    Send(session, "callbackGetMailList", new ArrayList(), IntArg(args, 0), 0);
                    break;
                case "showCharacterBattleReport":
                    Send(session, "callBackShowCharacterBattleReport", new ArrayList());
                    break;
                case "showSingleBattleReport":
                    Send(session, "callBackShowSingleBattleReport", new ArrayList());
                    break;
                case "getDaySurpriseWeaopnListInfo":
                    Send(session, "onGetDaySurpriseWeaopnListInfo", new ArrayList(), false, 0);
                    break;
                case "getMastery":
                    Send(session, "onGetMastery", new Hashtable { { "0", 0 }, { "100", 0 } });
                    break;

                // The screens' reads: empty lists where the player has nothing yet.
                case "getAnnounceList":
                    Send(session, "callBackGetAnnounceList", new ArrayList());
                    break;
                case "getAccountFlags":
                    Send(session, "onGetAccountFlags", 0, "");
                    break;
                case "getWeaponStorageInfo":
                    Send(session, "callBackGetWeaponStorageInfo", new WeaponStorageBeanData());
                    break;
                case "getFriendMailList":
                    Send(session, "callbackGetFriendMailList", new ArrayList());
                    break;
                case "getOnlineFriend":
                    Send(session, "onGetOnlineFriend", new ArrayList());
                    break;
                case "showRecommandFriendList":
                case "refreshRecommandFriendList":
                    Send(session, function == "showRecommandFriendList" ? "onShowRecommandFriend" : "onRefreshRecommandFriend", new ArrayList());
                    break;
                case "showLogRecentBattleBean":
                    Send(session, "onShowLogRecentBattleBean", new ArrayList());
                    break;
                case "getTeamList":
                case "getTeamListByName":
                    Send(session, "onGetTeamList", new ArrayList(), 0, 0);
                    break;
                case "getWelfareShopGoodsRecordInfo":
                    Send(session, "onGetWelfareShopGoodsRecordInfo", "");
                    break;
            }
        }

        partial void HandleScreens(Session session, string function, ArrayList args);
    }
}
