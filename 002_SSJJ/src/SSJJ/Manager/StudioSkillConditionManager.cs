/*
 * Builds and queries per-level learning conditions for skill-tree skills.
 * UpdateStudioSkillCondition turns one SkillTreeData into entries keyed "name/level", plus an
 * extra entry past the last level marked as maximum. GetShowSkill reads an entry back.
 * canStudioSkillType combines an entry with the local player's level and money from
 * BattleGameManager and the learned passive skills from PassiveSkillManager into a bit mask, using
 * the fixed slot tables to find each slot's prerequisite slots.
 */
using SSJJ.Data;
using SSJJ.Model;
using SSJJ.Model.Entity;
using System;
using System.Collections.Generic;

namespace SSJJ.Manager
{
    class StudioSkillConditionManager
    {
        /// <summary>
        /// Created lazily on first Instance access; the constructor also assigns it.
        /// </summary>
        private static StudioSkillConditionManager instance = null;
        private Dictionary<string, StudioSkillCondition> studioSkillConditionDic;

        private StudioSkillConditionManager()
        {
            instance = this;
            studioSkillConditionDic = new Dictionary<string, StudioSkillCondition>();
        }

        public static StudioSkillConditionManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new StudioSkillConditionManager();
                return instance;
            }
        }

        public Dictionary<string, StudioSkillCondition> StudioSkillConditionDic
        {
            get
            {
                return this.studioSkillConditionDic;
            }
        }
        /// <summary>
        /// 主路数
        /// </summary>
        public int SpecializationType = 0;

        /// <summary>
        /// For a skill with N entries in PlayerLv, keys name/0 to name/N-1 get that level
        /// requirement, the shared gold cost and up to two parents that each require level 3, and
        /// key name/N becomes the max-level entry with no cost. E.g. PlayerLv [5,10] fills name/0
        /// and name/1 and marks name/2 as maximum. Existing entries are updated in place, so
        /// repeating the call overwrites them instead of adding duplicates.
        /// </summary>
        public void UpdateStudioSkillCondition(SkillTreeData skill)
        {
            StudioSkillCondition studioSkillCondition;
            string st = skill.SkillName;
            int i = 0;
            string dicName = "";
            for (i = 0; i < skill.PlayerLv.Count; i++)
            {
                dicName = skill.SkillName + "/" + i.ToString();
                if (!studioSkillConditionDic.ContainsKey(dicName))
                {
                    studioSkillCondition = new StudioSkillCondition();
                    studioSkillConditionDic.Add(dicName, studioSkillCondition);
                }

                studioSkillCondition = studioSkillConditionDic[dicName];
                studioSkillCondition.studioLv = skill.PlayerLv[i];
                studioSkillCondition.studioMoney = skill.Gold;
                if (skill.Parent.Count >= 1)
                {
                    studioSkillCondition.studioSkillName1 = skill.Parent[0];
                    studioSkillCondition.studioSkillLv1 = 3;
                }
                if (skill.Parent.Count >= 2)
                {
                    studioSkillCondition.studioSkillName2 = skill.Parent[1];
                    studioSkillCondition.studioSkillLv2 = 3;
                }

                studioSkillCondition.isMaxSkillLv = false;

            }
            // i equals PlayerLv.Count here, one past the last learnable level.
            dicName = skill.SkillName + "/" + i.ToString();
            if (!studioSkillConditionDic.ContainsKey(dicName))
            {
                studioSkillCondition = new StudioSkillCondition();
                studioSkillConditionDic.Add(dicName, studioSkillCondition);
            }
            studioSkillCondition = studioSkillConditionDic[dicName];
            studioSkillCondition.studioLv = 0;
            studioSkillCondition.studioMoney = 0;
            studioSkillCondition.isMaxSkillLv = true;


        }

        /// <summary>
        /// Uses the dictionary indexer, so a name/level pair that was never registered throws
        /// KeyNotFoundException.
        /// </summary>
        public StudioSkillCondition GetShowSkill(String skillName, int skillLv)
        {
            return studioSkillConditionDic[skillName + "/" + skillLv.ToString()];
        }

        /**
         * {
         * [2:0]	[3:2]	[4:2] 
         * [5:3] 	[6:5]	[7:5]
         * 
         * }
         * **/

        private int GetFrontSkill1Index(int i)
        {
            // Slots outside 2 to 7 have no first prerequisite and get -1.
            if (i == 2)
                return 0;
            if (i == 3)
                return 2;
            if (i == 4)
                return 2;
            if (i == 5)
                return 3;
            if (i == 6)
                return 5;
            if (i == 7)
                return 5;
            return -1;
        }

        private int GetFrontSkill2Index(int i)
        {
            // Only slots 2 and 5 have a second prerequisite.
            if (i == 2)
                return 1;
            if (i == 5)
                return 4;
            return -1;
        }

        /*
         * 4-金币不足
         * 16-满级
         * 8 - 可以学习
         * 1 - 学习等级不足 
         **/

        public int canStudioSkillType(string skillName, int skillLv, string skillIndex)
        {
            // skillIndex must be a numeric slot string, since Int32.Parse throws otherwise. Flags
            // are ORed together, e.g. too low a level and too little gold give 1 | 4 = 5.
            int i = Int32.Parse(skillIndex);
            int frontSkill1Index = GetFrontSkill1Index(i);
            int frontSkill2Index = GetFrontSkill2Index(i);
            int conditionType = 0;

            string dicName = skillName + "/" + skillLv.ToString();
            StudioSkillCondition studioSkillCondition = null;
            studioSkillConditionDic.TryGetValue(dicName, out studioSkillCondition);

            // A missing entry sets bit 32, and the checks below still run against a freshly
            // created condition object.
            if (studioSkillCondition == null)
            {
                studioSkillCondition = new StudioSkillCondition();
                conditionType = conditionType | 32;
            }
            PlayerEntity MyEntity = MyPlayerManager.Instance.MyEntity;

            PassiveSkillManager passiveSkillManager = PassiveSkillManager.Instance;
            Dictionary<string, PassiveSkill> passiveSkillDic = passiveSkillManager.PassiveSkillDic;

            if (studioSkillCondition.studioLv > BattleGameManager.Instance.PlayerInfoList.getLv(MyEntity.CharacterID))
            {
                conditionType = conditionType | 1;
            }
            if (studioSkillCondition.studioMoney > BattleGameManager.Instance.PlayerInfoList.getMoney(MyEntity.CharacterID))
            {
                conditionType = conditionType | 4;
            }

            if (studioSkillCondition.isMaxSkillLv == true)
            {
                conditionType = conditionType | 16;
            }

            // Starts true and is cleared when the condition names no parent at all, or when a
            // parent slot's passive skill has reached the required level; bit 8 is set only if it
            // stays true. A parent slot with no entry in the passive skill table leaves it
            // unchanged.
            bool skill_1_can_study = true;
            PassiveSkill passiveSkill = null;
            /*
             * 先判断是否学习了前置技能
             * **/
            if (string.IsNullOrEmpty(studioSkillCondition.studioSkillName1) && string.IsNullOrEmpty(studioSkillCondition.studioSkillName2))
            {
                skill_1_can_study = false;
            }
            else
            {
                if (!string.IsNullOrEmpty(studioSkillCondition.studioSkillName1))
                {
                    // The passive skill table is keyed by slot index as a string, so an index of
                    // -1 is looked up as the key "-1".
                    if (passiveSkillDic.ContainsKey(frontSkill1Index.ToString()))
                    {
                        passiveSkill = passiveSkillDic[frontSkill1Index.ToString()];
                        if (passiveSkill.skillLV >= studioSkillCondition.studioSkillLv1)
                        {
                            skill_1_can_study = false;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(studioSkillCondition.studioSkillName2))
                {
                    if (passiveSkillDic.ContainsKey(frontSkill2Index.ToString()))
                    {
                        passiveSkill = passiveSkillDic[frontSkill2Index.ToString()];
                        if (passiveSkill.skillLV >= studioSkillCondition.studioSkillLv2)
                        {
                            skill_1_can_study = false;
                        }
                    }
                }
            }

            if (skill_1_can_study)
            {
                conditionType = conditionType | 8;
            }

            return conditionType;
        }
    }
}
