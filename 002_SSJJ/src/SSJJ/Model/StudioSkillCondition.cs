/*
 * Result codes and inputs for deciding whether a skill can be researched. Each refusal code is a
 * separate bit, so several can be OR'd into one result, and 0 means allowed. The fields hold the
 * level, GP cost and two prerequisite skills with their levels.
 */
namespace SSJJ.Model
{
    class StudioSkillCondition
    {
        public const int CANSTUDIOSKIL = 0;
        public const int CANNOTSTUDIOSKILL_LV = 1;
        public const int CANNOTSTUDIOSKILL_MONEY = 1 << 2;
        public const int CANNOTSTUDIOSKILL_FRONTSKILL = 1 << 3;
        public const int CANNOTSTUDIOSKILL_MAXLV = 1 << 4;
        public const int CANNOTSTUDIOSKILL_NODATA = 1 << 5;

        public bool isMaxSkillLv = false;//技能等级是否已达到最高 true:最高 false:不是最高
        public int studioLv = 0; //研究室等级
        public int studioMoney = 0;//研究技能所需GP
        public string studioSkillName1 = null;//前置技能1
        public int studioSkillLv1 = 0;//前置技能1等级
        public string studioSkillName2 = null; //前置技能2
        public int studioSkillLv2 = 0;//前置技能2等级
    }
}
