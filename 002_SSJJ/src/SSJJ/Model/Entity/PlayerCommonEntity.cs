/*
 * Holds a reduced, shareable view of a player: name, ids, team, health, death, C4 and state flags,
 * view yaw and head enlargement. The entity classes fill it through their CreatePlayerCommonEntity
 * methods, and the getter hands out the name without a leading bracketed prefix.
 */
using System;

namespace SSJJ.Model.Entity
{
    public class PlayerCommonEntity
    {
        private string playerName;
        public string PlayerName
        {
            get
            {
                // A name that starts with '[' is split on both brackets, and the third piece is
                // returned. For example "[ABC]Name" gives "", "ABC", "Name", so "Name" comes back.
                // Null, empty, or a name with fewer than three pieces is returned unchanged.
                if (!string.IsNullOrEmpty(playerName) && playerName[0] == '[')
                {
                    string[] splitTemp = playerName.Split('[', ']');
                    if (splitTemp.Length > 2)
                    {
                        return splitTemp[2];
                    }
                }
                return playerName;
            }
            set
            {
                playerName = value;
            }
        }
		public long CharacterID = 0;
        public double ViewYaw = 0;
        public bool IsDead = false;
        public bool HasC4 = false;
		public string Career = "DUMMY";    
        public int HP;                                          // 生命值
        public bool IsFootstep = false;
        public bool OnLadder = false;
        public uint PlayerStateFlag = 0;        // 角色状态标志位
        public int ID = 0;
        public int TeamId = 0;                                  // 队伍ID(双方协定)
        public int Team;                                        // 阵营
        public float HeadEnlarge = 0;                           // 爆头编辑模式下的头部扩大倍数,SSJJ宠物系统下的宠物编辑模式下头部扩大倍数 [2013-11-26]
        public int MaxHP = 100;                                 // 最大生命值
    }
}
