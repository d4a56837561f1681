using System.Collections.Generic;
using SSJJ.Model;

namespace SSJJ.Lobby
{
    /// <summary>Values of the lobby server's user, race and room messages that the screens test.</summary>
    public static class Macro
    {
        /// <summary>A friend's status when online.</summary>
        public const int USER_LOGIN = 1;

        /// <summary>No race result at that history position.</summary>
        public const int RACE_NO_RESULT = int.MinValue;
        public const int RACE_NOT_KING = 0;
        /// <summary>The rank section of the kings (the top of the ladder).</summary>
        public const int RACE_KING_RANKSECT = 7;

        public const int RACE_STATUS_MATCHING_NOT = 0;
        public const int RACE_STATUS_MATCHING_RACE = 1;
        public const int RACE_STATUS_MATCHING_GAME = 2;
    }

    /// <summary>How a race battle ended for the player (ClientRaceBattleBean.status).</summary>
    public enum ERaceBattleCode
    {
        RB_WIN = 1,
        RB_LOSE = 2,
        RB_WIN_MAX = 3,
        RB_KING = 4,
        RB_WOW = 5,
        RB_DROP = 6,
        RB_GAMEING = 7,
        RB_OUT_EARLY = 8,
    }

    /// <summary>State of the player's race the server reports on entering the race screen.</summary>
    public enum ERaceStatus
    {
        C_RACE_STATE_NONE = 0,
        C_RACE_STATE_RESUMING = 1,
    }

    /// <summary>The player's side in a race battle result.</summary>
    public enum RaceUserPosition
    {
        POS_LOSE = 0,
        POS_WIN = 1,
    }

    /// <summary>Room status (ClientRoom.status): 0 while the players prepare.</summary>
    public static class ERoomStatus
    {
        public const int StatusPrepare = 0;
    }

    /// <summary>Whether a country room is locked by a password.</summary>
    public enum RoomStatusEnum
    {
        Normal = 0,
        Lock = 1,
    }

    /// <summary>Game status of a country room (RoomInfo.gameStatus).</summary>
    public enum RoomState
    {
        NoReady = 0,
        Base_Game = 1,
        SettleAccount = 2,
    }

    /// <summary>Game status of a room (ClientRoom.gameStatus).</summary>
    public static class FightManager
    {
        public const int GAME_NONE = 0;
        public const int GAME_START = 1;
        public const int GAME_ENDING = 2;
    }

    /// <summary>The extra properties a hero weapon can have (buff type of the weapon template).</summary>
    public enum TplWeaponBufType
    {
        WEAPON_BUF_HIGH_BUGLET_LOSS = 1,
        WEAPON_BUF_NIGH_BULLET_LOSS = 2,
        WEAPON_BUF_BULLET_RATE_SPEED = 3,
        WEAPON_BUF_ADD_BULLET_NUM = 4,
        WEAPON_BUF_ACC_BULLET_SPEED = 5,
        WEAPON_BUF_HEAD_SHOT_ADD_DAMAGE = 6,
        WEAPON_BUF_NO_BULLET_FIX = 7,
        WEAPON_BUF_RANDOM_DAMAGE_RATE = 8,
        WEAPON_BUF_ADD_ACCURACY = 9,
        WEAPON_BUF_MAGAZINE_AMMO_ADD = 10,
    }

    /// <summary>Ids of the language strings (LanguageManager) the shop pack screen shows.</summary>
    public static class STR
    {
        public const int SRT_339 = 339;
        public const int SRT_358 = 358;
        public const int SRT_437 = 437;
        public const int SRT_453 = 453;
    }

    public static class UIConst
    {
        /// <summary>Seconds between two items appearing in a list that is filled one by one.</summary>
        public const float ITEM_CREATE_TIME = 0.05f;
    }

    /// <summary>The lobby's channel kinds (LobbyManager.ChannelType).</summary>
    public enum ChannelType
    {
        normalChannelType = 1,
        pveChannelType = 2,
    }

    /// <summary>Kinds of shop goods (ShopInfo.kind, SpriteProvider's type).</summary>
    public enum ShopBaseType
    {
        SHOP_GROUP_WEAPON_ITEM = 1,
        SHOP_GROUP_AVATAR = 2,
        SHOP_GROUP_GOODS = 3,
        SHOP_GROUP_AVATAR_WEAPON = 4,
        SHOP_GROUP_MASTERY = 5,
    }

    /// <summary>Lobby values kept between screens: the grade reached by the last level-up.</summary>
    public static class LobbyGameData
    {
        public static int changeGrade;
    }

    /// <summary>Names of the quality colours of shop items (the colour ids WeaponNameColor paints).</summary>
    public static class ColorManager
    {
        public static string getStr(int color)
        {
            switch (color)
            {
                case 1: return "绿色";
                case 2: return "蓝色";
                case 3: return "传奇";
                case 4: return "橙色";
                case 5: return "金色";
                default: return "白色";
            }
        }
    }

    /// <summary>Experience per level, in level order (from the template's exp table).</summary>
    public class TplExpTable
    {
        private static TplExpTable instance;

        public static TplExpTable Instance
        {
            get
            {
                if (instance == null) instance = new TplExpTable();
                return instance;
            }
        }

        public TplExp[] data
        {
            get { return new List<TplExp>(TplManager.Instance.getExpMap().Values).ToArray(); }
        }
    }
}
