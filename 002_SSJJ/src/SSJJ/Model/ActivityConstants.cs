/*
 * Defines the lobby's ad entries, built from loader boards with a per-player "don't show again
 * today" flag kept in PlayerPrefs, and a plain announcement record. It also holds the animation id
 * constants, with lookups from an id to an upper-body or leg clip name. AdPageProxy.parseData has
 * to run before TodayDontShowAgain means anything, because it captures the day string that the
 * flag is compared with.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using DG.Tweening;

using LitJson;

namespace SSJJ.Model
{
    /// <summary>
    /// One ad built by parseData: url comes from the board description, gotoUI from the board name,
    /// and paras from the board tag.
    /// </summary>
    [System.Serializable]
    public class AdItem
    {
        public string url;
        public string gotoUI;
        public int[] paras;

    };

    /// <summary>
    /// Single shared instance created when the class loads and reached through Ins; the private
    /// constructor blocks any other instance.
    /// </summary>
    public class AdPageProxy
    {
        /// <summary>
        /// Set by parseData to the local date in the current culture's short format ("d"). It stays
        /// null until parseData runs.
        /// </summary>
        string LoginDayStr;
        static AdPageProxy instance = new AdPageProxy();
        public List<AdItem> adlist;
        public static AdPageProxy Ins
        {
            get
            {
                return instance;
            }
        }

        public bool HasShowThisTime=false;
		
        private AdPageProxy()
        {

        }

        /// <summary>
        /// Rebuilds adlist on every call. When Boards is null the list is left empty, and only
        /// boards of type 2 become ads.
        /// </summary>
        public void parseData()
        {
            LoginDayStr = System.DateTime.Now.ToString("d");
            adlist = new List<AdItem>();
			if(Loader.BoardManager.Boards == null)return;
            for (int i = 0; i < Loader.BoardManager.Boards.Length; i++)
            {
                if (Loader.BoardManager.Boards[i].type == 2)
                {
                    AdItem item = new AdItem();
                    item.url = Loader.BoardManager.Boards[i].description;
                    item.gotoUI = Loader.BoardManager.Boards[i].name;
                    item.paras = parse(Loader.BoardManager.Boards[i].tag);
                    adlist.Add(item);
                }
            }
        }

        /// <summary>
        /// Splits on '|' and turns empty segments into 0. For example, "3|0||7" gives [3, 0, 0, 7]
        /// and "" gives [0]. A non-numeric segment makes int.Parse throw.
        /// </summary>
        private int[] parse(string s)
        {
            var bb = s.Split(new char[] { '|' });
            int[] output = new int[bb.Length];
            for (int i = 0; i < bb.Length; i++)
            {
                if (string.IsNullOrEmpty(bb[i]))
                    output[i] = 0;
                else
                    output[i] = int.Parse(bb[i]);
            }

            return output;
        }
        /// <summary>
        /// True only when the stored value equals the day captured by the last parseData. A flag
        /// set on one day therefore stops matching once parseData runs on a later day. Clearing
        /// writes an empty string rather than deleting the key, and each set is flushed with
        /// PlayerPrefs.Save.
        /// </summary>
        public bool TodayDontShowAgain
        {

            get
            {
                if (PlayerPrefs.HasKey(getUserKey()) && PlayerPrefs.GetString(getUserKey()) == LoginDayStr)
                    return true;
               
                return false;
            }
            set
            {
                if (value)
                {
                    PlayerPrefs.SetString(getUserKey(), LoginDayStr);
                }
                else
                {
                    PlayerPrefs.SetString(getUserKey(), string.Empty);

                }
                PlayerPrefs.Save();

            }
        }
        /// <summary>
        /// Built once from the player name plus "_ADUI", for example "abc_ADUI", and cached. A
        /// later change of player name does not change the key.
        /// </summary>
        string userkey = null;
        public string getUserKey()
        {
            if (userkey == null)
            {
                StringBuilder build = new StringBuilder();
                build.Append(SSJJ.Manager.LobbyManager.Instance.userInfo.playerName);
                build.Append("_ADUI");
                userkey = build.ToString();
            }
            return userkey;
        }
    }

    /// <summary>
    /// Plain announcement record; the fields without comments are stored as given.
    /// </summary>
    public class AnnounceInfo
    {
        public long id;// 活动公告的id
        public int ttype;// 1 表示待更新的公告，否则就是普通公告
        public string content;// 公告内容
        public int flag;// 状态，1 表示有效，0 表示无效
        public long startTime;// 开始时间
        public long endTime;// 结束时间
        public string flaggm;// 对应运营座标
        public long dateline;// 创建时间
        public int roomChannelId;
        public int announceType;
        public int intervalTime;
    }



    public partial class AnimationConstant
    {
        /// <summary>
        /// Leg and torso ids share one numbering space: legs start at 1, torso ids at 12, and later
        /// additions of both kinds are mixed in.
        /// </summary>
        public const int LEGS_RUN = 1;
        public const int LEGS_RUNB = 2;
        public const int LEGS_WALK = 3;
        public const int LEGS_WALKB = 4;
        public const int LEGS_JUMP = 5;
        public const int LEGS_LAND = 6;
        public const int LEGS_IDLE = 7;
        public const int LEGS_CROUCH_IDLE = 8;
        public const int LEGS_CROUCH_WALK = 9;
        public const int LEGS_CROUCH_WALKB = 10;
        public const int LEGS_DIE = 11;//死亡对应的腿部动画

        public const int TORSO_CROUCH_STAND = 12;
        public const int TORSO_STAND = 13;
        public const int TORSO_WALK = 14;
        public const int TORSO_ATTACK = 15;
        public const int TORSO_RAISE = 16;
        public const int TORSO_RELOAD = 17;

        public const int TORSO_PULL_CHARGER = 18;
        public const int TORSO_DIE = 19;

        public const int TORSO_SECONDARY_ATTACK = 20;//右键射击
        public const int TORSO_GRENADE_START = 21;//大炮置入动画
        public const int TORSO_GRENADE_READLY = 22;  //大炮准备射击
        public const int TORSO_GRENADE_ATTACK = 23; //大炮射击
        public const int TORSO_READY = 24;
        public const int TORSO_START_READY = 25;   //开始转机
        public const int TORSO_UNREADY = 26;     //转机完毕
        public const int LEGS_SKILL = 27;     //下半身技能
        public const int TORSO_SKILL = 28;    //上半身技能
        public const int TORSO_ATTACK2 = 29;   //第二攻击点发射

        public const int TORSO_ATTACK_RAISE = 30;  //攻击和举动作一起
        public const int TORSO_KNIFE_ATTACK = 31;    //近战
        public const int TORSO_DOUBLE_ATTACK = 32;   //土豪双枪攻击
        public const int TORSO_START_RELOAD = 33;    //准备装弹
        public const int TORSO_RELOADING = 34;       //装弹
        public const int TORSO_END_RELOAD = 35;     //完成装弹
        public const int TORSO_NORMAL_TO_SPECIAL = 36; //持枪转换为奇葩枪持有的动作
        public const int TORSO_SPECIAL_TO_NORMAL = 37; //放下奇葩枪
        public const int TORSO_RELOAD2 = 38;         //空仓重装子弹动作
        public const int TORSO_SPECIAL_STAND = 39; //奇葩枪站立
        public const int TORSO_SPECIAL_ATTACK = 40; //奇葩枪攻击
        public const int TORSO_DOUBLE_SPECIAL_ATTACK = 41; //奇葩枪双持攻击动作
        // 死亡动作
        public const int HEADSHOT = 42;
        /// <summary>
        /// Both headshot ids map to the "Die" leg clip, the same as LEGS_DIE.
        /// </summary>
        public const int HEADSHOT_F = 43;

        public const int TORSO_SHOWGUN = 44;

        public const int LEGS_ATTACK = 45;

        public const int TORSO_SPECIAL_RELOAD = 46;  //奇葩重装子弹：实验动作

        public const int TORSO_SPECIAL_RAISE = 47; //奇葩枪的Raise

        public const int TORSO_SPECIAL_WALK = 48;   //奇葩枪的走动作

        public const int LEGS_ATTACK2 = 49;
        public const int LEGS_SKILL2 = 50; //下半身技能2
        public const int LEGS_SKILL_START = 51; //下半身技能 起飞
        public const int LEGS_SKILL_LOOP = 52; //下半身技能 飞行
        public const int LEGS_SKILL_END = 53; //下半身技能 结束

        public const int LEGS_SKILL3 = 54; //下半身技能3

        //武器光效动画

        public const int TORSO_WEAPON_FLASH = 55;
        public const int LEGS_WEAPON_FLASH = 56;

        /// <summary>
        /// LEGS_FLY and TORSO_CHANGE_ARROW sit at 67 and 66, apart from the contiguous block that
        /// ends at 56.
        /// </summary>
        public const int LEGS_FLY = 67; //腿部动画_飞行

        public const int TORSO_CHANGE_ARROW = 66;
        /// <summary>
        /// Neither name lookup below maps Die or AlreadyDie.
        /// </summary>
        public const int Die = 110;
        public const int AlreadyDie = 111;

        /// <summary>
        /// Maps a torso id to its clip name; for example, TORSO_STAND (13) gives "Stand". Ids with
        /// no case return "", including TORSO_CROUCH_STAND, TORSO_PULL_CHARGER, TORSO_DIE,
        /// TORSO_SHOWGUN, TORSO_WEAPON_FLASH and every leg id.
        /// </summary>
        public static string GetTorsoAnimationName(int id)
        {
            string name = "";
            switch (id)
            {
                case AnimationConstant.TORSO_START_READY:
                    name = "StartReady";
                    break;
                case AnimationConstant.TORSO_UNREADY:
                    name = "UnReady";
                    break;
                case AnimationConstant.TORSO_READY:
                    name = "Ready";
                    break;
                case AnimationConstant.TORSO_ATTACK2:
                    name = "Attack2";
                    break;
                case AnimationConstant.TORSO_RAISE:
                    name = "Raise";
                    break;
                case AnimationConstant.TORSO_STAND://站立
                    name = "Stand";
                    break;
                case AnimationConstant.TORSO_WALK://走路
                    name = "Walk";
                    break;
                case AnimationConstant.TORSO_RELOAD://换弹匣攻击
                    name = "Reload";
                    break;

                case AnimationConstant.TORSO_RELOAD2://空仓换弹匣
                    name = "Reload2";
                    break;
                case AnimationConstant.TORSO_ATTACK://攻击
                    name = "Attack";
                    break;
                case AnimationConstant.TORSO_DOUBLE_ATTACK://双持攻击
                    name = "DoubleAttack";
                    break;
                case AnimationConstant.TORSO_NORMAL_TO_SPECIAL:
                    name = "NormalToSpecial";
                    break;
                case AnimationConstant.TORSO_SPECIAL_TO_NORMAL:
                    name = "SpecialToNormal";
                    break;
                case AnimationConstant.TORSO_SPECIAL_ATTACK://光炮攻击
                    name = "SpecialAttack";
                    break;
                case AnimationConstant.TORSO_DOUBLE_SPECIAL_ATTACK://双持光炮攻击
                    name = "SpecialDoubleAttack";
                    break;
                case AnimationConstant.TORSO_GRENADE_ATTACK://大炮攻击
                    name = "GrenadeAttack";
                    break;
                case AnimationConstant.TORSO_GRENADE_START://大炮一开始置入
                    name = "GrenadeStart";
                    break;
                case AnimationConstant.TORSO_GRENADE_READLY://大炮准备
                    name = "GrenadeReady";
                    break;
                case AnimationConstant.TORSO_SECONDARY_ATTACK://右键攻击
                    name = "Secoundary_Attack";
                    break;
                case AnimationConstant.TORSO_END_RELOAD://结束换弹匣
                    name = "EndReload";
                    break;
                case AnimationConstant.TORSO_START_RELOAD://开始换弹匣
                    name = "StartReload";
                    break;
                case AnimationConstant.TORSO_RELOADING://换弹匣
                    name = "Reloading";
                    break;

                case AnimationConstant.TORSO_KNIFE_ATTACK://近战
                    name = "KnifeAttack";
                    break;
                case AnimationConstant.TORSO_ATTACK_RAISE://攻击举起
                    name = "AttackRaise";
                    break;
                case AnimationConstant.TORSO_SKILL:
                    name = "Skill";
                    break;
                case AnimationConstant.TORSO_SPECIAL_STAND:
                    name = "SpecialStand";
                    break;
                case AnimationConstant.TORSO_SPECIAL_WALK:
                    name = "SpecialWalk";
                    break;
                case AnimationConstant.TORSO_SPECIAL_RAISE:
                    name = "SpecialRaise";
                    break;
                case AnimationConstant.TORSO_SPECIAL_RELOAD:
                    name = "SpecialReload";
                    break;
                case AnimationConstant.TORSO_CHANGE_ARROW:
                    name = "ChangeArrow";
                    break;
            }
            return name;
        }

        /// <summary>
        /// Maps a leg id to its clip name; for example, LEGS_RUNB (2) gives "RunBack". LEGS_DIE,
        /// HEADSHOT and HEADSHOT_F all give "Die". Ids with no case return "", including LEGS_LAND,
        /// the attack and numbered or phased skill ids, LEGS_WEAPON_FLASH and every torso id. The
        /// same string, such as "Walk", can come from both lookups for different ids.
        /// </summary>
        public static string GetLegsAnimationName(int id)
        {
            string name = "";
            switch (id)
            {
                case AnimationConstant.LEGS_RUN:
                    name = "Run";
                    break;
                case AnimationConstant.LEGS_WALK:
                    name = "Walk";
                    break;
                case AnimationConstant.LEGS_DIE:
                    name = "Die";
                    break;
                case AnimationConstant.HEADSHOT:
                    name = "Die";
                    break;
                case AnimationConstant.HEADSHOT_F:
                    name = "Die";
                    break;
                case AnimationConstant.LEGS_JUMP:
                    name = "Jump";
                    break;
                case AnimationConstant.LEGS_RUNB:
                    name = "RunBack";
                    break;
                case AnimationConstant.LEGS_WALKB:
                    name = "WalkBack";
                    break;

                case AnimationConstant.LEGS_CROUCH_IDLE:
                    name = "CrouchIdle";
                    break;
                case AnimationConstant.LEGS_CROUCH_WALK:
                    name = "CrouchWalk";
                    break;

                case AnimationConstant.LEGS_CROUCH_WALKB:
                    name = "CrouchWalkBack";
                    break;
                case AnimationConstant.LEGS_IDLE:
                    name = "Idle";
                    break;
                case AnimationConstant.LEGS_SKILL:
                    name = "LegSkill";
                    break;
                case AnimationConstant.LEGS_FLY:
                    name = "Fly";
                    break;

            }
            return name;
        }



    }
}
