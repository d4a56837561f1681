/*
 * Part of UserCmd holding one input command: sequence number, timing fields, buttons, weapon,
 * camera angles, two movement axes, the Q button and a bag id. Equals compares only buttons,
 * weapon, yaw, pitch, both move axes, QButton and BagId, so commands that differ only in Seq,
 * timing or RandomSeed count as equal.
 */
using SSJJ.Model.Constants;
using UnityEngine;

namespace SSJJ.Model
{
	public partial class UserCmd
	{
		 
		public float NormalizedMoveForward
		{/* 获取前后移动分量 */
			get
			{
				// Multiplies MoveForward by 1014/4/100, which is 2.535, so a MoveForward of 4
				// yields 10.14 and -1 yields -2.535.
				return 1014 * MoveForward / 4f / 100;
			}
		}

		 
		public float NormalizedMoveRight
		{/* 获取左右移动分量 */
			get
			{
				return 1014 * MoveRight / 4f / 100;
			}
		}

		public override bool Equals(object obj)
		{
			UserCmd cmd = obj as UserCmd;
			if (cmd == null)
			{
				return false;
			}
			if (this.Buttons != cmd.Buttons)
			{
				return false;
			}
			if (this.Weapon != cmd.Weapon)
			{
				return false;
			}
			if (this.CameraYaw != cmd.CameraYaw)
			{
				return false;
			}
			if (this.CameraPitch != cmd.CameraPitch)
			{
				return false;
			}
			if (this.MoveForward != cmd.MoveForward)
			{
				return false;
			}
			if (this.MoveRight != cmd.MoveRight)
			{
				return false;
			}
			if (this.QButton != cmd.QButton)
			{
				return false;
			}
			if (this.BagId != cmd.BagId)
			{
				return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return "Seq : " + this.Seq;
		}

		public int Seq = 0;

        /*  以下为需要在连续帧的网络传输字段 */
        public int FrameInterval = 0; 

        public int ClientTime = 0;
        public int RenderTime = 0; 
        public int Buttons = 0;
		public int Weapon = 0;
        public double CameraYaw = 0;
        public double CameraPitch = 0;
        public int RandomSeed = 0;
    
		public float MoveForward = 0;
		public float MoveRight = 0;
        public bool QButton = false;       
        public int BagId = 0;       
    }
}
