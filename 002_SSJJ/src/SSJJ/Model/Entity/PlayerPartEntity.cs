/*
 * Holds a lighter player snapshot: position, name, career, health, team, C4, character id, state
 * flags, death, ladder and footstep flags, and view yaw. CreatePlayerPartEntity builds one from
 * PlayerPartEntityData on top of a copy of a base entity, applying only the fields whose Specified
 * flag is set. CreateCopy allocates with new and does not use a pool. Clone copies the entity and
 * then fills a PlayerCommonEntity from it.
 */
using System;
using SSJJ.Utility;
using SSJJ.Data;

namespace SSJJ.Model.Entity
{
    public class PlayerPartEntity : Entity
    {
        public string PlayerName = "";                          // 玩家名称
        public string Career = "DUMMY";                         // 玩家职业
        public bool IsFootstep = false;
        public bool OnLadder = false;



        public int HP;                                          // 生命值
        public int Team;                                        // 阵营
        public bool HasC4 = false;                              // 是否携带了C4 [2013-09-23]
        public int TeamId = 0;                                  // 队伍ID(双方协定)

        public long CharacterID = 0;
        public float ViewYaw = 0;
        public uint PlayerStateFlag = 0;        // 角色状态标志位
        public bool IsDead = false;

        public PlayerCommonEntity commonEntity = null; //玩家的公共实体

        /// <summary>
        /// 直接拷贝角色类
        /// </summary>
        /// <param name="b">被拷贝的角色类</param>
        public void Copy(PlayerPartEntity b)
        {
            if (b == null) return;

            Copy(b as Entity); 	//调用entity的拷贝函数
            
            // Position is assigned again after the base copy, so these three always hold b's
            // values whatever Entity.Copy does with them.
            X = b.X;
            Y = b.Y;
            Z = b.Z;

            PlayerName = b.PlayerName;
            Career = b.Career;
            HP = b.HP;
            Team = b.Team;
            HasC4 = b.HasC4;
            TeamId = b.TeamId;

            CharacterID = b.CharacterID;
            PlayerStateFlag = b.PlayerStateFlag;
            IsDead = b.IsDead;
            OnLadder = b.OnLadder;
            IsFootstep = b.IsFootstep;
            ViewYaw = b.ViewYaw;
        }

        public static PlayerPartEntity CreateCopy(PlayerPartEntity b)
        {
            // A null source returns a fresh entity with field defaults.
            PlayerPartEntity a = new PlayerPartEntity();

            if (b == null) return a;

            a.Copy(b);

            return a;
        }

        /// <summary>
        /// 设置创建角色实体
        /// </summary>
        /// <param name="d">玩家实体数据</param>
        /// <param name="basePlayer">底板角色实体</param>
        /// <returns>创建好的玩家实体</returns>
        public static PlayerPartEntity CreatePlayerPartEntity(PlayerPartEntityData d, PlayerPartEntity basePlayer)
        {
            PlayerPartEntity player;

            // With a base, fields not flagged as specified keep the base's values; without one,
            // they keep the defaults.
            if (basePlayer != null)
                player = CreateCopy(basePlayer);
            else
                player = new PlayerPartEntity();

            // ID is always set from the data, and EType is fixed at 2 whatever the message holds.
            player.ID = d.Id;
            player.EType = 2;
            if (d.XSpecified)
                player.X = d.X;
            if (d.YSpecified)
                player.Y = d.Y;
            if (d.ZSpecified)
                player.Z = d.Z;
            if (d.PlayerNameSpecified)
                player.PlayerName = d.PlayerName;
            if (d.HasC4Specified)
                player.HasC4 = d.HasC4;
            if (d.CareerSpecified)
                player.Career = d.Career;
            if (d.HpSpecified)
                player.HP = d.Hp;
            if (d.TeamSpecified)
                player.Team = d.Team;
         
            if (d.TeamIdSpecified)
                player.TeamId = d.TeamId;

            // Unlike PlayerEntity.CreatePlayerEntity, this does not register the id pair with
            // PlayerInfoList.
            if (d.CharacterIdSpecified)
                player.CharacterID = d.CharacterId;

            if (d.PlayerStateFlagSpecified)
                player.PlayerStateFlag = (uint)d.PlayerStateFlag;

            if (d.IsDeadSpecified)
                player.IsDead = d.IsDead;

            if (d.OnLadderSpecified)
                player.OnLadder = d.OnLadder;

            if (d.IsFootstepSpecified)
                player.IsFootstep = d.IsFootstep;

            if (d.ViewYawSpecified)
                player.ViewYaw = d.ViewYaw;
            return player;
        }

        public override Object Clone()
        {
            PlayerPartEntity player = PlayerPartEntity.CreateCopy(this);
            // The common entity is built on the copy, so the clone carries a filled commonEntity
            // and the source's own commonEntity is not shared.
            player.CreatePlayerCommonEntity();
            return player;
        }

        /// <summary>
        /// The float ViewYaw widens to double. IsFootstep and OnLadder are not passed on.
        /// HeadEnlarge and MaxHP keep the common entity's previous values, or 0 and 100 on first
        /// creation.
        /// </summary>
        public void CreatePlayerCommonEntity()
        {
            if (commonEntity == null)
                commonEntity = new PlayerCommonEntity();
            commonEntity.PlayerName = PlayerName;
            commonEntity.CharacterID = CharacterID;
            commonEntity.ID = ID;
            commonEntity.HasC4 = HasC4;
            commonEntity.Career = Career;
            commonEntity.HP = HP;
            commonEntity.IsDead = IsDead;
            commonEntity.PlayerStateFlag = PlayerStateFlag;
            commonEntity.Team = Team;
            commonEntity.TeamId = TeamId;
            commonEntity.ViewYaw = ViewYaw;
        }
    }
    

}
