// Stand-in for the game's lobby server, the lobby screens' side: answers the calls the lobby sends after
// the login (the staged start-up load and the screens' calls) from what the client sent, with the plain
// empty answers its handlers (SSJJ/Server/LobbyServer.cs, SSJJ/Packet/Handler) read. No game logic here (the
// shop's is in LobbyShop.cs, the weapon storage's in LobbyWeaponStorage.cs; friends, mails, ranks and teams:
// LobbySocial.cs): no rooms exist but those the client makes.
using System.Collections;
using SSJJ.Packet.AmfData;

namespace GameServer
{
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

    public partial class LobbyServer
    {
        static readonly bool screenBeans = RegisterScreenBeans();

        static bool RegisterScreenBeans()
        {
            lock (CAmf3Helper.classNameIndex)
            {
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
            if (HandleActivities(session, function, args) || HandleWeaponStorage(session, function, args))
                return;
            switch (function)
            {
                // The staged start-up load (LobbyManager.callRemoteArray): each answer moves it on.
                case "getWelfareShopList":
                    Send(session, "callBackGetWelfareShopList", new ArrayList(), "0");
                    break;
                case "showCharacterBattleReport":
                    Send(session, "callBackShowCharacterBattleReport", new ArrayList());
                    break;
                case "showSingleBattleReport":
                    Send(session, "callBackShowSingleBattleReport", new ArrayList());
                    break;

                // The screens' reads: empty lists where the player has nothing yet.
                case "getAccountFlags":
                    Send(session, "onGetAccountFlags", 0, "");
                    break;
                case "showLogRecentBattleBean":
                    Send(session, "onShowLogRecentBattleBean", new ArrayList());
                    break;
                case "getWelfareShopGoodsRecordInfo":
                    Send(session, "onGetWelfareShopGoodsRecordInfo", "");
                    break;
                default:
                    HandleHall(session, function, args);
                    break;
            }
        }

        partial void HandleScreens(Session session, string function, ArrayList args);
    }
}
