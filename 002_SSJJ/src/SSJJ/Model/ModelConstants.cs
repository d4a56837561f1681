using SSJJ.Model.Weapon;

namespace SSJJ.Model
{
    public partial class AnimationConstant
    {
        // Names the player animation code uses for ids listed above, and the ones that fill the
        // unused range 57 to 65.
        public const int LEGS_STAND = LEGS_IDLE;
        public const int LEGS_BACKWARD = LEGS_RUNB;
        public const int LEGS_DUCK_STAND = LEGS_CROUCH_IDLE;
        public const int LEGS_DUCK_FORDWARD = LEGS_CROUCH_WALK;
        public const int LEGS_DUCK_BACKWARD = LEGS_CROUCH_WALKB;
        public const int TORSO_IDLE = TORSO_STAND;
        public const int LEGS_SPRINT = 57;
        public const int LEGS_FLY_IDLE = 58;
        public const int TORSO_IDLE_2 = 59;
        public const int TORSO_KNIFE_ATTACK_1 = 60;
        public const int TORSO_KNIFE_ATTACK_2 = 61;
    }

    public partial class UserCmd
    {
        // Button bits (ButtonConstant's numbering).
        public const int IN_ATTACK = ButtonConstant.ATTACK;
        /// <summary>The second attack (right button).</summary>
        public const int IN_USE = ButtonConstant.ATTACK2;
        public const int IN_RELOAD = ButtonConstant.RELOAD;
        public const int IN_DROPWEAPON = ButtonConstant.THROWWEAPON;

        // Header bits: which fields a sent command carries (CmdFieldMask's numbering).
        public const int CHDR_INTERVAL = CmdFieldMask.MASK_FrameInterval;
        public const int CHDR_MOVE = CmdFieldMask.MASK_MOVE;
        public const int CHDR_BUTTONS = CmdFieldMask.MASK_BUTTON;
        public const int CHDR_WEAPON = CmdFieldMask.MASK_BAG_WEAPON;
        public const int CHDR_YAW = CmdFieldMask.MASK_YAW;
        public const int CHDR_PITCH = CmdFieldMask.MASK_PITCH;
        public const int CHDR_RENDERTIME_BYTE = CmdFieldMask.MASK_RENDER_DIFF;
        public const int CHDR_RENDERTIME_INT = CmdFieldMask.MASK_RENDER;
    }

    public partial class ButtonConstant
    {
        /// <summary>Walk (the walk/run switch bit).</summary>
        public const int LEAN_RIGHT = SWITCHWALK;
        /// <summary>Crouch.</summary>
        public const int LEAN_LEFT = DUCK;
    }

    public partial class PlayerStateTypeConstant
    {
        // Move and view direction bits of the mobile joystick (MoveDirection, RotateDirection).
        public const int MOVE_FORWARD = 1;
        public const int MOVE_BACKWARD = 2;
        public const int MOVE_LEFT = 4;
        public const int MOVE_RIGHT = 8;
        public const int VIEW_UP = 16;
        public const int VIEW_DOWN = 32;
        public const int VIEW_LEFT = 64;
        public const int VIEW_RIGHT = 128;

        // Joystick keys as UserCmd.Buttons bits (ButtonConstant's numbering).
        public const int J_W_KEY = ButtonConstant.FORWARD;
        public const int J_S_KEY = ButtonConstant.BACKWARD;
        public const int J_A_KEY = ButtonConstant.LEFT;
        public const int J_D_KEY = ButtonConstant.RIGHT;
        public const int J_JUMP = ButtonConstant.JUMP;

        // Player state flags asked with getPlayerStateType. The state word has no free bit left:
        // these share the bits of the stealth and package flags.
        public const uint THUNDER = 1u << 11;
        public const uint IMPULSE = 1u << 12;
        public const uint STINK = 1u << 13;
        public const uint MOONLIGHT = 1u << 15;
        public const uint FLOAT_TOP = 1u << 16;
        /// <summary>A dead teammate in the death rule modes (PlayerStateFlag bit).</summary>
        public const int DEATH_RULE_TEAMMATE = 1 << 19;
    }
}

namespace SSJJ.Model.Entity
{
    public partial class PlayerEntity
    {
        /// <summary>Standing (DuckState's numbering).</summary>
        public const int STATE_NORMAL = SSJJ.Model.DuckState.UNDUCK;
        /// <summary>Throwing a grenade (the player state flag getPlayerStateType asks).</summary>
        public const uint CHAR_STATE_THROW_BOMB = 1u << 27;
        public const int BUTTON_ATTACK1 = SSJJ.Model.ButtonConstant.ATTACK;
    }

    public partial class EntityType
    {
        public const int PLAYER_ENTITY = PlayerEntity;
        public const int PLAYERPART_ENTITY = PlayerPartEntity;
        public const int PLAYER_PART_ENTITY = PlayerPartEntity;
        public const int BULLET_HIT_WALL_EVENT_ENTITY = BulletHitWallEventEntity;
        public const int GRENADE_EXPLOSION_EVENT_ENTITY = GrenadeExplosionEventEntity;
        public const int SCENE_WEAPON_ENTITY = SceneWeaponEntity;
        public const int SCENEWEAPON_ENTITY = SceneWeaponEntity;
        public const int BULLET_RAIL_EVENT_ENTITY = BulletRailEventEntity;
        public const int SCENE_BUFF_ENTITY = SceneBuffetEntity;
        public const int MOVE_ENTITY = MoveEntity;
        public const int SHOW_DAMAGE_EVENT_ENTITY = ShowDamageEventEntity;
        public const int PVE_TOWER_ENTITY = NetEntityType.TOWER_ENTITY;
        public const int TOWER_EVENT_ENTITY = NetEntityType.TOWER_EVENT_ENTITY;
        public const int PLAYER_FLASH_ENTITY = NetEntityType.FLASH_EVENT_ENTITY;
        /// <summary>Not among the server's kinds: the next free number.</summary>
        public const int SCENE_MEET_WALL_EVENT_ENTITY = 18;
    }
}

namespace SSJJ.Model.Weapon
{
    public partial class WeaponType
    {
        public const int WEAPON_TYPE_RIFLE = WEAPONTYPE_RIFLE;
        public const int WEAPON_TYPE_KNIFE = WEAPONTYPE_KNIFE;
        public const int WEAPON_TYPE_SNIPERRIFLE = WEAPONTYPE_SNIPER_RIFLE;
        public const int WEAPON_TYPE_SHOTGUN = WEAPONTYPE_SHOTGUN;

        // The shop template's weapon type (TplShopWeaponItem.type): the bag slot it goes in.
        public const int Primary = 1;
        public const int Primary2 = 2;
        public const int Melee = 3;
        public const int Grenade = 4;
        public const int Defuse = 5;
    }

    /// <summary>
    /// The weapon classes BaseWeapon.Type holds (WeaponType's numbering); the other half of this
    /// class is SSJJ/Render/Weapon.cs.
    /// </summary>
    public partial class Weapon
    {
        public const int WEAPON_SECONDARY = SSJJ.Model.Weapon.WeaponType.WEAPONTYPE_PISTOL;
        public const int WEAPON_KNIFE = SSJJ.Model.Weapon.WeaponType.WEAPONTYPE_KNIFE;
        public const int WEAPON_AXE = SSJJ.Model.Weapon.WeaponType.WEAPONTYPE_KNIFE;
        /// <summary>Not among WeaponType's numbers: the next free one.</summary>
        public const int WEAPON_MECH_WARCRAFT = 8;
    }

    /// <summary>Bag slots (PlayerEntity.CurrentWeapon, UserCmd.Weapon), weapon classes and view animation ids.</summary>
    public static class WeaponId
    {
        public const int WS_PRIMARY = 1;
        public const int WS_SECONDARY = 2;
        public const int WS_MELEE = 3;
        public const int WS_BOMB = 4;
        /// <summary>"The other primary gun": a switch request the client turns into a real slot.</summary>
        public const int WS_GUNPRIMARYS = 5;
        public const int WS_GUNSECONDARYS = 6;

        public const int WT_MELEE = WeaponType.WEAPONTYPE_KNIFE;

        public const int ANIM_CLOSE_ATTACK_2 = BaseWeapon.VIEW_FIRE2;
        public const int ANIM_BOMB_THROW = BaseWeapon.VIEW_FIRE1;
    }

    public partial class BaseWeapon
    {
        // Weapon classes for Type (WeaponType's numbering).
        public const int WEAPON_RIFLE = WeaponType.WEAPONTYPE_RIFLE;
        public const int WEAPON_SNIPER = WeaponType.WEAPONTYPE_SNIPER_RIFLE;
        public const int WEAPON_SHOTGUN = WeaponType.WEAPONTYPE_SHOTGUN;
        public const int WEAPON_SILENCER = WeaponType.WEAPONTYPE_PISTOL;
        public const int WEAPON_SWORD = WeaponType.WEAPONTYPE_KNIFE;

        public const int DUCKSTATE_STAND = DuckState.UNDUCK;
        public const int BUTTON_ATTACK1 = ButtonConstant.ATTACK;
        public const int BUTTON_ATTACK2 = ButtonConstant.ATTACK2;

        /// <summary>Button bits as the weapon code names them.</summary>
        public enum Buttons
        {
            IN_ATTACK = ButtonConstant.ATTACK,
            IN_ATTACK2 = ButtonConstant.ATTACK2
        }

        // Slots of a weapon's view (first person) animation list, after the common ones.
        public const int VIEW_FIRE1 = 11;
        public const int VIEW_FIRE2 = 12;
        public const int VIEW_FIRE3 = 13;
        public const int VIEW_FIRE4 = 14;
        public const int VIEW_LASTFIRE1 = 15;
        public const int VIEW_EXIT1 = 16;
        public const int VIEW_READY2Time2 = 17;
        public const int WEAPON_DOUBLE_SCYTHE_VIEW_ATTACK1 = VIEW_FIRE1;
        public const int WEAPON_DOUBLE_SCYTHE_VIEW_ATTACK2 = VIEW_FIRE2;

        // Torso animations (AnimationConstant's numbering).
        public const int TORSO_FIRE1 = AnimationConstant.TORSO_ATTACK2;
        public const int TORSO_EXIT1 = AnimationConstant.TORSO_RAISE;
    }
}
