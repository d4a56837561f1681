/*
 * Applies one skill-state update to a player's skill list in BattleGameManager's PlayerInfoList,
 * choosing to clear, remove or update from the payload's fields.
 */
using System;
using SSJJ.Data;
using SSJJ.Manager;
using common.net;
using SSJJ.Utility;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class SkillCdTimeHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            SkillInfoData skill_info_data = packet.GetAPCData("SkillInfoData") as SkillInfoData;
            // The packet names the player by Id, while the skill list is keyed by the cid that
            // PlayerInfoList maps that Id to.
            long cid = BattleGameManager.Instance.PlayerInfoList.getCidFromId(skill_info_data.Id);
            // Type -1 clears every skill of the player, and Remove is then not looked at.
            if (skill_info_data.Type == -1)
            {
                BattleGameManager.Instance.PlayerInfoList.clearAllSkill(cid);
            }
            else
            {
                if (skill_info_data.Remove)
                {
                    BattleGameManager.Instance.PlayerInfoList.removeSkill(cid, skill_info_data);
                }
                else
                {
                    BattleGameManager.Instance.PlayerInfoList.updateSkill(cid, skill_info_data);
                }
            }
        }
    }
}
