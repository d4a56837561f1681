/*
 * Maps integer race ids, kept as constants, to game-mode families and per-mode behaviour flags.
 * Every method only compares its argument with constants, except isGunKingMode, which also reads
 * the sub race type from the BattleGameManager singleton. Several predicates are built from
 * others, such as isNotMoveRule, isTurnBasedModel, getSuperModel and rpkHeroSkillRule. Adding an
 * id to a base family like isExploade or isBioMode therefore changes those too. Six methods are
 * extension methods on int, so callers may write rule.isBioMode().
 */
using SSJJ.Manager;

namespace SSJJ.Battle
{
    public static class Rule
    {
        /// <summary>
        /// The predicates below compare race ids by value, and an id belongs to two families only
        /// if both list it; DEATH_EXPLODE, for example, is both an explode and a death rule.
        /// </summary>
        public const int EXPLODE = 2;
        public const int GROUP = 3;
        public const int SPECIAL_GROUP = 4;
        public const int PERSONAL = 5;
        public const int BIOCHEMICAL = 6;
        public const int HEROCRAFT = 7;
        public const int RECREATION_EXPLODE = 8;

        public const int KING_OF_GUN = 9;
        public const int GROUP_KING_OF_GUN = 10;

        public const int RECREATION_GROUP = 11;
        public const int DEATH_MATCH = 12;
        public const int DEATH_EXPLODE = 13;
        public const int FINAL_BIOCHEMICAL = 14;
        public const int GROUP_RECHARGE = 32;
        public const int BLADE = 15;        
        public const int SUPER_BIOCHEMICAL = 16;
        public const int GHOST_BIOCHEMICAL = 17;
        public const int BIGHEAD = 19;
        public const int BIO_AWAKE = 20;
        public const int HEADKILL_GROUP = 21;
        public const int RECREATION2_GROUP = 22;
        public const int GHOST_EXPLODE = 23;
        public const int GROUP_HERO = 24;
        public const int PEEKABOO = 25;
        public const int BLADE_STRONGHOLD = 26;
        public const int BOUNTY_EXPLODE = 27;
        public const int MECHWARRIOR = 29;


        public const int ROB_CHICKEN = 34;
        public const int BIG_HEAD_KNIFE = 35; //念头刀战
        public const int BIG_HEAD_SNIPER = 36; //念头95狙击

        //PVE
        public const int TD = 1001;
        /// <summary>
        /// isPve accepts only TD and this id.
        /// </summary>
        public const int TITAN_LABORATORY = 1002;

        //1004 连发模式
        public const int AutoFireMode = 1004;
        /// <summary>
        /// This is the only id that IsRobotMode accepts, and isNoRobotPVP excludes it together with
        /// the PVE ids.
        /// </summary>
        public const int RobotMode = 2003;
             


        /// <summary>
        /// The broad explode family has five ids, while isExploadeMode below accepts only EXPLODE
        /// and RECREATION_EXPLODE.
        /// </summary>
        public static bool isExploade(int rule)
        {
            if (rule == RECREATION_EXPLODE || rule == EXPLODE || rule == DEATH_EXPLODE || GHOST_EXPLODE == rule || BOUNTY_EXPLODE==rule)
            {
                return true;
            }
            return false;
        }

        //是否机甲模式
        public static bool isMechRule(int rule)
        {
            if (rule == MECHWARRIOR)
                return true;

            return false;
        }

        //是否啄食鸡模式
        public static bool isRobChickenRule(this int rule)
        {
            if (rule == ROB_CHICKEN)
                return true;

            return false;
        }

        /// <summary>
        /// 是否竞技模式
        /// </summary>
        public static bool isDeathRule(this int rule)
        {

            // Shares DEATH_EXPLODE and GHOST_EXPLODE with isExploade, so those two ids pass both
            // tests.
            if (rule == DEATH_MATCH || rule == DEATH_EXPLODE || rule == BLADE || rule == GHOST_EXPLODE || rule == BLADE_STRONGHOLD)
            {
                return true;
            }
            return false;
        }

        //不跑毒模式时间
        public static int getNotMoveTimeFromRule(int rule)
        {
            // Applies to any id, not only the rules that isNotMoveRule accepts. GHOST_EXPLODE
            // gives 5000, and every other id, unknown ones included, gives 3000.
            if (rule == GHOST_EXPLODE)
            {
                return 5000;
            }
            return 3000;
        }

        //不跑毒模式
        public static bool isNotMoveRule(int rule)
        {
            // The union of the explode and death families gives eight distinct ids, because two
            // ids belong to both.
            if (isExploade(rule) || isDeathRule(rule))
            {
                return true;
            }
            return false;
        }

        public static bool isPve(this int raceType)
        {
            if (raceType == TD || raceType == TITAN_LABORATORY)
            {
                return true;
            }
            return false;
        }

        public static bool isNoRobotPVP(int raceType)
        {
            // Returns true for any id that is neither PVE nor RobotMode, including an id no
            // constant here defines, such as 0.
            if (isPve(raceType))
                return false;
            if (IsRobotMode(raceType))
                return false;

            return true;
        }

        public static bool isGroupGunKingMode(int rule)
        {
            if (rule == GROUP_KING_OF_GUN)
            {
                return true;
            }
            return false;
        }

        public static bool isGunKingMode(int rule)
        {
            if (rule == PERSONAL)
            {
                // The singleton is read only when rule is PERSONAL, because this check is nested
                // inside that one. Its sub race must then equal KING_OF_GUN (9).
                if (BattleGameManager.Instance.SubRaceType == KING_OF_GUN)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool rpkHeroSkillRule(int raceType)
        {
            // Accepts MECHWARRIOR, ROB_CHICKEN, both PVE ids and the five bio ids: nine ids in
            // all.
            if (raceType == MECHWARRIOR || Rule.isPve(raceType) || isBioMode(raceType) || raceType == ROB_CHICKEN)
            {
                return true;
            }
            return false;
        }

        public static bool isRecreationMode(int rule)
        {
            if (rule == RECREATION_GROUP || rule == RECREATION2_GROUP || rule == GROUP_HERO)
            {
                return true;
            }
            return false;
        }

        //念头玩法
        public static bool isBigHeadMode(this int rule)
        {
            if (rule == BIGHEAD || rule == BIG_HEAD_KNIFE || rule == BIG_HEAD_SNIPER)
            {
                return true;
            }
            return false;
        }

        public static bool isBioMode(this int rule)
        {
            // This five-id bio family is the widest bio test. isBiochemicalMode accepts only
            // BIOCHEMICAL and HEROCRAFT, and isFinalBioMode only FINAL_BIOCHEMICAL.
            if (rule == BIOCHEMICAL || rule == HEROCRAFT || rule == FINAL_BIOCHEMICAL || rule == SUPER_BIOCHEMICAL || rule == GHOST_BIOCHEMICAL)
            {
                return true;
            }
            return false;
        }

        public static bool isBlade(int rule)
        {
            if (BLADE == rule || BLADE_STRONGHOLD == rule)
            {
                return true;
            }
            return false;
        }

        public static bool isFinalBioMode(int rule)
        {
            return (rule == FINAL_BIOCHEMICAL);
        }

        public static bool isGroupMode(int rule)
        {
            if (GROUP == rule)
            {
                return true;
            }
            return false;
        }

        public static bool isSpecialMode(int rule)
        {
            if (SPECIAL_GROUP == rule) return true;
            return false;
        }

        public static bool SubRaceTypeIsBombMode(int rule)
        {
            // Takes a sub race id, not a race id, and returns true for 55 from PersonalSubRaceType
            // and 44 from SpecialSubRaceType.
            if (rule == PersonalSubRaceType.WEAPONTYPE_BOMB || rule == SpecialSubRaceType.WEAPONTYPE_BOMB)
            {
                return true;
            }
            return false;
        }

        public static bool isPersonal(int rule)
        {
            return rule == PERSONAL;
        }

        public static bool isGhostExpode(this int rule)
        {
            return rule == GHOST_EXPLODE;
        }

        public static bool isNotGamePlueTestModel(int rule)
        {
            // Accepts the same set of ids as isBioMode.
            if (isBioMode(rule))
            {
                return true;
            }
            return false;
        }

        public static bool isCrystalMoveModel(int rule)
        {
            // Accepts RECREATION_GROUP plus the five death rules.
            if ((rule == RECREATION_GROUP || isDeathRule(rule)))
            {
                return true;
            }
            return false;
        }

        public static bool isTurnBasedModel(int rule)
        {
            // Any match returns true, so the order has no effect and the result is the union of
            // the bio, explode and death ids.
            if (isBioMode(rule))
            {
                return true;
            }
            if (isExploade(rule))
            {
                return true;
            }
            if (isDeathRule(rule))
            {
                return true;
            }
            return false;
        }

        public static bool isBladeStronghold(int rule)
        {
            if (BLADE_STRONGHOLD == rule)
            {
                return true;
            }
            return false;
        }

        public static int getSuperModel(int rule)
        {
            // Collapses a rule to the base id of its family. Order matters here: explode is tested
            // before death, so DEATH_EXPLODE (13) and GHOST_EXPLODE (23) both return EXPLODE (2),
            // never DEATH_MATCH. An id in no family, such as BIGHEAD (19), comes back unchanged.
            if (isBioMode(rule))
            {
                return BIOCHEMICAL;
            }

            if (isExploade(rule))
            {
                return EXPLODE;
            }

            if (isDeathRule(rule))
            {
                return DEATH_MATCH;
            }
            return rule;
        }

        public static bool isCameraFrozenWhenDead(int rule)
        {
            // A negative test: these four ids return false, and every other id, unknown ones
            // included, returns true.
            if (DEATH_MATCH == rule || DEATH_EXPLODE == rule || BLADE == rule || TD == rule)
            {
                return false;
            }
            return true;
        }

        public static bool hitFriendModel(int rule)
        {
            // Accepts the same three ids as isBigHeadMode.
            if (BIGHEAD == rule || BIG_HEAD_KNIFE == rule || BIG_HEAD_SNIPER == rule)
            {
                return true;
            }
            return false;
        }     

        /// <summary>
        /// 是否机器人模式
        /// </summary>
        public static bool IsRobotMode(int rule)
        {
            return rule == RobotMode;
        }

        //是否爆破模式
        public static bool isExploadeMode(int rule)
        {
            if (rule == Rule.EXPLODE || rule == RECREATION_EXPLODE)
                return true;

            return false;
        }

        //是否赏金模式
        public static bool IsBountyMode(int rule)
        {
            return rule == Rule.BOUNTY_EXPLODE;
        }

        //是否绝地刀战模式
        public static bool isBladeMode(int rule)
        {
            if (rule == Rule.BLADE)
                return true;

            return false;
        }

        public static bool isBiochemicalMode(int rule)
        {
            if (rule == Rule.BIOCHEMICAL || rule == Rule.HEROCRAFT)
                return true;

            return false;
        }

        public static bool isGhost_ExplodeMode(int rule)
        {
            if (rule == Rule.GHOST_EXPLODE)
                return true;
            return false;
        }

        //是否死斗模式
        public static bool isDeath_MatchMode(int rule)
        {
            if (rule == Rule.DEATH_MATCH)
                return true;

            return false;
        }

        //是否死战模式
        public static bool isDeath_ExplodeMode(int rule)
        {
            if (rule == Rule.DEATH_EXPLODE)
                return true;
            return false;
        }

        //是否观战模式
        public static bool IsObserverMode(int rule)
        {
            // Covers six ids. IsEnterObserverMode below shares only EXPLODE and BOUNTY_EXPLODE
            // with it and adds MECHWARRIOR.
            return  (rule == Rule.EXPLODE || rule == Rule.DEATH_EXPLODE ||
                    rule == Rule.DEATH_MATCH || rule==Rule.BLADE || rule == Rule.GHOST_EXPLODE ||
            rule == Rule.BOUNTY_EXPLODE);
        }

        /// <summary>
        /// 是否进入死斗观战模式
        /// </summary>
        public static bool IsEnterObserverMode(int rule)
        {
            return ( rule == Rule.EXPLODE || rule ==  Rule.BOUNTY_EXPLODE||
                     rule == Rule.MECHWARRIOR);
        }

        /// <summary>
        /// 是否可用突击技能攻击模式
        /// </summary>
        public static bool canUseWeaponSpecialAttackType(int rule)
        {
            // Returns true for every id except PEEKABOO, unknown ones included.
            if (rule == Rule.PEEKABOO)
            {
                return false;
            }
            return true;
        }       
    }
}
