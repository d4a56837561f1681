/*
 * Holds the player's passive skills in one lazily created shared instance, rebuilt either from a
 * skill-tree config list or from a server skill list. Each update clears the dictionary first, so
 * it only reflects the latest call.
 */
using UnityEngine;
using System.Collections.Generic;
using SSJJ.Model;
using SSJJ.Data;
using SSJJ.Util;

namespace SSJJ.Manager
{
    class PassiveSkillManager
    {
        private static PassiveSkillManager instance = null;
        private PassiveSkillManager() { instance = this; passiveSkillDic = new Dictionary<string, PassiveSkill>(); }

        public static PassiveSkillManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new PassiveSkillManager();

                return instance;
            }
        }

        //玩家的被动技能
        private Dictionary<string, PassiveSkill> passiveSkillDic;
        public Dictionary<string, PassiveSkill> PassiveSkillDic
        {
            get { return passiveSkillDic; }
        }

        //职业的识别标志
        public int SpecializationType = 0;

        //从配表中更新被动技能
        public void UpdatePassiveSkillTree(SkillTreeListData skill, int specializationType)
        {
            //清除旧的技能库
            PassiveSkillDic.Clear();

            int skillsCount = skill.List.Count;

            for (int i = 0; i < skillsCount; i++)
            {
                PassiveSkill _skill = new PassiveSkill();
                _skill.skillName = skill.List[i].SkillName;
                _skill.skillLV = skill.List[i].SkillLv;

                // Keys are the list positions as strings, such as "0" and "1", unlike
                // UpdatePassiveSkill, which keys by skill name.
                PassiveSkillDic.Add(i.ToString(), _skill);
            }

            //职业的识别标志
            SpecializationType = specializationType;
        }

        //从服务器返回信息中更新被动技能
        public void UpdatePassiveSkill(SkillListData skillListData)
        {
            //清除旧的技能库
            PassiveSkillDic.Clear();

            int skillCount = skillListData.Skill.Count;

            for (int i = 0; i < skillCount; i++)
            { 
                PassiveSkill _skill = new PassiveSkill();
                _skill.skillName = skillListData.Skill[i].SkillName;
                _skill.skillLV = skillListData.Skill[i].Lv;

                // Because entries are keyed by skill name, two skills with the same name make Add
                // throw ArgumentException partway through, leaving only the earlier skills in the
                // dictionary; SpecializationType is not changed by this method.
                PassiveSkillDic.Add(_skill.skillName, _skill);
            }

        }

    }


}
