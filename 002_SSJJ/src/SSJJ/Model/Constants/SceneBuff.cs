/*
 * Holds the string keys that tag scene buffs and identify player skills, and turns a skill key
 * into localized display text. GetSkillChineseName maps a key to a name by passing a numeric text
 * id to LanguageManager.GetString, and returns the key itself when nothing matches.
 * GetSkillLevelInformation maps a key and an upgrade level to a description. That description is a
 * fixed text, one of three texts chosen by level, or a localized prefix followed by a percentage
 * literal. Both methods are static, read only the constants declared here and keep no state, so
 * they can be called in any order.
 */
using Loader;
using System;

namespace SSJJ.Model.Constants
{
    /// <summary>
    /// String keys for kinds of scene buff. They are compile-time constants, so an assembly that
    /// reads one embeds its value when it is built; code compiled against an old value keeps using
    /// it until it is rebuilt.
    /// </summary>
    public class SceneBuffConstant
    {
        //--------------------------Buff Type----------------------
        // 子弹数
        public const string AMMUNITION = "ammunition";
        // 病毒值
        public const string VIRUSY = "virusy";

        // 已经换的武器
        public const string WEAPON = "weapon";

        /// <summary>
        /// Each value is the WEAPON value with _CT or _T appended, so these must be kept in step if
        /// WEAPON's value changes.
        /// </summary>
        public const string WEAPON_CT = "weapon_CT";
        public const string WEAPON_T = "weapon_T";


        // 已使用技能个数
        public const string PLAYERSKILL = "playerskill";
        /// <summary>
        /// Same scheme as for WEAPON: the PLAYERSKILL value with _CT or _T appended.
        /// </summary>
        public const string PLAYERSKILL_CT = "playerskill_CT";
        public const string PLAYERSKILL_T = "playerskill_T";


        /// <summary>
        /// Purchase keys carry a buy_ prefix, and no side-specific forms are declared for them.
        /// </summary>
        public const string BUY_WEAPON_CLIP = "buy_weapon_clip";//buy weapon clip
        public const string BUY_SKILL = "buy_skill";            //buy player skill
        /// <summary>
        /// The value is just stronghold; the BLADE_ part of the constant's name does not appear in
        /// the string, so matching must use the value, not the name.
        /// </summary>
        public const string BLADE_STRONGHOLD = "stronghold";    //stronghold item

        /// <summary>
        /// Unlike the other keys in this class, the value keeps the buff_ prefix that appears in
        /// the constant's name.
        /// </summary>
        public const string BUFF_ROBCHICKEN = "buff_robchicken";//rob items
    }

    /// <summary>
    /// Skill keys, each one equal to its constant's name in capitals. A C# switch on strings
    /// compares ordinally and case-sensitively, so a lower-case or differently spelled key falls
    /// through to the default branch, or to no branch at all. Keys used as case labels must stay
    /// const and stay distinct from each other, or the switch statements below stop compiling.
    /// </summary>
    public class SkillNameConstant
    {
        // 补给包
        public const string AMMUNITIONPACKAGE = "AMMUNITIONPACKAGE";
        /// <summary>
        /// The supply packages and the basic skills down to HEROSWORD have no case in either
        /// lookup. For them, GetSkillChineseName returns the key unchanged and
        /// GetSkillLevelInformation returns its initial value.
        /// </summary>
        public const string MEDICALPACKAGE = "MEDICALPACKAGE"; // 医疗包
        // 基础技能
        public const string FEVER = "FEVER"; // 狂热:击杀增加体力
        public const string ACCELERATE = "ACCELERATE"; // 加速:提升跳跃次数
        public const string DAMAGEDEEPEN = "DAMAGEDEEPEN"; // 伤害加深:提高伤害
        public const string PHYSICALFITNESS = "PHYSICALFITNESS"; // 体能:提高生命值
        public const string LINGBOWEIBU = "LINGBOWEIBU";//凌波微步
        public const string JUMPINTENSIFY = "JUMPINTENSIFY";
        public const string STEALTH = "STEALTH";
        public const string SELFEXPLOSION = "SELFEXPLOSION";
        public const string BOMBINTENSIFY = "BOMBINTENSIFY";
        public const string ENERGYSHIELD = "ENERGYSHIELD";
        public const string HEROSWORD = "HEROSWORD";

        #region--------------------------------------------------机枪
        // 机枪
        public const string MACHINE_G = "MACHINE_G"; // 弹压射击:一梭子放射数量增加
        public const string MACHINE_A = "MACHINE_A"; // 游刃有余:提升射击速率
        public const string MACHINE_E = "MACHINE_E"; // 溅射:伤害范围增加
        public const string MACHINE_F = "MACHINE_F"; // 贯穿:贯穿一顺移动时射击的敌人并伤害后方3人
        public const string MACHINE_D = "MACHINE_D"; // 爆点射击:3s后自动发射曳光弹
        public const string MACHINE_B = "MACHINE_B"; // 全自动射击:准星范围内全体敌人都是目标
        public const string MACHINE_C = "MACHINE_C"; // 连锁闪电:伤害能够传递给3个敌人
        public const string MACHINE_H = "MACHINE_H"; // 幸运爆头:放射的子弹伤害增加
        /// <summary>
        /// For both named extras in this group, the two lookups pass the same text id, so a key's
        /// name and its description show the same text.
        /// </summary>
        public const string MACHINE_PENETRATE = "MACHINE_PENETRATE";// 穿梭射击
        public const string MACHINE_TREATMENTHALO = "MACHINE_TREATMENTHALO";//治愈缉毒犬的光环
        #endregion

        #region--------------------------------------------------冲锋枪
        // 冲锋枪
        public const string RIFLE_D = "RIFLE_D";// 精疲力竭:射击速率加快
        public const string RIFLE_G = "RIFLE_G";// 爆炸子弹:击中附近 的多个敌人
        public const string RIFLE_A = "RIFLE_A";// 游刃有余:提升射击速率
        /// <summary>
        /// RIFLE_B is the only rifle key described by the shared percentage form, grouped by
        /// fall-through with MACHINE_C and others.
        /// </summary>
        public const string RIFLE_B = "RIFLE_B";// 穿甲弹:无视敌方护盾伤害本体
        public const string RIFLE_H = "RIFLE_H"; // 幸运爆头:伤害翻倍
        public const string RIFLE_C = "RIFLE_C"; // 连锁闪电:伤害能够传递给3个敌人
        public const string RIFLE_F = "RIFLE_F"; // 精准点射:在离准心距离较小的目标会受到范围伤害
        public const string RIFLE_E = "RIFLE_E"; // 光束射击:多发连续射击，穿透敌人

        //英雄 主角的光辉
        public const string RIFLE_PROTAGONISTHALO = "RIFLE_PROTAGONISTHALO";
        //英雄 不屈的友谊
        public const string RIFLE_FRIENDSHIP = "RIFLE_FRIENDSHIP";
        #endregion

        #region--------------------------------------------------狙击枪
        // 狙击枪
        public const string SNIPER_G = "SNIPER_G"; // 1子弹穿透:可以穿过多名敌人伤害在途中所有人，伤害顺延减小
        public const string SNIPER_E = "SNIPER_E"; // 燃烧瓶:伤害会附带燃烧并相互传播
        public const string SNIPER_H = "SNIPER_H"; // 幸运爆头:伤害翻倍
        public const string SNIPER_F = "SNIPER_F"; // 冲击力:伤害时击退目标一段距离
        public const string SNIPER_B = "SNIPER_B"; // 榴弹:子弹命中会在一个范围内爆炸
        public const string SNIPER_A = "SNIPER_A"; // 千锤百炼:提升伤害
        public const string SNIPER_C = "SNIPER_C"; // 连锁闪电:伤害能够传递给3个敌人
        /// <summary>
        /// SNIPER_D takes the percentage description. SNIPER_DETONATED, declared after it, uses one
        /// id for both its name and its description.
        /// </summary>
        public const string SNIPER_D = "SNIPER_D"; // 蓄力射击:刚一开火伤害会大幅降低，随着时间推移伤害增加。
        //英雄 因子引爆
        public const string SNIPER_DETONATED = "SNIPER_DETONATED";
        #endregion

        #region--------------------------------------------------霰弹枪
        // 霰弹枪
        public const string SHOTGUN_A = "SHOTGUN_A"; // 增加后坐力:提升伤害
        public const string SHOTGUN_E = "SHOTGUN_E"; // 光束射击:多发连续射击，穿透敌人
        public const string SHOTGUN_H = "SHOTGUN_H"; // 幸运爆头:伤害变为双倍
        public const string SHOTGUN_B = "SHOTGUN_B"; // 金属碎片:子弹分裂出金属碎片增加准星覆盖面
        public const string SHOTGUN_C = "SHOTGUN_C"; // 精准点射:在离准心距离较小的目标会受到范围伤害
        public const string SHOTGUN_F = "SHOTGUN_F"; // 连锁闪电:伤害能够传递给3个敌人
        public const string SHOTGUN_G = "SHOTGUN_G"; // 全自动射击:准星范围内全体敌人都是目标
        public const string SHOTGUN_D = "SHOTGUN_D"; // 增加弹药量:放射的子弹增多
        //英雄 能量装置
        public const string SHOTGUN_ENERGYDEVICE = "SHOTGUN_ENERGYDEVICE";
        #endregion
        #region--------------------------------------------------指挥官 I M K J L
        public const string GENERAL_I = "GENERAL_I";//百折不挠
        public const string GENERAL_J = "GENERAL_J";//魔爪
        public const string GENERAL_L = "GENERAL_L";//破釜沉舟
        public const string GENERAL_M = "GENERAL_M";//身轻如燕
        public const string GENERAL_K = "GENERAL_K";//体魄强健
        /// <summary>
        /// SHOTGUN_M and SHOTGUN_J carry a shotgun prefix but sit with the commander keys, and
        /// GetSkillChineseName matches them next to the GENERAL keys.
        /// </summary>
        public const string SHOTGUN_M = "SHOTGUN_M";//枪枪暴击
        public const string SHOTGUN_J = "SHOTGUN_J";//鹰眼
        #endregion
        /// <summary>
        /// The two mech warrior keys have no case in either lookup, so they display as their raw
        /// key and get no level text.
        /// </summary>
        public const string MECH_WARRIOR_GIFT = "MECH_WARRIOR_GIFT";  //机械战士礼包
        public const string MECH_WARRIOR_JUMP = "MECH_WARRIOR_JUMP";//机械战士跳跃
        /// <summary>
        /// 技能C名字
        /// </summary>
        /// <param name="SkillName"></param>
        /// <returns></returns>
        public static string GetSkillChineseName(string SkillName)
        {
            // Reads SkillName and returns a localized name. Every path overwrites this initial
            // value, because the switch below has a default branch.
            string name = "";
            // A null SkillName matches no case label and goes to default, so null input returns
            // null.
            switch (SkillName)
            {
                // Commander keys come first. Each case makes one GetString call with a fixed id
                // and breaks. Several keys in this switch pass the same id, so they display the
                // same name, and whatever that id returns changes for all of them at once.
                case GENERAL_I:
                    name = LanguageManager.GetString(1951);//百折不挠
                    break;
                case GENERAL_J:
                    name = LanguageManager.GetString(253);//魔爪
                    break;
                case GENERAL_L:
                    name = LanguageManager.GetString(1952);//破釜沉舟
                    break;
                case GENERAL_M:
                    name = LanguageManager.GetString(1953);//身轻如燕
                    break;
                case GENERAL_K:
                    name = LanguageManager.GetString(1954);//体魄强健
                    break;
                case SHOTGUN_M:
                    name = LanguageManager.GetString(1955);//枪枪暴击
                    break;
                case SHOTGUN_J:
                    name = LanguageManager.GetString(1956);//鹰眼
                    break;

                // Machine gun names. For example, MACHINE_C returns GetString(1962), the id also
                // passed for RIFLE_C, SNIPER_C and SHOTGUN_F, so all four show one name.
                case MACHINE_G:
                    name = LanguageManager.GetString(1957);
                    break;
                case MACHINE_A:
                    name = LanguageManager.GetString(1958);
                    break;
                case MACHINE_E:
                    name = LanguageManager.GetString(1959);
                    break;
                case MACHINE_F:
                    name = LanguageManager.GetString(1960);
                    break;
                case MACHINE_D:
                    name = LanguageManager.GetString(1961);
                    break;
                case MACHINE_B:
                    name = LanguageManager.GetString(1955);
                    break;
                case MACHINE_C:
                    name = LanguageManager.GetString(1962);
                    break;
                case MACHINE_H:
                    name = LanguageManager.GetString(1963);
                    break;
                // These two keys pass the same ids as their cases in GetSkillLevelInformation, so
                // the name matches the description.
                case MACHINE_PENETRATE:
                    name = LanguageManager.GetString(667);//穿透
                    break;
                case MACHINE_TREATMENTHALO:
                    name = LanguageManager.GetString(1923);//治愈缉毒犬的光环
                    break;
                // 冲锋枪
                case RIFLE_D:
                    // Rifle names. As in the other groups, some ids here are also used by keys
                    // from other weapon groups.
                    name = LanguageManager.GetString(1964);
                    break;
                case RIFLE_G:
                    name = LanguageManager.GetString(1965);
                    break;
                case RIFLE_A:
                    name = LanguageManager.GetString(1958);
                    break;
                case RIFLE_B:
                    name = LanguageManager.GetString(669);//穿甲
                    break;
                case RIFLE_H:
                    name = LanguageManager.GetString(1959);
                    break;
                case RIFLE_C:
                    name = LanguageManager.GetString(1962);
                    break;
                case RIFLE_F:
                    name = LanguageManager.GetString(1966);
                    break;
                case RIFLE_E:
                    name = LanguageManager.GetString(1967);
                    break;
                // The two rifle hero keys reuse their description ids, so name and description
                // match.
                case RIFLE_PROTAGONISTHALO:
                    name = LanguageManager.GetString(1932);//主角的光辉
                    break;
                case RIFLE_FRIENDSHIP:
                    name = LanguageManager.GetString(1933);//不屈的友谊
                    break;

                // 狙击枪
                case SNIPER_G:
                    // Sniper names. SNIPER_DETONATED below reuses its description id as well.
                    name = LanguageManager.GetString(1957);
                    break;
                case SNIPER_E:
                    name = LanguageManager.GetString(1968);
                    break;
                case SNIPER_H:
                    name = LanguageManager.GetString(1959);
                    break;
                case SNIPER_F:
                    name = LanguageManager.GetString(1960);
                    break;
                case SNIPER_B:
                    name = LanguageManager.GetString(1955);
                    break;
                case SNIPER_A:
                    name = LanguageManager.GetString(1956);
                    break;
                case SNIPER_C:
                    name = LanguageManager.GetString(1962);
                    break;
                case SNIPER_D:
                    name = LanguageManager.GetString(1969);
                    break;
                case SNIPER_DETONATED:
                    name = LanguageManager.GetString(1939);//因子引爆
                    break;
                // 霰弹枪
                case SHOTGUN_A:
                    // Shotgun names, ending with the shotgun hero key.
                    name = LanguageManager.GetString(1970);
                    break;
                case SHOTGUN_E:
                    name = LanguageManager.GetString(669);
                    break;
                case SHOTGUN_H:
                    name = LanguageManager.GetString(1971);
                    break;
                case SHOTGUN_B:
                    name = LanguageManager.GetString(1972);
                    break;
                case SHOTGUN_C:
                    name = LanguageManager.GetString(1960);
                    break;
                case SHOTGUN_F:
                    name = LanguageManager.GetString(1962);
                    break;
                case SHOTGUN_G:
                    name = LanguageManager.GetString(1973);
                    break;
                case SHOTGUN_D:
                    name = LanguageManager.GetString(1974);
                    break;
                case SHOTGUN_ENERGYDEVICE:
                    name = LanguageManager.GetString(1959);//能量装置 英雄
                    break;
                // Any unmatched non-null key, including the supply, basic and mech warrior keys
                // above, is returned unchanged, so callers get printable text rather than the
                // initial value.
                default:
                    name = SkillName;
                    break;
            }
            return name;
        }
        //技能说明
        public static string GetSkillLevelInformation(string SkillName, int level)
        {
            // Returns a description for SkillName at level. The value stays as initialized when
            // SkillName has no case, because there is no default branch and null also lands here.
            // It also stays as initialized when a leveled case gets a level above 3, because every
            // level chain ends without a final else.
            string information = "";
            // Fall-through labels put several keys in one group, and all keys in a group share one
            // body and one set of texts.
            switch (SkillName)
            {
                // Percentage group: the result is a localized prefix with a literal appended, with
                // no space between them. Example: RIFLE_B at level 2 fails level <= 1, passes
                // level > 1 && level <= 2, and returns GetString(1895) + "20%". Changing what id
                // 1895 returns changes the text for all eight keys.
                case MACHINE_C:
                case GENERAL_J:
                case RIFLE_B:
                case SNIPER_D:
                case SHOTGUN_A:
                case SHOTGUN_E:
                case SHOTGUN_C:
                case SHOTGUN_F:
                    {
                        // Level bands: level <= 1 also takes 0 and negative values. The next tests
                        // cover (1,2] and (2,3], and their lower bounds repeat what the failed
                        // earlier test already guarantees. A level of 4 or more passes none of
                        // them.
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1895) + "10%";
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1895) + "20%";
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1895) + "30%";
                        }
                        break;
                    }
                // Same prefix-plus-literal form with another prefix id. The percentage doubles per
                // level, 200%, 400% and 800%, so level 3 yields GetString(1896) + "800%".
                case GENERAL_I:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1896) + "200%";
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1896) + "400%";
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1896) + "800%";
                        }
                        break;
                    }
                // From here, most leveled cases pick a whole localized text per level instead of
                // appending a number, and most of them use three consecutive ids for levels 1, 2
                // and 3.
                case GENERAL_L:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1897);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1898);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1899);
                        }
                        break;
                    }
                case GENERAL_M:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1900);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1901);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1902);
                        }
                        break;
                    }
                case GENERAL_K:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1903);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1904);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1905);
                        }
                        break;
                    }
                // Three keys from different weapon groups share these level texts through
                // fall-through.
                case SHOTGUN_M:
                case MACHINE_B:
                case SNIPER_B:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1906);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1907);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1908);
                        }
                        break;
                    }
                // The MACHINE_A case below repeats this body with the same three ids as a separate
                // case, so both must be edited together to keep them alike.
                case SHOTGUN_J:
                case RIFLE_A:
                case SNIPER_A:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1909);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1910);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1911);
                        }
                        break;
                    }
                // Level is not consulted here, so every level, including those above 3, gets the
                // same text.
                case MACHINE_G:
                    {
                        information = LanguageManager.GetString(1912);
                        break;
                    }
                case MACHINE_A:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1909);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1910);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1911);
                        }
                        break;
                    }
                case MACHINE_E:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1913);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1914);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1915);
                        }
                        break;
                    }
                // Four keys share one three-level set here. The middle id also appears as
                // SNIPER_F's first-level text.
                case MACHINE_F:
                case RIFLE_C:
                case RIFLE_F:
                case SNIPER_C:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1916);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1917);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1918);
                        }
                        break;
                    }
                case MACHINE_D:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1919);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1920);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1921);
                        }
                        break;
                    }
                // Fixed text whatever the level. Its id is reused as SNIPER_F's third-level text.
                case MACHINE_H:
                    {
                        information = LanguageManager.GetString(1922); ;
                        break;
                    }
                // These unbraced cases pass the same ids as GetSkillChineseName, so the
                // description repeats the displayed name and ignores level.
                case MACHINE_PENETRATE:
                    information = LanguageManager.GetString(667);
                    break;
                case MACHINE_TREATMENTHALO:
                    information = LanguageManager.GetString(1923);
                    break;
                // 冲锋枪
                case RIFLE_D:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1924);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1925);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1926);
                        }
                        break;
                    }
                case RIFLE_G:
                    {
                        information = LanguageManager.GetString(1927);
                        break;
                    }
                // RIFLE_H and SNIPER_H share one fixed text, and level is not consulted.
                case RIFLE_H:
                case SNIPER_H:
                    {
                        information = LanguageManager.GetString(1928); ;
                        break;
                    }
                // Three consecutive ids, one per level band, as in the cases above.
                case RIFLE_E:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1929);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1930);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1931);
                        }
                        break;
                    }
                case RIFLE_PROTAGONISTHALO:
                    information = LanguageManager.GetString(1932);
                    break;
                case RIFLE_FRIENDSHIP:
                    information = LanguageManager.GetString(1933);
                    break;
                // 狙击枪
                case SNIPER_G:
                    {
                        // Fixed text for SNIPER_G at any level.
                        information = LanguageManager.GetString(1934);
                        break;
                    }
                case SNIPER_E:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1935);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1936);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1937);
                        }
                        break;
                    }
                // Unlike most leveled cases, these ids are not consecutive. The first and third
                // are also used by other cases above, so changing what they return affects those
                // keys as well.
                case SNIPER_F:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1917);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1938);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1922); ;
                        }
                        break;
                    }
                // Same id as the name lookup, and no level check.
                case SNIPER_DETONATED:
                    information = LanguageManager.GetString(1939);
                    break;
                // 霰弹枪
                case SHOTGUN_H:
                    {
                        // Fixed text for SHOTGUN_H at any level.
                        information = LanguageManager.GetString(1940);
                        break;
                    }
                case SHOTGUN_B:
                    {
                        // Three consecutive ids, chosen by the usual level bands.
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1941);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1942);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1943);
                        }
                        break;
                    }
                case SHOTGUN_G:
                    {
                        // Fixed text for SHOTGUN_G at any level.
                        information = LanguageManager.GetString(1944);
                        break;
                    }
                // SHOTGUN_D and SHOTGUN_ENERGYDEVICE pass the same three ids as GENERAL_L, so all
                // three keys show the same level texts.
                case SHOTGUN_D:
                case SHOTGUN_ENERGYDEVICE:
                    {
                        if (level <= 1)
                        {
                            information = LanguageManager.GetString(1897);
                        }
                        else if (level > 1 && level <= 2)
                        {
                            information = LanguageManager.GetString(1898);
                        }
                        else if (level > 2 && level <= 3)
                        {
                            information = LanguageManager.GetString(1899); ;
                        }
                        break;
                    }
            }
            // For unmatched input this returns the initialized value, not the key, unlike
            // GetSkillChineseName, which falls back to the key.
            return information;
        }
    }
}
