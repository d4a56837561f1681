/*
 * Hands the skill addition data from the packet to the local player's playerSkillAdditional
 * through setPlayerSkillAdditional.
 */
using SSJJ.Manager;
using SSJJ.Model.Weapon;
using UnityEngine;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
	public class PlayerSkillAdditionalHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket(TcpPacket packet)
		{
			PlayerSkillAdditionalData data = packet.GetAPCData ("PlayerSkillAdditionalData") as PlayerSkillAdditionalData;
			MyPlayerManager.Instance.playerSkillAdditional.setPlayerSkillAdditional (data);
		}
	}
}
