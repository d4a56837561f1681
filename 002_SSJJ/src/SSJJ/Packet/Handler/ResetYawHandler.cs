/*
 * Sets the user command yaw, and also the pitch when the packet marks it as present, then wraps
 * the yaw into the range -180 to 180.
 */
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
	public class ResetYawHandler : TcpPacketHandler
	{		
		public override void HandleTcpPacket (TcpPacket packet)
		{
			ResetYawData data = packet.GetAPCData ("ResetYawData") as ResetYawData;
			UserCmdManager.Instance.Yaw = data.Yaw;
			if (data.PitchSpecified)
				UserCmdManager.Instance.Pitch = data.Pitch;
			// Example: a yaw of 370 loses 360 once and becomes 10, and a yaw of -190 becomes 170.
			while (UserCmdManager.Instance.Yaw < -180)
				UserCmdManager.Instance.Yaw += 360;
			while (UserCmdManager.Instance.Yaw > 180)
				UserCmdManager.Instance.Yaw -= 360;
		}
	}
}
