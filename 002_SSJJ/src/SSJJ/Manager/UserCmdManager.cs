/*
 * Keeps the local player's input commands and encodes them for sending. SaveUserCmd numbers each
 * command, stores its camera angles and buttons, and appends it to a 64-entry history and a
 * 5-entry send window, dropping the oldest entry when full. GetUserCmdBytes writes a header, then
 * the first command of the send window in full. Each later command is written only as the fields
 * that differ from the command before it, behind a flag byte. DropUserCmd updates angles and
 * buttons without storing anything, and Reset empties both lists and the state.
 */
using System.Collections.Generic;
using SSJJ.Model;
using SSJJ.Utility;

namespace SSJJ.Manager
{
    public class UserCmdManager
    {
        public const int MaxCmdSize = 64;
        /// <summary>
        /// Caps the send window, so each packet carries at most the five most recent saved
        /// commands.
        /// </summary>
        public const int MaxSendCmdSize = 5;
        public IList<UserCmd> CmdList = new List<UserCmd>();
        public IList<UserCmd> SendCmdList = new List<UserCmd>();

        /// <summary>
        /// 命令ID计数器
        /// </summary>
        private int cmdCounter = 1;

        /// <summary>
        /// Degrees taken from the command's hundredths value, e.g. CameraYaw 9050 gives 90.5.
        /// </summary>
        public double Yaw = 0;
        public double Pitch = 0;
        public int Buttons = 0;

        private static UserCmdManager instance = new UserCmdManager();

        public static UserCmdManager Instance
        {
            get { return instance; }
        }

        private UserCmdManager()
        {
        }

        public double UnityYaw
        {
            get
            {
                // The converted angle is wrapped into [-180, 180], e.g. 270 becomes -90; the
                // setter wraps the stored Yaw the same way.
                double yaw = TransformUtility.SSJJYawToUnityYaw(this.Yaw);

                while (yaw > 180)
                {
                    yaw -= 360;
                }

                while (yaw < -180)
                {
                    yaw += 360;
                }

                return yaw;
            }
            set
            {
                Yaw = TransformUtility.UnityYawToSSJJYaw(value);

                while (Yaw > 180)
                {
                    Yaw -= 360;
                }

                while (Yaw < -180)
                {
                    Yaw += 360;
                }
            }
        }

        public double UnityPitch
        {
            // Unlike yaw, pitch is converted in both directions without any wrapping.
            get { return TransformUtility.SSJJPitchToUnityPitch(Pitch); }
            set { Pitch = TransformUtility.UnityPitchToSSJJPitch(value); }
        }

        public UserCmd LastUserCmd
        {
            get
            {
                if (CmdList.Count == 0)
                    return null;

                // The newest command, because SaveUserCmd appends at the end.
                return CmdList[CmdList.Count - 1];
            }
        }

        /// <summary>
        /// Linear search over the history; returns null once a sequence has been trimmed out of the
        /// 64 kept entries.
        /// </summary>
        public UserCmd GetUserCmd(int seq)
        {
            foreach (UserCmd cmd in CmdList)
            {
                if (cmd.Seq == seq)
                    return cmd;
            }

            return null;
        }

        /// <summary>
        /// The returned command has no Seq yet; only SaveUserCmd assigns one.
        /// </summary>
        public UserCmd NewCmd()
        {
            UserCmd cmd = new UserCmd();
            return cmd;
        }

        /// <summary>
        /// 设置当前命令状态，不用保存。
        /// </summary>
        /// <param name="cmd"></param>
        public void DropUserCmd(UserCmd cmd)
        {
            Yaw = cmd.CameraYaw / 100.0;
            Pitch = cmd.CameraPitch / 100.0;
            Buttons = cmd.Buttons;
        }

        public void SaveUserCmd(UserCmd cmd)
        {
            // The sequence is assigned before storing, so the history and the send window share
            // the same numbering.
            cmd.Seq = cmdCounter++;
            Yaw = cmd.CameraYaw / 100.0;
            Pitch = cmd.CameraPitch / 100.0;
            Buttons = cmd.Buttons;

            if (CmdList.Count >= MaxCmdSize)
                CmdList.RemoveAt(0);
            CmdList.Add(cmd);

            if (SendCmdList.Count >= MaxSendCmdSize)
                SendCmdList.RemoveAt(0);
            SendCmdList.Add(cmd);
        }

        public void Reset()
        {
            CmdList.Clear();
            SendCmdList.Clear();
            // The counter starts at 1 on construction, but after Reset the next saved command gets
            // Seq 0.
            cmdCounter = 0;
            Yaw = 0;
            Pitch = 0;
            Buttons = 0;
        }

        /// <summary>
        /// 获取用户命令的二进制数据
        /// </summary>
        /// <returns></returns>
        public byte[] GetUserCmdBytes()
        {
            if (SendCmdList.Count == 0)
                return new byte[0];

            UserCmd firstCmd = SendCmdList[0];
            BinaryDataWriter writer = new BinaryDataWriter();

            int snapshotLatency = SnapshotManager.Instance.ReceiveSnapshotLatency;
            // Clamped to fit one byte: a latency of 300 is sent as 255.
            if (snapshotLatency > 255)
                snapshotLatency = 255;
            writer.WriteByte((byte)(snapshotLatency));

            writer.WriteInt(firstCmd.Seq);
            writer.WriteInt(firstCmd.ClientTime);
            writer.WriteInt(firstCmd.RenderTime);
            writer.WriteInt(SnapshotManager.Instance.LatestSnapshotSeqID);

            int firstCmdHeader = 0;
            // The first command always sets every flag and sends RenderTime as a full int, so the
            // receiver has a complete base state for the deltas that follow.
            firstCmdHeader = UserCmd.CHDR_INTERVAL | UserCmd.CHDR_MOVE | UserCmd.CHDR_BUTTONS | UserCmd.CHDR_WEAPON | UserCmd.CHDR_YAW | UserCmd.CHDR_PITCH | UserCmd.CHDR_RENDERTIME_INT;
            writer.WriteByte((byte)(firstCmdHeader));

            writer.WriteByte((byte)firstCmd.FrameInterval);
            int forwardMove = (int)firstCmd.MoveForward;
            int rightMove = (int)firstCmd.MoveRight;
            writer.WriteByte((byte)forwardMove);
            writer.WriteByte((byte)rightMove);
            writer.WriteShort((short)firstCmd.Buttons);

            int weaponByte = 0;//Weapon占3位，背包Id占3位
            // BagId goes in the bits above Weapon's low 3 bits, e.g. BagId 2 and Weapon 3 give
            // (2<<3)|3 = 19.
            weaponByte |= firstCmd.BagId;
            weaponByte <<= 3;
            weaponByte |= firstCmd.Weapon;
            writer.WriteByte((byte)weaponByte);

            // Angles are sent as the raw hundredths values truncated to 16 bits.
            writer.WriteShort((short)firstCmd.CameraYaw);
            writer.WriteShort((short)firstCmd.CameraPitch);

            UserCmd lastCmd = firstCmd;

            UserCmd nextCmd = null;
            int headerPos = 0;
            int headerByteCounter = 1;
            for (; headerByteCounter < SendCmdList.Count; headerByteCounter++)
            {
                int cmdHeader = 0;
                nextCmd = SendCmdList[headerByteCounter];

                // The position of the reserved header byte is remembered so it can be overwritten
                // once the flags for this command are known.
                headerPos = writer.Position;
                writer.WriteByte((byte)cmdHeader);//写一个空位置,后续用来记录命令头

                if (nextCmd.FrameInterval != lastCmd.FrameInterval)
                {
                    cmdHeader |= UserCmd.CHDR_INTERVAL;
                    writer.WriteByte((byte)nextCmd.FrameInterval);
                }

                if (nextCmd.MoveForward != lastCmd.MoveForward || nextCmd.MoveRight != lastCmd.MoveRight)
                {
                    cmdHeader |= UserCmd.CHDR_MOVE;
                    forwardMove = (int)nextCmd.MoveForward;
                    rightMove = (int)nextCmd.MoveRight;
                    writer.WriteByte((byte)forwardMove);
                    writer.WriteByte((byte)rightMove);
                }

                if (nextCmd.Buttons != lastCmd.Buttons)
                {
                    cmdHeader |= UserCmd.CHDR_BUTTONS;
                    writer.WriteShort((short)nextCmd.Buttons);
                }

                if ((nextCmd.Weapon != lastCmd.Weapon) || (nextCmd.BagId != lastCmd.BagId))
                {
                    cmdHeader |= UserCmd.CHDR_WEAPON;

                    weaponByte = 0;//Weapon占3位，背包Id占3位
                    weaponByte |= nextCmd.BagId;
                    weaponByte <<= 3;
                    weaponByte |= nextCmd.Weapon;
                    writer.WriteByte((byte)weaponByte);
                }

                if (nextCmd.CameraYaw != lastCmd.CameraYaw)
                {
                    cmdHeader |= UserCmd.CHDR_YAW;
                    writer.WriteShort((short)nextCmd.CameraYaw);
                }

                if (nextCmd.CameraPitch != lastCmd.CameraPitch)
                {
                    cmdHeader |= UserCmd.CHDR_PITCH;
                    writer.WriteShort((short)nextCmd.CameraPitch);
                }

                // RenderTime is omitted when it advances by exactly FrameInterval; e.g. last 1000,
                // interval 16: 1016 sends nothing, 1050 sends one signed byte (50), and 1300 sends
                // a 4-byte int.
                if (nextCmd.RenderTime == (lastCmd.RenderTime + nextCmd.FrameInterval))
                {
                    //renderTime = RenderTime(+与frameInterval和) + frameInterval(默认不传)
                }
                else if (System.Math.Abs(nextCmd.RenderTime - lastCmd.RenderTime) <= 127)
                {
                    //renderTime - RenderTime(+)
                    cmdHeader |= UserCmd.CHDR_RENDERTIME_BYTE;
                    writer.WriteByte((byte)(nextCmd.RenderTime - lastCmd.RenderTime));
                }
                else
                {                    
                    //renderTime 直接传4个字节
                    cmdHeader |= UserCmd.CHDR_RENDERTIME_INT;
                    writer.WriteInt(nextCmd.RenderTime);
                }

                // Each command is compared with the one just before it, not with the first, so the
                // receiver must decode the entries in order.
                lastCmd = nextCmd;

                // The writer jumps back to patch the flag byte and then returns to the end, so the
                // following data is not overwritten.
                int posNow = writer.Position;
                writer.Position = headerPos;
                writer.WriteByte((byte)cmdHeader);
                writer.Position = posNow;
            }

            byte[] bytes = writer.GetBytes();
            writer.Close();
            return bytes;
        }
    }
}
