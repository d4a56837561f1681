/*
 * Reads the SkillListData payload of a skill-list packet and takes its list of SkillData entries
 * into a local.
 */
using System.Collections.Generic;
using SSJJ.Data;
using SSJJ.Manager;


namespace SSJJ.Packet.Handler
{
    class ShowPlayerSkillListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            SkillListData playerSkillList = packet.GetAPCData("SkillListData") as SkillListData;
            List<SkillData> skillDatas = playerSkillList.Skill;
        }
    }
}
