/*
 * Holds the model layer's result codes and its item, type and sign-in settings as static fields,
 * along with lookup helpers built on them. The country helpers read two parallel arrays by shared
 * index: LOGIN_COUNTRY holds numeric ids as strings and COUNTRY_LOGIN holds language codes. Two
 * Hashtables are filled on first use, when their Count is zero. Rank names come from matching a
 * score against the ascending COUNTRY_RANKLV thresholds, index for index with COUNTRY_RANK_NAME.
 * encodeNumber and decodeNumber convert between an int and a string of two-character entries from
 * userCodeKey, one entry per base-1000 group.
 */
using UnityEngine;
using System;
using System.Collections;
using Loader;

namespace SSJJ.Model
{
    // Model当中涉及到的相关常量
    public static class Constant
    {
        /// <summary>
        /// Login results: 0 and 3 are the success values and the rest are failures; the user-block
        /// and timestamp codes follow below.
        /// </summary>
        public static int LOGIN_OK = 0;
        public static int LOGIN_FAIL = 1;
        public static int LOGIN_FAIL_DOWNLINE_TIME_TOO_SHORT = 2;
        public static int LOGIN_OK_FIRST_LOGIN = 3;
        // 登录返回值.账号被封
        public static int LOGIN_FAIL_USER_UN_BLOCK = 4;
        // 时间戳校验失败
        public static int LOGIN_FAIL_TIME_STAMP_DUPLICATE = 5;
        /// <summary>
        /// Character creation uses 1 for success and a negative value for each failure, a different
        /// sign convention from the login codes.
        /// </summary>
        public static int CREATE_CHARACTER_OK = 1;
        public static int CREATE_CHARACTER_FAIL_USER_NOT_LOGIN = -1;
        public static int CREATE_CHARACTER_FAIL_CHARNAME_IS_EXIST = -2;
        public static int CREATE_CHARACTER_FAIL_SYSTEM_ERROR = -3;
        public static int PLAYER_NAME_EXIST = 0;
        public static int PLAYER_NAME_NOT_EXIST = 1;
        public static int BUY_OK = 0;
        public static int BUY_FAIL = 1;
        public static int GIVE_GIFT_OK = 1;
        public static int GIVE_GIFT_FAIL_GOLD_NOT_ENOUGH = -1;
        /// <summary>
        /// Equip and fix results share the pattern of 1 for success and negative failure codes,
        /// while unequip uses 0 for success and 1 for failure.
        /// </summary>
        public static int EQUIP_FAIL_WEAPON_IS_EQUIP = -1;
        public static int EQUIP_FAIL_WEAPON_IS_EXPIRED = -2;
        public static int EQUIP_OK = 1;
        public static int FIX_FAIL_GP_IS_NOT_ENOUGH = -1;
        public static int FIX_FAIL_WEAPON_IS_NOT_DAMAGED = -2;
        public static int FIX_OK = 1;
        public static int UNEQUIP_OK = 0;
        public static int UNEQUIP_FAIL = 1;
        /// <summary>
        /// Name-change failures start at -11, so they do not overlap the -1 to -3 failures of
        /// character creation.
        /// </summary>
        public static int CHANGE_PLAYER_NAME_OK = 1;
        public static int CHANGE_PLAYER_NAME_FAIL_CHARNAME_IS_EXIST = -11;
        public static int CHANGE_PLAYER_NAME_FAIL_SYSTEM_ERROR = -12;
        public static int CHANGE_PLAYER_NAME_FAIL_CARD_NOT_EXIST = -13;
        /// <summary>
        /// Mail deletion returns 0 on success, with a negative code saying what still blocks the
        /// deletion.
        /// </summary>
        public static int DELETE_MAIL_FAIL_PACK_EXIST = -1;
        public static int DELETE_MAIL_FAIL_GIFT_EXIST = -2;
        public static int DELETE_MAIL_OK = 0;
        // 刷新任务. 每分钟查询一次.
        public static long REFRESH_USERDATA_TASK_TICKUNIT = 60;
        // 每分钟检查一次玩家防沉迷数据.
        public static long CHECK_FCM_TASK_TICKUNIT = 60;
        // 默认GP
        public static int DEFAULT_GP = 30000;
        // 默认金币
        public static int DEFAULT_GOLD = 0;
        // 金币数据类型
        public static int GOLD_TYPE = 1;
        // GP数据类型
        public static int GP_TYPE = 2;
        // 礼包数据类型
        public static int GIFT_TYPE = 3;
        // 体验券数据类型
        public static int ECARD_TYPE = 4;
        // 未玩游戏之前每页背包数
        public static int initBagCapcity = 1;
        // 武器栏类型
        public static int WEAPON = 1;
        // 人物栏类型
        public static int AVATAR = 2;
        // 材料栏类型
        public static int ITEM = 3;
        // 礼包栏类型
        public static int PACK = 4;
        public static int NO_SECT = 0;
        public static int SECT_1 = 1;
        public static int SECT_2 = 2;
        public static int SECT_3 = 3;
        public static int SECT_4 = 4;
        public static int SECT_5 = 5;
        /// <summary>
        /// Race result values: -1 for no race, 0 for a loss, 1 for a win.
        /// </summary>
        public static int NO_RACE = -1;
        public static int RACE_FAILED = 0;
        public static int RACE_WIN = 1;

        public static int RACE_STATE_INITAL = 0;
        public static int RACE_STATE_SEC = 1;
        public static int RACE_STATE_LV = 2;
        public static int RACE_STATE_NOMAL = 3;
        // 默认人物. 1为土匪G3V, 2为警察Vector.
        public static int DEFAULT_AVATART_VALUE = 1;
        /// <summary>
        /// Career string paired with DEFAULT_AVATART_VALUE; the two lines below repeat the same
        /// value-plus-career layout for the CT default.
        /// </summary>
        public static string DEFAULT_AVATART_CARRER = "type2";
        public static int DEFAULT_AVATARCT_VALUE = 2;
        public static string DEFAULT_AVATARCT_CARRER = "police";
        public static int DEFAULT_AVATARSH_VALUE = 0;

        // 道具id
        // 盔甲道具id
        public static int armorBodyItemId = 3;
        // 头盔道具id
        public static int armorHeadItemId = 4;
        // C4道具id
        public static int c4ItemId = 5;
        // 手枪弹夹
        public static int pistolMagazineItemId = 8;
        // 步枪弹夹id
        public static int rifleMagazineItemId = 9;
        // 冲锋枪弹夹id
        public static int submachineMagazineItemId = 10;
        // 机枪弹夹id
        public static int machineMagazineItemId = 11;
        // 狙击枪弹夹
        public static int sniperMagazineItemId = 12;
        // 生化弹夹
        public static int biochemicalMagazineItemId = 26;
        // 生化疫苗
        public static int biochemicalSerumItemId = 27;
        // 初级经验券
        public static int primaryExpCardItemId = 13;
        // 高级经验券
        public static int advancedExpCardItemId = 15;
        // 初级GP加速卡
        public static int primaryGpCardItemId = 22;
        // 高级GP加速卡
        public static int advancedGpCardItemId = 23;
        public static int boomCntItemId = 6;
        // 霰弹枪弹夹id
        public static int shotgunMagazineItemId = 55;
        // 探测器
        public static int detectorItemId = 110;
        // 病毒
        public static int virusItemId = 54;
        // 魅影
        public static int meiYingItemId = 53;
        // 超强炮筒
        public static int paoXiaoTiItemId = 57;
        // 强效超强化套件
        public static int chanRaoItemId = 58;
        // 道具类型
        // 主武器类型
        public static int masterWeaponType = 1;
        // 副武器类型
        public static int secondaryWeaponType = 2;
        // 近战武器类型
        public static int closedWeaponType = 3;
        public static int boomType = 4;
        // 子技能类型
        // 步枪技能
        public static int rifleSubType = 1;
        // 狙击技能
        public static int sniperSubType = 2;
        // 冲锋枪技能
        public static int submachineSubType = 3;
        // 机枪技能
        public static int machineSubType = 4;
        // 霰弹枪技能
        public static int shotgunSubType = 5;
        // 手枪技能
        public static int pistolSubType = 6;
        // 队名卡id
        public static int changeTeamNameItemId = 32;
        // 改名卡id
        public static int changePlayNameItemId = 33;
        // 高级仓库卡 初级
        public static int superSilverStorageItemId = 1;
        // 高级仓库卡 中级
        public static int superEliteStorageItemId = 33;
        // 高级仓库卡 高级
        public static int superGoldStorageItemId = 65;
        // 开启补充包的条件 200%人物经验卡
        public static int startupSuperStorageCondition = 200;
        //水晶白色类型
        public static int whiteCrystalItemId = 42;
        //水晶蓝色类型
        public static int blueCrystalItemId = 43;
        //水晶黄色类型
        public static int yellowCrystalItemId = 44;
        // 微笑喷漆id 文字ID 48
        public static int SMILE_SPRAY_PAINTING_ID = 48;

        // 手机端登录时, 显示出几天的签到信息
        public static int MAX_MOBILE_ADDUP_SIGNIN_COUNT = 5;
        // 可补签的最小时间，以【分钟】为单位
        public static int needOnlineTimeForResignIn = 60;
        // 漏签的最大次数
        public static int maxResignInNums = 32;
        // 默认签到时赠送的基础经验值
        public static int DEFAULT_EXP_NUMS_FOR_SIGNIN = 1000;
        // 默认签到时赠送的GP
        public static int DEFAULT_GP_NUMS_FOR_SIGNIN = 1000;
        // 默认签到时赠送的队伍经验
        public static int DEFAULT_TEAM_EXP_FOR_SIGNIN = 10;
        // 默认补签时需要支付的蓝水晶数量
        public static int DEFAULT_BLUE_CRYSTAL_NUMS_FOR_SIGNIN_RESIGN = 1;
        // 默认周末签到时需要支付的水晶数量
        public static int DEFAULT_YELLOW_CRYSTAL_NUMS_FOR_SIGNIN_WEEKEND = 1;
        // 战斗开始前购买双倍经验和GP，消耗的金币数量
        public static int COST_GOLD_NUMS_DOUBLE_BATTLE_EXP_GP = 2;
        // 战斗开始前购买双倍经验和GP的免费时间开始对应的分钟数
        public static int FREETIME_FOR_BATTLE_DOUBLE_EXP_GP = 2;
        // 邀请请求的有效截止时间,单位为毫秒
        public static int INVITE_CD_TIME = 15000;

        // 加速大喇叭id
        public static int smallBugleItemId = 7;
        // 大喇叭id
        public static int bigBugleItemId = 91;
        public static string[] nameCompose = { "2|1|3", "3|1|2", "2|3|1", "1|2|3", "5|1", "1|5", "4", "4|1", "1|4" };
        // 进行抽奖所需要的金币的最低数量
        public static int LEAST_GOLD_NUMS_FOR_LOTTERY = 100;
        // 进行抽奖动作 默认的金币数量
        public static int DEFAULT_GOLD_NUMS_PER_LOTTERY = 100;
        // 武库首页幸运武器矿藏中武器的数量
        public static int WEAPON_TREASURE_LUCKY_ITEM_TOP_LIST_NUM = 30;
        // 英雄榜首页幸运武器的榜单数量
        public static int HERO_WEAPON_LUCKY_TOP_LIST_NUM = 20;
        // 每日挑战显示条数
        public static int DAILY_TASK_NUMS = 4;
        // 每日挑战的每条任务得分区间
        public static int DAILY_TASK_MAX_SCORE = 100;
        // 聊天界面保存的未读取聊天条数
        public static int MAX_NOT_READ_CHAT_NUM = 30;

        // 支持登录和显示国家ID
        public static string[] LOGIN_COUNTRY = { "2", "5", "30", "20", "21" };
        // 支持登录和显示国家语言。
        public static string[] COUNTRY_LOGIN = { "chn", "vnm", "chn", "vnm", "vnm" };
        // 国家登录名
        public static Hashtable COUNTRY_LOGIN_NAME = new Hashtable();
        // 游戏区服时差
        public static Hashtable GAME_ZONE_TIME = new Hashtable();
        //上级军衔
        public static int[] COUNTRY_RANKLV = { 100, 200, 300, 400, 500, 700, 900, 1100, 1300, 1800 };
        // 国家分数军衔名称
        public static string[] COUNTRY_RANK_NAME = {
                                                     "战场新兵",
                                                     "一级战士",
                                                     "二级战士",
                                                     "三级战士",
                                                     "四级战士",
                                                     "一级老兵",
                                                     "二级老兵",
                                                     "三级老兵",
                                                     "四级老兵",
                                                     "十级老兵"
                                                  };

        /// <summary>
        /// Returns the zone offset stored for a language code, filling the table on the first call
        /// while it is empty. dname must be "chn" (0) or "vnm" (1), because the cast unboxes
        /// whatever the Hashtable indexer returns for that key.
        /// </summary>
        public static int getCountryZoneTime(string dname)
        {
            int zoneTime = 0;

            if (GAME_ZONE_TIME.Count == 0)
                initCountryZoneTime();

            zoneTime = (int)GAME_ZONE_TIME[dname];

            return zoneTime;
        }

        /// <summary>
        /// Adds only the two codes that appear in COUNTRY_LOGIN. The Count check in the caller
        /// keeps this to one run, since Hashtable.Add throws on a key that is already present.
        /// </summary>
        private static void initCountryZoneTime()
        {
            GAME_ZONE_TIME.Add("chn", 0);
            GAME_ZONE_TIME.Add("vnm", 1);
        }

        /// <summary>
        /// Maps a language code to its display name in COUNTRY_LOGIN_NAME; the as cast gives null
        /// rather than an exception when the key has no entry.
        /// </summary>
        public static string getCountryStr(string dname)
        {
            string countryStr = "";

            if (COUNTRY_LOGIN_NAME.Count == 0)
                initCountryName();

            countryStr = COUNTRY_LOGIN_NAME[dname] as string;

            return countryStr;
        }
        private static void initCountryName()
        {
            // Names are fetched through getStr when the table is first filled and are then kept,
            // so they reflect the language loaded at that moment.
            COUNTRY_LOGIN_NAME.Add("chn", getStr(2452));
            COUNTRY_LOGIN_NAME.Add("vnm", getStr(2453));
            // This entry uses the same localized string as both key and value.
            COUNTRY_LOGIN_NAME.Add(getStr(787), getStr(787));
        }

        // 获取国家名称
        public static string getCountryName(int countryId)
        {
            if (COUNTRY_LOGIN_NAME.Count == 0)
            {
                initCountryName();
            }
            string name = "";
            // Scans the parallel arrays and returns the language code at the first index whose id
            // matches. For example, 30 matches index 2 and yields "chn"; an id not in
            // LOGIN_COUNTRY leaves the empty string.
            for (int i = 0; i < LOGIN_COUNTRY.Length; i++)
            {
                if (countryId == Convert.ToInt32(LOGIN_COUNTRY[i]))
                {
                    name = COUNTRY_LOGIN[i];
                    break;
                }
            }

            return name;
        }
        /// <summary>
        /// 国家id
        /// </summary>
        /// <param name="countryName">国家名字</param>
        /// <returns></returns>
        public static int getCountryId(string countryName)
        {
            int id = 0;

            // The first match wins, so "chn" returns 2 and "vnm" returns 5, even though ids 30, 20
            // and 21 map to the same codes. An unknown name returns 0.
            for (int i = 0; i < COUNTRY_LOGIN.Length; i++)
            {
                if (countryName == COUNTRY_LOGIN[i])
                {
                    id = Convert.ToInt32(LOGIN_COUNTRY[i]);
                    break;
                }
            }
            return id;
        }
        /// <summary>
        /// 国家军衔分数
        /// </summary>
        /// <param name="score">国家分数</param>
        /// <returns></returns>
        public static string getCountrySocreRankName(int score)
        {
            string rankName = "";
            // Walks the thresholds from highest to lowest and keeps overwriting, so the last hit
            // is the smallest threshold not below the score. For 250, indices 9 down to 2 match,
            // while 1 (200) and 0 (100) do not, giving COUNTRY_RANK_NAME[2]. Scores of 100 or less
            // get index 0, and scores above 1800 stay empty.
            for (int i = COUNTRY_RANKLV.Length - 1; i >= 0; i--)
            {
                if (score <= COUNTRY_RANKLV[i])
                {
                    rankName = COUNTRY_RANK_NAME[i];
                }
            }
            return rankName;
        }

        // 将数字编码为随机码, 每三位十进制对应一个两位码
        public static string encodeNumber(int number)
        {
            // Negative input has no encoding and yields the empty string.
            if (number < 0)
                return "";
            // Zero needs its own case because the loop below would not run and would return an
            // empty code.
            if (number == 0)
                return userCodeKey[0];

            string code = "";
            // Peels off base-1000 groups from the least significant end and prepends each one, so
            // the highest group comes first. For 1234567 the groups are 567, then 234, then 1,
            // giving userCodeKey[1] + userCodeKey[234] + userCodeKey[567]. part is always 0 to
            // 999, a valid index, and int.MaxValue needs at most four groups.
            while (number > 0)
            {
                int part = number % 1000;
                number = (number - part) / 1000;
                code = userCodeKey[part] + code;
            }
            return code;
        }

        // 将随机码解码为数字
        public static int decodeNumber(string s)
        {
            // Reverses encodeNumber, treating the input as a run of two-character entries.
            int number = 0;
            // An odd length cannot be split into two-character entries, so it returns 0. An empty
            // string also returns 0, because the loop never runs.
            if (s.Length % 2 != 0)
                return 0;

            for (int i = 0; i < s.Length; i += 2)
            {
                // Each pair shifts the total up by one base-1000 group; pairs at indices 1, 234
                // and 567 give 1234567. The int total holds the values encodeNumber produces,
                // which have at most four pairs.
                number = number * 1000 + findUserCodeKey(s.Substring(i, 2));
            }
            return number;
        }

        /// <summary>
        /// Linear search over all 1000 entries. A string not in the table returns 0, the same
        /// result as a match on entry 0, so callers cannot tell the two apart.
        /// </summary>
        public static int findUserCodeKey(string s)
        {
            for (int i = 0; i < userCodeKey.Length; i++)
            {
                if (userCodeKey[i] == s)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Fetches a localized string by id through LanguageManager; initCountryName uses it to
        /// build the country name table.
        /// </summary>
        private static string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        // 用户随机码, 共1000项, 每项两位字符
        private static string[] userCodeKey = new string[1000];
    }
}
