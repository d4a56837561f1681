/*
 * Rebuilds the skill tree from a full SkillTreeListData packet: it stores the specialization type,
 * empties both managers' dictionaries, refills them from the packet and then raises
 * UpdateSkillTree.
 */
using System;
using System.Collections.Generic;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Utility;


namespace SSJJ.Packet.Handler
{
    class SkillTreeListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            SkillTreeListData skill_tree_list_data = packet.GetAPCData("SkillTreeListData") as SkillTreeListData;
            StudioSkillConditionManager studio_skill_manage = StudioSkillConditionManager.Instance;
            PassiveSkillManager passive_skill_manager = PassiveSkillManager.Instance;
            studio_skill_manage.SpecializationType = skill_tree_list_data.Type;
            // Both dictionaries are cleared before refilling so entries missing from this packet
            // do not survive from the previous tree.
            studio_skill_manage.StudioSkillConditionDic.Clear();
            passive_skill_manager.PassiveSkillDic.Clear();
            for (int i = 0; i < skill_tree_list_data.List.Count; i++)
            {
                studio_skill_manage.UpdateStudioSkillCondition(skill_tree_list_data.List[i]);
            }
            passive_skill_manager.UpdatePassiveSkillTree(skill_tree_list_data, skill_tree_list_data.Type);
            // Raised last, so listeners read the refilled dictionaries.
            EventManager.Instance.RaiseEvent("UpdateSkillTree", null);
        }
    }
}
