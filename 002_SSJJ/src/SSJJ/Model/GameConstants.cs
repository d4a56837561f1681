using SSJJ.Model.Weapon;

namespace SSJJ.Model
{
    // Named numbers the weapon, player and lobby code compares with ints it gets from the server
    // and the animation tables. Where an existing table of the project holds the number
    // (ButtonConstant, DuckState, AnimationConstant, WeaponType) the name is tied to it.

    /// <summary>Weapon class written into BaseWeapon.Type (WeaponType's numbering).</summary>
    public static class EN_WEAPON_TYPE
    {
        /// <summary>Assault and machine rifles.</summary>
        public const int EN_WEAPON_TYPE_MA = WeaponType.WEAPONTYPE_RIFLE;
        /// <summary>Sniper rifles.</summary>
        public const int EN_WEAPON_TYPE_SR = WeaponType.WEAPONTYPE_SNIPER_RIFLE;
    }

    /// <summary>Bits of UserCmd.Buttons (ButtonConstant's numbering).</summary>
    public static class ButtonsBitType
    {
        public const int BUTTONS_ATTACK2 = ButtonConstant.ATTACK2;
    }

    /// <summary>Bits of UserCmd.Buttons that the movement code tests (ButtonConstant's numbering).</summary>
    public static class ButtonState
    {
        public const int BUTTON_BACK = ButtonConstant.BACKWARD;
        public const int BUTTON_JUMP = ButtonConstant.JUMP;
        public const int BUTTON_DUCK = ButtonConstant.DUCK;
        /// <summary>The walk/run switch (CapsLock) bit.</summary>
        public const int BUTTON_SPRINT = ButtonConstant.SWITCHWALK;
    }

    /// <summary>The crouch states of PlayerEntity.DuckState (DuckState's numbering).</summary>
    public static class PlayerDuckState
    {
        public const int UNDUCKED = DuckState.UNDUCK;
    }

    /// <summary>Movement timing (milliseconds).</summary>
    public static class PlayerMota
    {
        /// <summary>How long standing up from a crouch takes.</summary>
        public const int TIME_LEAVE_DUCK = 200;
    }

    /// <summary>The hit box group a hit reports.</summary>
    public static class BattleConstant
    {
        public const int HIT_GROUP_HEAD = 1;
    }

    /// <summary>Torso (third person) animation ids (AnimationConstant's numbering).</summary>
    public static class PlayerAnim
    {
        public const int PANIM_KNIFE_ATTACK = AnimationConstant.TORSO_KNIFE_ATTACK;
        public const int PANIM_KNIFE_SWING = AnimationConstant.TORSO_ATTACK;
        public const int WalkingAndFire = AnimationConstant.TORSO_ATTACK_RAISE;
    }

    /// <summary>Torso animation ids of the winchester-style rifles.</summary>
    public static class EN_TORSO_ANIM_IDX
    {
        public const int WIN_SHOOT = AnimationConstant.TORSO_ATTACK;
    }

    /// <summary>
    /// First-person (view model) animation slots of the rifles: the index of the clip in the
    /// weapon's view animation list.
    /// </summary>
    public static class EN_ANIM_IDX
    {
        public const int EN_ANIM_IDX_SHOOT_WIN = 1;
        public const int EN_ANIM_IDX_SHOOT_WIN2 = 2;
        public const int EN_ANIM_IDX_RELOAD1 = 3;
        public const int EN_ANIM_IDX_RELOAD2 = 4;
        public const int EN_ANIM_IDX_RELOAD3 = 5;
        public const int EN_ANIM_IDX_STAB = 6;
        public const int EN_ANIM_IDX_AWM_2 = 7;
        public const int EN_ANIM_IDX_AWM_2_X = 8;
        public const int EN_ANIM_IDX_AWM_2_2X = 9;
        public const int EN_ANIM_IDX_AWM_3 = 10;
    }

    /// <summary>First-person animation slots of the bow, claw and blunderbuss weapons.</summary>
    public static class ViewModelAnim
    {
        public const int VMANIM_BOW_IDLE = 0;
        public const int VMANIM_BOW_CHARGE = 1;
        public const int VMANIM_BOW_ATTACK_END_CHARGE = 2;
        public const int VMANIM_BOW_DRAW_END = 3;
        public const int VMANIM_BOW_DRAW_END_RAW = 4;
        public const int VMANIM_BOW_JIAN_BA_ZI = 5;
        public const int VMANIM_CATCLAW_IDLE = 0;
        public const int VMANIM_CATCLAW_SLASH_SLASH_END = 1;
        public const int VMANIM_CATCLAW_SLASH_STAB_END = 2;
        public const int VMANIM_CATCLAW_STAB_SLASH_END = 3;
        public const int VMANIM_BLUNDERBUSS_CLIP_END = 6;
        public const int VMANIM_BLUNDERBUSS_CLIP_END_RAW = 7;
        public const int VMANIM_BLUNDERBUSS_CLIP_DROP = 8;
    }

    /// <summary>Animation slots of the gatling, grenade launcher, pistol and knife weapons.</summary>
    public static class GameConst
    {
        public const int GATLING_NORMAL_IDLE = 0;
        public const int GATLING_SPECIAL_READY = 1;
        public const int GATLING_SPECIAL_FIRE = 2;
        public const int GATLING_SPECIAL_FIRE2 = 3;
        public const int GATLING_SPECIAL_UNREADY = 4;
        public const int HIGH_GRENADE_DRAW = 5;
        public const int HIGH_GRENADE_THROW = 6;
        public const int GLOCK_ATTACK = 1;
        public const int GLOCK_ATTACK1 = 2;
        public const int M4A1_ATTACK = 1;
        public const int HK416_ATTACK = 1;
        public const int FAKE_ATTACK = 1;
        public const int FAKE_RIGHT_SLASH = 2;
        public const int FAKE_RIGHT_SLASH1 = 3;
        public const int FAKE_RIGHT_STAB = 4;
        /// <summary>Torso animation (AnimationConstant's numbering).</summary>
        public const int PLAYER_ATTACK1 = AnimationConstant.TORSO_ATTACK;
    }

    /// <summary>The surface a client bullet hole is drawn on.</summary>
    public static class B_TYPE_ITEM
    {
        public const int UNKNOW = 0;
        public const int WINDOW = 1;
    }

    /// <summary>Player state bits asked with PlayerEntity.getPlayerStateType.</summary>
    public static class PlayerPorpType
    {
        public const int enum_radical_attack = 1;
    }

    /// <summary>The hero careers (the lobby avatar bundles are chosen by these).</summary>
    public static class CareerId
    {
        public const int HaBo = 1;
        public const int LuoYing = 2;
        public const int AnQier = 3;
        public const int TeZhongBing = 4;
        public const int XinDi = 5;
        public const int GuiWu = 6;
        public const int DaJieDa = 7;
        public const int RuiQiu = 8;
        public const int FeiHuMan = 9;
        public const int HaiYingGold = 10;
        public const int HaiYingNormal = 11;
        public const int AnQiGold = 12;
    }

    /// <summary>Entity kinds of the battle server's snapshot (NetEntityType's numbering).</summary>
    public static class CommonConstant
    {
        public static class EntityType
        {
            public const int Player = SSJJ.Model.Entity.NetEntityType.PlayerEntity;
            public const int PlayerPartEntity = SSJJ.Model.Entity.NetEntityType.PlayerPartEntity;
            public const int BulletHitWallEventEntity = SSJJ.Model.Entity.NetEntityType.BulletHitWallEventEntity;
            public const int GrenadeExplosionEventEntity = SSJJ.Model.Entity.NetEntityType.GrenadeExplosionEventEntity;
            public const int SceneWeaponEntity = SSJJ.Model.Entity.NetEntityType.SceneWeaponEntity;
            public const int BulletRailEventEntity = SSJJ.Model.Entity.NetEntityType.BulletRailEventEntity;
            public const int SceneBuffEntity = SSJJ.Model.Entity.NetEntityType.SceneBuffetEntity;
            public const int Move = SSJJ.Model.Entity.NetEntityType.MoveEntity;
            public const int ShowDamageEventEntity = SSJJ.Model.Entity.NetEntityType.ShowDamageEventEntity;
            /// <summary>Not in NetEntityType: the next free number.</summary>
            public const int BulletTraceEventEntity = 18;
        }
    }

    /// <summary>Title bits of a player (a player may hold several).</summary>
    public static class TitleType
    {
        public const int TITLE_0 = 1 << 0, TITLE_1 = 1 << 1, TITLE_2 = 1 << 2, TITLE_3 = 1 << 3, TITLE_4 = 1 << 4,
            TITLE_5 = 1 << 5, TITLE_6 = 1 << 6, TITLE_7 = 1 << 7, TITLE_8 = 1 << 8, TITLE_9 = 1 << 9,
            TITLE_10 = 1 << 10, TITLE_11 = 1 << 11, TITLE_12 = 1 << 12, TITLE_13 = 1 << 13, TITLE_14 = 1 << 14,
            TITLE_17 = 1 << 17, TITLE_20 = 1 << 20, TITLE_21 = 1 << 21, TITLE_22 = 1 << 22, TITLE_23 = 1 << 23,
            TITLE_24 = 1 << 24, TITLE_25 = 1 << 25, TITLE_26 = 1 << 26;
    }

    /// <summary>Activity template types (the number each name carries).</summary>
    public static class TplActivityTypes
    {
        public const int PackAward9 = 9;
        public const int FriendFight16 = 16;
        public const int EveryDayMission18 = 18;
        public const int JiecaiQiFu19 = 19;
        public const int FirstLoginTimer19 = 19;
        public const int FirstRecharge20 = 20;
        public const int LimitPack50 = 50;
        public const int EveryDayMissionInrecharge51 = 51;
        public const int FirstRecharge2Days52 = 52;
        public const int LevelFund54 = 54;
    }

    /// <summary>Ids of language strings (LanguageManager.GetString) the lobby names.</summary>
    public static class Languages
    {
        public const int MapDefName = 1203;
        public const int FirePowerGameRuleText = 1204;
        public const int ProGameRuleText = 1205;
    }

    /// <summary>Key binding buttons: the UserCmd.Buttons bits a key sets (ButtonConstant's numbering).</summary>
    public static class ControlConstants
    {
        public static class BindingButton
        {
            public const int FORWARD = ButtonConstant.FORWARD;
            public const int BACK = ButtonConstant.BACKWARD;
            public const int MOVE_L = ButtonConstant.LEFT;
            public const int MOVE_R = ButtonConstant.RIGHT;
            public const int TOOGLE = ButtonConstant.JUMP;
            public const int CROUCH = ButtonConstant.DUCK;
            public const int LCONTROL = ButtonConstant.SWITCHWALK;
            public const int RELOAD = ButtonConstant.RELOAD;
            public const int USE = ButtonConstant.DEMOLITION;
            public const int THROWGRENADE = ButtonConstant.THROWWEAPON;
            public const int READY = ButtonConstant.SHOWGUN;
            public const int F = ButtonConstant.HEROSKILL;
            public const int AUTO_AIM = ButtonConstant.Y;
            public const int OPEN_TALK = ButtonConstant.TACTICSSOUND;
            /// <summary>Not in ButtonConstant: the next free bit.</summary>
            public const int CHANGE_WEAPON = 65536;
        }
    }
}

namespace SSJJ.Model.Entity
{
    /// <summary>Entity.EType values (EntityType's numbering).</summary>
    public static class EEntityType
    {
        public const int EntityType_Player = EntityType.PlayerEntity;
    }
}

namespace SSJJ.Model
{
    /// <summary>ClientRoomUser.readyGame values: above 0 is ready.</summary>
    public static class RoomUserStatus
    {
        public const int NoReady = 0;
        public const int Ready = 1;
    }
}
