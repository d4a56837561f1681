/*
 * Holds the full state of one player in a battle: identity, view and punch angles, animation
 * timers, health, movement and equipment flags. CreatePlayerEntity builds an entity from a
 * PlayerEntityData message on top of a copy of a base entity, applying only the fields whose
 * Specified flag is set. Copy and CopyFromNet move state between entities, with CopyFromNet
 * covering a smaller set of fields. CreateCopy and Clone draw instances from the static Pool, and
 * Reset returns them when Snapshot.usePoolObject is on. The Unity* properties swap Y and Z to
 * convert between the game's axes and Unity's, and getMaxSpeed combines the weapon's speed with
 * state flags and skill bonuses.
 */
using System;
using SSJJ.Model.Weapon;
using SSJJ.Utility;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Data;

namespace SSJJ.Model.Entity
{
    /// <summary>
    /// <para>玩家实体，角色静态信息由PlayerCommonEntity提供</para>
    /// </summary>
    public partial class PlayerEntity : Entity
    {
        /// <summary>
        /// Stored exactly as received; only PlayerCommonEntity's getter strips a leading bracketed
        /// prefix, so this field may still carry it.
        /// </summary>
        public string PlayerName = "";                          // 玩家名称
        public string Career = "DUMMY";                         // 玩家职业
        public int CurrentWeapon = 0;                           // 当前武器索引
        public int CurrentWeaponIndex = 0;                      // for Client  4 career skill_ability 
        public string CurrentWeaponName = "DUMMY";              // 当前武器名
        public string CurrentHandName = "man";                  // 当前手型[man|womman]
        /// <summary>
        /// ResetFov puts this back to 90, but Reset on a pooled entity sets it to 0.
        /// </summary>
        public int Fov = 90;                                    // 视角
        /// <summary>
        /// Copy carries this value over, while CopyFromNet and CreatePlayerEntity never write it,
        /// so after those calls it keeps the receiver's or base entity's value.
        /// </summary>
        public int DelayFov = 90;										//延迟移动鼠标的fov
        public int LastFov = 90;                                // 前次检测视角
        public bool ResumeZoom = false;                         // 是否回复缩放

        /// <summary>
        /// Written only by Copy and Reset here; getMaxSpeed computes its own value and does not
        /// store it in this field.
        /// </summary>
        public int MaxSpeed = 600;                              // 最大速度

        /// <summary>
        /// Only the UnityViewYaw setter keeps this within [-180, 180]; direct assignment, Copy and
        /// CreatePlayerEntity store whatever they are given.
        /// </summary>
        public double ViewYaw = 0;                              // 视野方向 (水平),SSJJ-Yaw
        public double ViewPitch = 0;                            // 视野方向 (垂直),SSJJ-Pitch
        public double MoveYaw = 0;                              // 运动方向 (水平)

        public int ClientTime = 0;                              // 本地计数器
        public int RenderTime = 0;                              // 渲染时间

        public double PunchYaw = 0;                             // 震动视野 (水平),SSJJ-Yaw
        public double PunchPitch = 0;                           // 震动视野 (垂直),SSJJ-Pitch
        public double PunchRoll = 0;                            // 震动视野 (滚转)

        /// <summary>
        /// 腿部动作类型
        /// </summary>
        public int LegsAnim;
        /// <summary>
        /// 身体动作类型
        /// </summary>
        public int TorsoAnim;
        /// <summary>
        /// 视野中的动作类型
        /// </summary>
        public int ViewAnim;
        /// <summary>
        /// 左手视野中的动作类型
        /// </summary>
        public int LeftViewAnim;
        /// <summary>
        /// 腿部动作事件计时器
        /// </summary>
        public float LegsAnimationTimer;
        /// <summary>
        /// 身体动作事件计时器
        /// </summary>
        public float TorsoAnimationTimer;
        /// <summary>
        /// 视野动作事件计时器
        /// </summary>
        float _ViewAnimationTimer;
        /// <summary>
        /// A plain wrapper with no extra logic; every copy, reset and creation path here assigns it
        /// like a field.
        /// </summary>
        public float ViewAnimationTimer
        {
            set
            {
                _ViewAnimationTimer = value;
            }
            get
            {
                return _ViewAnimationTimer;
            }
        }
        /// <summary>
        /// 左手视野动作事件计时器
        /// </summary>
        public float LeftViewAnimationTimer;

        /// <summary>
        /// 玩家消失时间,非DEAD或SPECTATOR状态下生效
        /// </summary>
        public int DecayTime;

        /// <summary>
        /// Spelled differently from the data field; CreatePlayerEntity fills it from d.CmdSequence.
        /// </summary>
        public int CmdSquence;                                  // 指令序号

        public bool Moving;                                     // 是否被运动状态
        public bool IsDead;                                     // 是否已经死亡
        public bool isBrith;

        public int DeadTimer;

        //---------
        public int EventSequence;                               // 事件序号
        /// <summary>
        /// Copy gives the receiver its own cloned array and CreatePlayerEntity stores a separate
        /// array, while CopyFromNet leaves this untouched; Reset sets it to null.
        /// </summary>
        public int[] Events;                                    // 事件集合

        /// <summary>
        /// Compared exactly in ComparisonPredicate (errorType 4) and passed on to
        /// PlayerCommonEntity.
        /// </summary>
        public int HP;                                          // 生命值
        public int MaxHP;                                       // 最大生命值

        public int Team;                                        // 阵营
        public bool BeingHit = false;                           // 是否被攻击
        public int BeingHitTime = 0;                            // 被攻击时间计时器

        public bool OnGround = false;                           // 在地面上

        /// <summary>
        /// Allocated once per entity. Copy, CopyFromNet, Reset, CreatePlayerEntity and the
        /// UnityVelocity setter all change its components in place instead of assigning a new
        /// object.
        /// </summary>
        public Vector3D Velocity = new Vector3D();              // 速度
        public int Velocity2D = 0;                              // 水平速度
        public Vector3D LadderNormal = new Vector3D();          // 梯子法线

        public float Stamina;                                   // 耐力
        public int GroundEntityNum = 0;                         // 脚下实体号

        /// <summary>
        /// A new entity starts at 3, but Reset sets 0, so a pooled entity depends on Copy or a
        /// specified DuckState for a real value.
        /// </summary>
        public int DuckState = 3;                               // 蹲伏状态
        public int DuckTime = 0;                                // 蹲伏状态计时器

        public int CurrentServerTime = 0;                       // 服务器当前时间

        public float ViewHeight = 0;                            // 视角高度

        public int TorsoAnimStartTime = 0;                      // 主动画开始时间
        public int LegsSpeedAnimTime = 0;                       // 脚动画速度时间

        /// <summary>
        /// Defaults to 1 for a new entity, while Reset sets -100.
        /// </summary>
        public int CurrentBagId = 1;                            // 当前背包索引
        public bool CanChangeBag = false;                       // 是否允许切换背包索引 [2013-07-10]

        public bool HasC4 = false;                              // 是否携带了C4 [2013-09-23]
        /// <summary>
        /// Kept apart from HasC4: setNeverChangePropertyToPlayer carries C4Flag over but not HasC4.
        /// </summary>
        public bool C4Flag = false;                             // 是否携带了C4 [2013-10-10]

        public bool BiochemicalSerum = false;                   // 是否注射了生化血清(烤肉雷达)[2013-12-14]
        public bool BiochemicalMagzineFlag = false;             // 是否吃了生化弹夹(遁地雷达)[2013-12-15]

        public bool DetectorFlag = false;                       //检测器

        public bool RunUpMax = false;							//加速长跑预热完成

        public string BackAccessory = "";                       // 外接配件(主要显示在背部或臂膀处的装饰品)

        public int CanReliveTime = 0;                           // 角色可复活时间(作用于封闭型战场中,比如BR [2014-03-26])
        /// <summary>
        /// When CreatePlayerEntity receives it, the pair of entity id and character id is also
        /// added to BattleGameManager's PlayerInfoList.
        /// </summary>
        public long CharacterID = 0;                            // 角色ID(保证同一个游戏无角色名画面,也不会出现问题)

        /// <summary>
        /// A bit field. getPlayerStateType tests bits, deletePlayerStateType clears them, and
        /// getMaxSpeed picks its speed rule from them.
        /// </summary>
        public uint PlayerStateFlag = 0;                        // 角色状态标志位
        public int TeamId = 0;                                  // 队伍ID(双方协定)

        public bool ArmorHead = false;                          // 头戴护盾
        public bool ArmorBody = false;                          // 身戴装甲

        /// <summary>
        /// Read and written only through getFlyWaitTime and setFlyWaitTime; Copy, CopyFromNet and
        /// Reset leave it alone.
        /// </summary>
        public int flyWaitTime = 0;								//飞机站位后的准备时间

        public float HeadEnlarge = 0;                           // 爆头编辑模式下的头部扩大倍数,SSJJ宠物系统下的宠物编辑模式下头部扩大倍数 [2013-11-26]
        /// <summary>
        /// Copy carries this over, but CopyFromNet and Reset do not, so a pooled entity keeps its
        /// last value until Copy or specified data replaces it.
        /// </summary>
        public float OtherHeadEnlarge = 1;                      // 其他爆头宠物动态感应头部扩大倍数,非编辑模式下的普通爆头宠物可感应到头部便扩大倍数 [2013-11-26]
        /// <summary>
        /// Same handling as OtherHeadEnlarge: copied by Copy, left alone by CopyFromNet and Reset.
        /// </summary>
        public float Scale = 1;                                 // 角色的缩放比例
        public bool isBot = false;                              // 该角色实体是否是bot
        /// <summary>
        /// Evaluated on every read. Because &amp;&amp; short-circuits, BattleGameManager.Instance
        /// is only consulted when isBot is true.
        /// </summary>
        public bool isPveBot => isBot && Rule.isPve(BattleGameManager.Instance.RaceType);// 是否是pve的bot
        /// <summary>
        /// Built lazily by CreatePlayerCommonEntity and not copied by Copy, CopyFromNet or Reset.
        /// It is a separate object, so it reflects this entity only as of the last
        /// CreatePlayerCommonEntity call.
        /// </summary>
        public PlayerCommonEntity commonEntity = null; //玩家的公共实体
        public int clientBackupClip;
        public int clientBackupClip2;

        /// <summary>
        /// Speed-bonus product last recorded by getMaxSpeed; -1 until the first call.
        /// </summary>
        private int preSpeedBonus = -1;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public PlayerEntity()
        {
        }

        /// <summary>
        /// 单位接口
        /// </summary>
        public float UnityX
        {
            get
            {
                return X;
            }
            set
            {
                X = value;
            }
        }
        /// <summary>
        /// SSJJ的Z坐标代表着Unity的Y坐标
        /// </summary>
        public float UnityY
        {
            get
            {
                // Game Z is exposed as Unity Y, and UnityZ does the reverse. A game point (X=1,
                // Y=2, Z=3) therefore reads in Unity as (1, 3, 2).
                return Z;
            }
            set
            {
                Z = value;
            }
        }
        /// <summary>
        /// SSJJ的Y坐标代表着Unity的Z坐标
        /// </summary>
        public float UnityZ
        {
            get
            {
                return Y;
            }
            set
            {
                Y = value;
            }
        }
        /// <summary>
        /// Unity空间的水平转动方向 [-180,180]
        /// </summary>
        public double UnityViewYaw
        {
            get
            {
                // After conversion, the angle is wrapped into [-180, 180] by steps of 360. For
                // example 190 becomes -170, and 550 becomes 190 and then -170. Exactly 180 or -180
                // is kept as is.
                double y = TransformUtility.SSJJYawToUnityYaw(ViewYaw);
                while (y > 180) y -= 360;
                while (y < -180) y += 360;
                return y;
            }
            set
            {
                // The stored game-space yaw is wrapped into the same [-180, 180] range, so ViewYaw
                // stays bounded when it is set through this property.
                ViewYaw = TransformUtility.UnityYawToSSJJYaw(value);
                while (ViewYaw > 180) ViewYaw -= 360;
                while (ViewYaw < -180) ViewYaw += 360;
            }
        }
        /// <summary>
        /// Unity空间的垂直转动方向
        /// </summary>
        public double UnityViewPitch
        {
            get
            {
                // Unlike the yaw properties, no wrapping is applied; the result is whatever
                // TransformUtility returns.
                return TransformUtility.SSJJPitchToUnityPitch(ViewPitch);
            }
            set
            {
                ViewPitch = TransformUtility.UnityPitchToSSJJPitch(value);
            }
        }
        /// <summary>
        /// Unity空间的水平震动方向
        /// </summary>
        public double UnityPunchYaw
        {
            get
            {
                // Same conversion and [-180, 180] wrapping as UnityViewYaw, applied to the punch
                // offset.
                double y = TransformUtility.SSJJYawToUnityYaw(PunchYaw);
                while (y > 180) y -= 360;
                while (y < -180) y += 360;
                return y;
            }
            set
            {
                // Wraps the stored PunchYaw into [-180, 180], matching the ViewYaw setter.
                PunchYaw = TransformUtility.UnityYawToSSJJYaw(value);
                while (PunchYaw > 180) PunchYaw -= 360;
                while (PunchYaw < -180) PunchYaw += 360;
            }
        }
        /// <summary>
        /// Unity空间的垂直震动方向
        /// </summary>
        public double UnityPunchPitch
        {
            get
            {
                // Converted without wrapping, like UnityViewPitch.
                return TransformUtility.SSJJPitchToUnityPitch(PunchPitch);
            }
            set
            {
                PunchPitch = TransformUtility.UnityPitchToSSJJPitch(value);
            }
        }
        /// <summary>
        /// 返回单位速度
        /// </summary>
        public Vector3D UnityVelocity
        {
            get
            {
                // Returns a new vector on each read, so changing the result does not change
                // Velocity; use the setter to write it back.
                return new Vector3D(Velocity.X, Velocity.Z, Velocity.Y);
            }
            set
            {
                // Writes into the existing Velocity with Y and Z swapped, so Unity (1, 3, 2) is
                // stored as game (1, 2, 3).
                Velocity.X = value.X;
                Velocity.Y = value.Z;
                Velocity.Z = value.Y;
            }
        }
        /// <summary>
        /// 返回2D长度，用于速度长度判断
        /// </summary>
        public float Length2D
        {
            get
            {
                // Uses game X and Y, the horizontal plane, since game Z is Unity's up axis.
                // Velocity (3, 4, 10) gives 5. The int field Velocity2D is not updated here.
                return (float)Math.Sqrt(Velocity.X * Velocity.X + Velocity.Y * Velocity.Y);
            }
        }
        /// <summary>
        /// 设置是否是被子弹攻击到
        /// </summary>
        /// <param name="hit">是否是被子弹攻击到</param>
        public void SetBeingHit(bool hit)
        {
            // Passing true restarts the timer at 110 instead of adding to it, and passing false
            // clears both the flag and the timer.
            if (hit)
            {
                BeingHit = true;
                BeingHitTime = 110;
            }
            else
            {
                BeingHit = false;
                BeingHitTime = 0;
            }
        }
        /// <summary>
        /// 开镜之后复原FOV为初始值(90度fov)
        /// </summary>
        public void ResetFov()
        {
            // DelayFov is left unchanged.
            Fov = 90;
            LastFov = 90;
            ResumeZoom = false;
        }
        /// <summary>
        /// 拷贝从网络得到的角色类
        /// </summary>
        /// <param name="b">被拷贝的角色类</param>
        public void CopyFromNet(PlayerEntity b)
        {
            // A null source leaves this entity unchanged.
            if (b == null) return;

            // Unlike Copy, this does not copy DelayFov, MaxSpeed, Events, LadderNormal,
            // CurrentServerTime, RunUpMax, OtherHeadEnlarge, isBot or Scale; the receiver keeps
            // its own values for those.
            base.Copy(b); 	//调用entity的拷贝函数

            PlayerName = b.PlayerName;
            Career = b.Career;
            CurrentWeapon = b.CurrentWeapon;
            CurrentWeaponIndex = b.CurrentWeaponIndex;
            CurrentWeaponName = b.CurrentWeaponName;
            CurrentHandName = b.CurrentHandName;
            Fov = b.Fov;
            LastFov = b.LastFov;
            ResumeZoom = b.ResumeZoom;
            ViewYaw = b.ViewYaw;
            ViewPitch = b.ViewPitch;
            MoveYaw = b.MoveYaw;
            ClientTime = b.ClientTime;
            RenderTime = b.RenderTime;
            PunchYaw = b.PunchYaw;
            PunchPitch = b.PunchPitch;
            PunchRoll = b.PunchRoll;

            LegsAnim = b.LegsAnim;
            TorsoAnim = b.TorsoAnim;
            ViewAnim = b.ViewAnim;
            LeftViewAnim = b.LeftViewAnim;
            LegsAnimationTimer = b.LegsAnimationTimer;
            ViewAnimationTimer = b.ViewAnimationTimer;
            LeftViewAnimationTimer = b.LeftViewAnimationTimer;

            DecayTime = b.DecayTime;

            CmdSquence = b.CmdSquence;

            Moving = b.Moving;
            IsDead = b.IsDead;

            DeadTimer = b.DeadTimer;

            EventSequence = b.EventSequence;

            HP = b.HP;
            MaxHP = b.MaxHP;

            Team = b.Team;
            BeingHit = b.BeingHit;
            BeingHitTime = b.BeingHitTime;

            OnGround = b.OnGround;

            Velocity.Copy(b.Velocity);
            Velocity2D = b.Velocity2D;

            Stamina = b.Stamina;
            GroundEntityNum = b.GroundEntityNum;

            DuckState = b.DuckState;
            DuckTime = b.DuckTime;

            ViewHeight = b.ViewHeight;

            TorsoAnimStartTime = b.TorsoAnimStartTime;
            LegsSpeedAnimTime = b.LegsSpeedAnimTime;

            CurrentBagId = b.CurrentBagId;
            CanChangeBag = b.CanChangeBag;

            HasC4 = b.HasC4;

            C4Flag = b.C4Flag;

            BiochemicalSerum = b.BiochemicalSerum;
            BiochemicalMagzineFlag = b.BiochemicalMagzineFlag;

            BackAccessory = b.BackAccessory;

            PlayerStateFlag = b.PlayerStateFlag;
            TeamId = b.TeamId;

            ArmorHead = b.ArmorHead;
            ArmorBody = b.ArmorBody;

            HeadEnlarge = b.HeadEnlarge;

            CanReliveTime = b.CanReliveTime;

            CharacterID = b.CharacterID;

            DetectorFlag = b.DetectorFlag;
        }
        /// <summary>
        /// 直接拷贝角色类
        /// </summary>
        /// <param name="b">被拷贝的角色类</param>
        public void Copy(PlayerEntity b)
        {
            if (b == null) return;

            // The cast makes overload resolution bind to the Entity version. Without it, Copy(b)
            // would bind to this method and recurse forever.
            Copy(b as Entity); 	//调用entity的拷贝函数

            PlayerName = b.PlayerName;
            Career = b.Career;
            CurrentWeapon = b.CurrentWeapon;
            CurrentWeaponIndex = b.CurrentWeaponIndex;
            CurrentWeaponName = b.CurrentWeaponName;
            CurrentHandName = b.CurrentHandName;
            Fov = b.Fov;
            DelayFov = b.DelayFov;
            LastFov = b.LastFov;
            ResumeZoom = b.ResumeZoom;
            MaxSpeed = b.MaxSpeed;
            ViewYaw = b.ViewYaw;
            ViewPitch = b.ViewPitch;
            MoveYaw = b.MoveYaw;
            ClientTime = b.ClientTime;
            RenderTime = b.RenderTime;
            PunchYaw = b.PunchYaw;
            PunchPitch = b.PunchPitch;
            PunchRoll = b.PunchRoll;

            LegsAnim = b.LegsAnim;
            TorsoAnim = b.TorsoAnim;
            ViewAnim = b.ViewAnim;
            LeftViewAnim = b.LeftViewAnim;
            LegsAnimationTimer = b.LegsAnimationTimer;
            ViewAnimationTimer = b.ViewAnimationTimer;
            LeftViewAnimationTimer = b.LeftViewAnimationTimer;

            DecayTime = b.DecayTime;

            CmdSquence = b.CmdSquence;

            Moving = b.Moving;
            IsDead = b.IsDead;
            DeadTimer = b.DeadTimer;
            EventSequence = b.EventSequence;
            // The clone gives each entity its own array, so later edits on one do not show in the
            // other; a null source stays null.
            Events = b.Events == null ? null : (int[])b.Events.Clone();

            HP = b.HP;
            MaxHP = b.MaxHP;

            Team = b.Team;
            BeingHit = b.BeingHit;
            BeingHitTime = b.BeingHitTime;

            OnGround = b.OnGround;

            Velocity.Copy(b.Velocity);
            Velocity2D = b.Velocity2D;
            // Neither this method nor CopyFromNet copies TorsoAnimationTimer, flyWaitTime,
            // commonEntity, clientBackupClip or clientBackupClip2.
            LadderNormal.Copy(b.LadderNormal);

            Stamina = b.Stamina;
            GroundEntityNum = b.GroundEntityNum;

            DuckState = b.DuckState;
            DuckTime = b.DuckTime;
            CurrentServerTime = b.CurrentServerTime;
            ViewHeight = b.ViewHeight;

            TorsoAnimStartTime = b.TorsoAnimStartTime;
            LegsSpeedAnimTime = b.LegsSpeedAnimTime;

            CurrentBagId = b.CurrentBagId;
            CanChangeBag = b.CanChangeBag;

            HasC4 = b.HasC4;

            C4Flag = b.C4Flag;

            BiochemicalSerum = b.BiochemicalSerum;
            BiochemicalMagzineFlag = b.BiochemicalMagzineFlag;

            RunUpMax = b.RunUpMax;

            BackAccessory = b.BackAccessory;

            PlayerStateFlag = b.PlayerStateFlag;
            TeamId = b.TeamId;

            ArmorHead = b.ArmorHead;
            ArmorBody = b.ArmorBody;

            HeadEnlarge = b.HeadEnlarge;

            CanReliveTime = b.CanReliveTime;

            CharacterID = b.CharacterID;

            DetectorFlag = b.DetectorFlag;

            OtherHeadEnlarge = b.OtherHeadEnlarge;

            isBot = b.isBot;

            Scale = b.Scale;
        }

        /// <summary>
        /// One pool is shared by all PlayerEntity instances. CreateCopy takes from it and Reset
        /// returns to it.
        /// </summary>
        public static PlayerEntityObjectPool Pool = new PlayerEntityObjectPool();

        public static PlayerEntity CreateCopy(PlayerEntity b)
        {
            // The pool is drawn from before the null check, so a null source still returns a
            // pooled entity that Copy never filled.
            PlayerEntity a = PlayerEntity.Pool.New();

            if (b == null) return a;

            a.Copy(b);

            return a;
        }

        public void CreatePlayerCommonEntity()
        {
            // Reuses an existing common entity and refreshes only the fields listed below, so it
            // has to be called again to pick up later changes. OtherHeadEnlarge, Scale and the
            // animation state are not passed on.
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
            commonEntity.HeadEnlarge = HeadEnlarge;
            commonEntity.MaxHP = MaxHP;
        }


        /// <summary>
        /// 设置创建角色实体
        /// </summary>
        /// <param name="d">玩家实体数据</param>
        /// <param name="basePlayer">底板角色实体</param>
        /// <returns>创建好的玩家实体</returns>
        public static PlayerEntity CreatePlayerEntity(PlayerEntityData d,PlayerEntity basePlayer)
        {
            PlayerEntity player;

            // With a base, the result starts as a pooled copy of it; otherwise it starts as a new
            // entity with field defaults. Each field below is overwritten only when its Specified
            // flag is set, so data carrying only HpSpecified yields the base player with a new HP.
            if (basePlayer != null)
                player = CreateCopy(basePlayer);
            else
                player = new PlayerEntity();

            // ID is always taken from the data, with no Specified check.
            player.ID = d.Id;
            if (d.ETypeSpecified)
                player.EType = d.EType;
            if (d.XSpecified)
                player.X = d.X;
            if (d.YSpecified)
                player.Y = d.Y;
            if (d.ZSpecified)
                player.Z = d.Z;
            if (d.PlayerNameSpecified)
                player.PlayerName = d.PlayerName;
            if (d.CareerSpecified)
                player.Career = d.Career;
            if (d.CurrentWeaponSpecified)
                player.CurrentWeapon = d.CurrentWeapon;

			//[PVELV] 2016-01-08 客户端频道名称转换
			if(d.CurrentWeaponNameSpecified)
			{
				// The name is stored after mapping through WeaponConstant.getChannelWeaponName,
				// not as received.
				player.CurrentWeaponName = WeaponConstant.getChannelWeaponName(d.CurrentWeaponName);
			}

            if (d.CurrentHandNameSpecified)
                player.CurrentHandName = d.CurrentHandName;
            if (d.FovSpecified)
                player.Fov = d.Fov;
            if (d.LastFovSpecified)
                player.LastFov = d.LastFov;
            if (d.ResumeZoomSpecified)
                player.ResumeZoom = d.ResumeZoom;
            if (d.ViewYawSpecified)
                player.ViewYaw = d.ViewYaw;
            if (d.ViewPitchSpecified)
                player.ViewPitch = d.ViewPitch;
            if (d.MoveYawSpecified)
                player.MoveYaw = d.MoveYaw;
            if (d.ClientTimeSpecified)
                player.ClientTime = d.ClientTime;
            if (d.RenderTimeSpecified)
                player.RenderTime = d.RenderTime;
            if (d.PunchYawSpecified)
                player.PunchYaw = d.PunchYaw;
            if (d.PunchPitchSpecified)
                player.PunchPitch = d.PunchPitch;
            if (d.PunchRollSpecified)
                player.PunchRoll = d.PunchRoll;

            if (d.LegsAnimSpecified)
                player.LegsAnim = d.LegsAnim;
            if (d.TorsoAnimSpecified)
                player.TorsoAnim = d.TorsoAnim;
            if (d.ViewAnimSpecified)
                player.ViewAnim = d.ViewAnim;
            if (d.LeftViewAnimSpecified)
                player.LeftViewAnim = d.LeftViewAnim;
            if (d.LegsAnimationTimerSpecified)
                player.LegsAnimationTimer = d.LegsAnimationTimer;
            if (d.TorsoAnimationTimerSpecified)
                player.TorsoAnimationTimer = d.TorsoAnimationTimer;
            if (d.ViewAnimationTimerSpecified)
                player.ViewAnimationTimer = d.ViewAnimationTimer;
            if (d.LeftViewAnimationTimerSpecified)
                player.LeftViewAnimationTimer = d.LeftViewAnimationTimer;

            if (d.DecayTimeSpecified)
                player.DecayTime = d.DecayTime;

            if (d.CmdSequenceSpecified)
                player.CmdSquence = d.CmdSequence;

            if (d.MovingSpecified)
                player.Moving = d.Moving;
            if (d.IsDeadSpecified)
                player.IsDead = d.IsDead;
            if (d.DeadTimerSpecified)
                player.DeadTimer = d.DeadTimer;
            // Gated by a null check instead of a Specified flag. The entity receives its own
            // array, separate from the message.
            if (d.Events != null)
                player.Events = (int[])d.Events.ToArray().Clone();

            if (d.HpSpecified)
                player.HP = d.Hp;
            if (d.MaxHpSpecified)
                player.MaxHP = d.MaxHp;

            if (d.TeamSpecified)
                player.Team = d.Team;
            if (d.BeingHitSpecified)
                player.BeingHit = d.BeingHit;
            if (d.BeingHitTimeSpecified)
                player.BeingHitTime = d.BeingHitTime;

            if (d.OnGroundSpecified)
                player.OnGround = d.OnGround;

            // Also gated by null. The components are written into the entity's existing Velocity
            // object.
            if (d.Velocity != null)
            {
                player.Velocity.X = d.Velocity.X;
                player.Velocity.Y = d.Velocity.Y;
                player.Velocity.Z = d.Velocity.Z;
            }

            if (d.Velocity2DSpecified)
                player.Velocity2D = d.Velocity2D;

            if (d.StaminaSpecified)
                player.Stamina = d.Stamina;
            if (d.GroundEntityNumSpecified)
                player.GroundEntityNum = d.GroundEntityNum;

            if (d.DuckStateSpecified)
                player.DuckState = d.DuckState;
            if (d.DuckTimeSpecified)
                player.DuckTime = d.DuckTime;

            if (d.ViewHeightSpecified)
                player.ViewHeight = d.ViewHeight;

            if (d.TorsoAnimStartTimeSpecified)
                player.TorsoAnimStartTime = d.TorsoAnimStartTime;
            if (d.LegsSpeedAnimTimeSpecified)
                player.LegsSpeedAnimTime = d.LegsSpeedAnimTime;

            if (d.CurrentBagIdSpecified)
                player.CurrentBagId = d.CurrentBagId;
            if (d.CanChangeBagSpecified)
                player.CanChangeBag = d.CanChangeBag;

            if (d.HasC4Specified)
                player.HasC4 = d.HasC4;

            if (d.C4FlagSpecified)
                player.C4Flag = d.C4Flag;

            if (d.BiochemicalSerumSpecified)
                player.BiochemicalSerum = d.BiochemicalSerum;
            if (d.BiochemicalMagazineFlagSpecified)
                player.BiochemicalMagzineFlag = d.BiochemicalMagazineFlag;

            if (d.PlayerStateFlagSpecified)
                player.PlayerStateFlag = (uint)d.PlayerStateFlag;
            if (d.TeamIdSpecified)
                player.TeamId = d.TeamId;

            if (d.ArmorHeadSpecified)
                player.ArmorHead = d.ArmorHead;
            if (d.ArmorBodySpecified)
                player.ArmorBody = d.ArmorBody;

            if (d.HeadEnlargeSpecified)
                player.HeadEnlarge = d.HeadEnlarge;

            if (d.CanReliveTimeSpecified)
                player.CanReliveTime = d.CanReliveTime;

            // Besides setting the field, this registers the id pair with BattleGameManager's
            // PlayerInfoList, so each specified CharacterId reaches that list.
            if (d.CharacterIdSpecified)
            {
                player.CharacterID = d.CharacterId;
                BattleGameManager.Instance.PlayerInfoList.addIdList(d.Id, d.CharacterId);
            }

            if (d.DetectorFlagSpecified)
                player.DetectorFlag = d.DetectorFlag;

            if (d.OtherHeadEnlargeSpecified)
                player.OtherHeadEnlarge = d.OtherHeadEnlarge;

            if (d.ScaleSpecified)
                player.Scale = d.Scale;

            if (d.IsBotSpecified)
                player.isBot = d.IsBot;

			//[PVELV] 2015-12-18 由开始背包配置Xml决定角色挂载配件
			if(d.BackAccessorySpecified)
			{
				player.BackAccessory = d.BackAccessory;
			}

            // DelayFov, MaxSpeed, LadderNormal, CurrentServerTime, RunUpMax and flyWaitTime have
            // no field in the data, so they come only from basePlayer or the field defaults.
            return player;
        }

        /// <summary>
        /// 将不会改变的属性设置到角色上
        /// </summary>
        /// <param name="allPlayerEntity">属性来源角色</param>
        /// <param name="player">被设置的角色</param>
        public static void setNeverChangePropertyToPlayer(PlayerEntity allPlayerEntity, PlayerEntity player)
        {
            // Overwrites only these fields on player and leaves the rest alone. Neither argument
            // is checked for null. HasC4 is not among them, while C4Flag is.
            player.EType = allPlayerEntity.EType;
            player.PlayerName = allPlayerEntity.PlayerName;
            player.C4Flag = allPlayerEntity.C4Flag;
            player.ArmorHead = allPlayerEntity.ArmorHead;
            player.ArmorBody = allPlayerEntity.ArmorBody;
            player.BiochemicalMagzineFlag = allPlayerEntity.BiochemicalMagzineFlag;
            player.DetectorFlag = allPlayerEntity.DetectorFlag;
			player.BackAccessory = allPlayerEntity.BackAccessory;
            player.CharacterID = allPlayerEntity.CharacterID;
        }

        /// <summary>
        /// 判断两个角色是否相同,比较谓词。
        /// </summary>
        public bool ComparisonPredicate(PlayerEntity player, out int errorType)
        {
            // Checks run in a fixed order and stop at the first mismatch, so errorType names only
            // that first difference. If both the state flags and HP differ, the result is 1. A
            // full match returns true with errorType -1. The player argument must not be null.
            errorType = -1;

            //状态判断
            if (PlayerStateFlag != player.PlayerStateFlag)
            {
                errorType = 1;
                return false;
            }

            //位置判断
            bool match = true;
            string matchDes = "";
            // Each axis is compared separately with a 0.1 tolerance. An X difference of 0.05
            // passes, while 0.2 on any one axis gives errorType 2.
            if (Math.Abs(X - player.X) > 0.1f)
            {
                match = false;
                matchDes += "X";
            }
            if (Math.Abs(Y - player.Y) > 0.1f)
            {
                match = false;
                matchDes += "Y";
            }
            if (Math.Abs(Z - player.Z) > 0.1f)
            {
                match = false;
                matchDes += "Z";
            }
            if (!match)
            {
                errorType = 2;
                return false;
            }

            //受击判断
            if (BeingHit != player.BeingHit)
            {
                errorType = 3;
                return false;
            }

            //血量判断
            if (HP != player.HP)
            {
                errorType = 4;
                return false;
            }

            //死亡判断
            if (IsDead != player.IsDead)
            {
                errorType = 5;
                return false;
            }

            //Fov判断
            if (Fov != player.Fov)
            {
                errorType = 6;
                return false;
            }

            //ResumeZoom判断
            if (ResumeZoom != player.ResumeZoom)
            {
                errorType = 7;
                return false;
            }
            //LastFov判断
            if (LastFov != player.LastFov)
            {
                errorType = 8;
                return false;
            }

            //CurrentWeapon判断
            if (CurrentWeapon != player.CurrentWeapon)
            {
                errorType = 9;
                return false;
            }

            //动画可信度判断
            if (ViewAnim != player.ViewAnim)
            {
                errorType = 10;
                return false;
            }
            if (LeftViewAnim != player.LeftViewAnim)
            {
                errorType = 11;
                return false;
            }

            if (DuckState != player.DuckState)
            {
                errorType = 12;
                return false;
            }

            if (CanChangeBag != player.CanChangeBag)
            {
                errorType = 13;
                return false;
            }

            // Strings are compared by value with !=, so equal names held in different string
            // objects match.
            if (CurrentHandName != player.CurrentHandName)
            {
                errorType = 14;
                return false;
            }

            if (Career != player.Career)
            {
                errorType = 15;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 是否含有某种类型的状态类型
        /// </summary>
        /// <param name="type">待判断的状态类型</param>
        /// <returns>是否含有该状态</returns>
		public bool getPlayerStateType(uint type){
			// True if any bit of type is set in PlayerStateFlag. With flags 0110 and type 0100 the
			// result is true. A multi-bit type is true if any one of its bits is present, not all
			// of them.
			uint mask_type = (uint)PlayerStateFlag & type;
			return (mask_type != 0); 	
		}
		/// <summary>
		/// 重写父类方法 
		/// </summary>
		public override string ToString(){
			// Shows only the game-space position, in X, Y, Z order.
			return "(" + X + ", " + Y + ", " + Z + ")";
		}
#region object_pool
        public void Reset()
        {
            // When Snapshot.usePoolObject is false, nothing is cleared and the entity is not
            // returned to the pool. Several values differ from the field defaults: Career becomes
            // a fixed filler string, Fov and DuckState become 0, and CurrentBagId becomes -100.
            if (Snapshot.usePoolObject)
            {
                PlayerName = "";                          
                Career = "TTTTTTTTTTT";                         
                CurrentWeapon = 0;                           
                CurrentWeaponIndex = 0;                      
                CurrentWeaponName = "";              
                CurrentHandName = "";
                Fov = 0;
                DelayFov = 0;										
                LastFov = 0;    
                ResumeZoom = false;

                MaxSpeed = 0;                              // 最大速度

                ViewYaw = 0;                              // 视野方向 (水平),SSJJ-Yaw
                ViewPitch = 0;
                MoveYaw = 0;
                ClientTime = 0;                   
                RenderTime = 0;

                PunchYaw = 0;                             // 震动视野 (水平),SSJJ-Yaw
                PunchPitch = 0;                           // 震动视野 (垂直),SSJJ-Pitch
                PunchRoll = 0;                            // 震动视野 (滚转)

                LegsAnim = 0;
                TorsoAnim = 0;
                ViewAnim = 0;
                LeftViewAnim = 0;
                LegsAnimationTimer = 0;
                ViewAnimationTimer = 0;
                LeftViewAnimationTimer = 0;

                DecayTime = 0;

                CmdSquence = 0;

                Moving = false;                                     // 是否被运动状态
                IsDead = false;                                     // 是否已经死亡

                DeadTimer = 0;

                EventSequence = 0;                               // 事件序号
                Events = null;        // 事件集合

                HP = 0;                                          // 生命值
                MaxHP = 0;                                       // 最大生命值

                Team = 0;                                        // 阵营
                BeingHit = false;                           // 是否被攻击
                BeingHitTime = 0;                            // 被攻击时间计时器

                OnGround = false;                           // 在地面上

                Velocity.Zero();
                Velocity2D = 0;
                LadderNormal.Zero();

                Stamina = 0;                                   // 耐力
                GroundEntityNum = 0;                         // 脚下实体号

                 
                DuckState = 0;
                DuckTime = 0;

                CurrentServerTime = 0;                       // 服务器当前时间

                ViewHeight = 0;                            // 视角高度

                TorsoAnimStartTime = 0;
                LegsSpeedAnimTime = 0;

                CurrentBagId = -100;
                CanChangeBag = false;                       // 是否允许切换背包索引 [2013-07-10]

                HasC4 = false;                              // 是否携带了C4 [2013-09-23]
                C4Flag = false;                             // 是否携带了C4 [2013-10-10]

                BiochemicalSerum = false;                   // 是否注射了生化血清(烤肉雷达)[2013-12-14]
                BiochemicalMagzineFlag = false;             // 是否吃了生化弹夹(遁地雷达)[2013-12-15]

                DetectorFlag = false;                       //检测器

                RunUpMax = false;							//加速长跑预热完成

                BackAccessory = "";                       // 外接配件(主要显示在背部或臂膀处的装饰品)

                CanReliveTime = 0;                           // 角色可复活时间(作用于封闭型战场中,比如BR [2014-03-26])
                CharacterID = 0;                            // 角色ID(保证同一个游戏无角色名画面,也不会出现问题)

                PlayerStateFlag = 0;                        // 角色状态标志位
                TeamId = 0;                                  // 队伍ID(双方协定)

                ArmorHead = false;                          // 头戴护盾
                ArmorBody = false;                          // 身戴装甲

                // TorsoAnimationTimer, OtherHeadEnlarge, Scale, isBot, flyWaitTime, commonEntity
                // and the base Entity fields are not cleared here.
                HeadEnlarge = 0;                           // 爆头编辑模式下的头部扩大倍数,SSJJ宠物系统下的宠物编辑模式下头部扩大倍数 [2013-11-26]

                // Returned to the pool only after clearing. From here on the entity belongs to the
                // pool, so the caller should not keep using it.
                Pool.Return(this);


            }
        }

#endregion
        /// <summary>
        /// 通过当前背包和肩部装备上去的装备，得到其最大速度
        /// </summary>
        /// <returns></returns>
        public int getMaxSpeed()
        {
            // Returns 0 when the local bag list is missing or holds no weapon for CurrentWeapon.
            // The lookup goes through MyPlayerManager's bag list, using this entity's
            // CurrentWeapon.
            int maxSpeed = 0;
            PlayerBagList myBagList = MyPlayerManager.Instance.MyBagList;
            if (myBagList == null) return maxSpeed;
            BaseWeapon baseWeapon = myBagList.getWeapon(CurrentWeapon, 0 /*shoulderEquipBagSlotId*/,false);
            if (baseWeapon == null)
            {
                return maxSpeed;
            }
            maxSpeed = (int)baseWeapon.GetMaxSpeed(this);

            //特殊状态判断
            if (getPlayerStateType(PlayerStateTypeConstant.PLAYER_BIGJUMP_FLAG))
            {
                maxSpeed = 2000;
            }
            else if (getPlayerStateType(2u))
            {
                maxSpeed = (int)(maxSpeed * 1.5);
            }
            else if (getPlayerStateType(262144u))
            {
                maxSpeed += 200;
            }
            else if (getPlayerStateType(16384u))
            {
                maxSpeed = (int)(maxSpeed * 0.5);
            }
			else if(getPlayerStateType(512u))		//[PVELV] W级角色持特定武器加速状态
			{
				if(maxSpeed < 700)
				{
					maxSpeed = 700;
				}
			}
            else
            {
                //处于非特殊状态下
                if (MyPlayerManager.Instance.playerSkillAdditional.getSpeed() != 0)
                {
                    // Skill speed is added first and then clamped to the limit when the limit is
                    // positive. The percentage bonus is applied after the clamp, so the result can
                    // go past the limit. For example, base 500 with +50 and a limit of 520 clamps
                    // to 520, and a 0.1 bonus then gives 572.
                    maxSpeed += MyPlayerManager.Instance.playerSkillAdditional.getSpeed();
                    if (MyPlayerManager.Instance.playerSkillAdditional.getLimitSpeed() > 0)
                    {
                        if (maxSpeed > MyPlayerManager.Instance.playerSkillAdditional.getLimitSpeed())
                        {
                            maxSpeed = MyPlayerManager.Instance.playerSkillAdditional.getLimitSpeed();
                        }
                    }
                }
                if (MyPlayerManager.Instance.playerSkillAdditional.getSpeedBonus() > 0)
                {
                    maxSpeed += (int)(MyPlayerManager.Instance.playerSkillAdditional.getSpeedBonus() * maxSpeed);
                }

            }
            // Only records the bonus product in preSpeedBonus; the returned value does not depend
            // on it.
            if (preSpeedBonus != (int) MyPlayerManager.Instance.playerSkillAdditional.getSpeedBonus() * maxSpeed)
            {
                    preSpeedBonus =  (int) (MyPlayerManager.Instance.playerSkillAdditional.getSpeedBonus() * maxSpeed);
            }
            return maxSpeed;
        }

        public override Object Clone()
        {
            // The copy comes from the pool, and its common entity is built at once, so the clone
            // is ready for callers that read commonEntity.
            PlayerEntity player = PlayerEntity.CreateCopy(this);
            player.CreatePlayerCommonEntity();
            return player;
        }

        public int getFlyWaitTime()
        {
            return flyWaitTime;
        }

        public void setFlyWaitTime(int flywaitTime)
        {
            flyWaitTime = flywaitTime;
        }

        public void deletePlayerStateType(uint playerStateType)
        {
            // Clears only the given bits; for example flags 0111 with type 0010 become 0101.
            // Clearing a bit that is not set changes nothing.
            PlayerStateFlag &= ~playerStateType;
        }
    }
}
