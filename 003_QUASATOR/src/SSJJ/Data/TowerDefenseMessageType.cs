/*
 * Defines the message kinds of a tower-defense mode as a protobuf-net enum, so each kind travels
 * as its integer value and shows under a fixed name in generated schemas. The values run from 0 to
 * 0x38 (56) with no gaps or repeats, mixing decimal and hex notation. Any code that stores or
 * exchanges these values relies on each number staying tied to its member, so new kinds belong at
 * the end with the next free number.
 */
namespace SSJJ.Data
{
    using ProtoBuf;

    /// <summary>
    /// The explicit contract name keeps the schema type name fixed even if the C# enum is renamed.
    /// </summary>
    [ProtoContract(Name="TowerDefenseMessageType")]
    public enum TowerDefenseMessageType
    {
        /// <summary>
        /// Zero is also default(TowerDefenseMessageType), so a freshly created or unset field of
        /// this type reads as BIOBOMB rather than as "no message".
        /// </summary>
        [ProtoEnum(Name="BIOBOMB", Value=0)]
        BIOBOMB = 0,
        [ProtoEnum(Name="BIOTHUMB", Value=1)]
        BIOTHUMB = 1,
        [ProtoEnum(Name="ATTACKGATE", Value=2)]
        ATTACKGATE = 2,
        [ProtoEnum(Name="GAMESTART", Value=3)]
        GAMESTART = 3,
        [ProtoEnum(Name="READY", Value=4)]
        READY = 4,
        [ProtoEnum(Name="ENEMYWAVE", Value=5)]
        ENEMYWAVE = 5,
        [ProtoEnum(Name="ENEMYELIMINATED", Value=6)]
        ENEMYELIMINATED = 6,
        [ProtoEnum(Name="ENEMYRETREAT", Value=7)]
        ENEMYRETREAT = 7,
        [ProtoEnum(Name="TEAMMATEKILLED", Value=8)]
        TEAMMATEKILLED = 8,
        [ProtoEnum(Name="YOUAREUNDERATTACK", Value=9)]
        YOUAREUNDERATTACK = 9,
        [ProtoEnum(Name="UPGRADE", Value=10)]
        UPGRADE = 10,
        [ProtoEnum(Name="AMMUNITIONSUPPLY", Value=11)]
        AMMUNITIONSUPPLY = 11,
        [ProtoEnum(Name="BREASTWALL", Value=12)]
        BREASTWALL = 12,
        [ProtoEnum(Name="FIRSTAID", Value=13)]
        FIRSTAID = 13,
        [ProtoEnum(Name="LIGHTNINGBOUND", Value=14)]
        LIGHTNINGBOUND = 14,
        [ProtoEnum(Name="AMMUNITIONSUPPLYREADY", Value=15)]
        AMMUNITIONSUPPLYREADY = 15,
        /// <summary>
        /// The move to hex notation keeps the sequence going: 0x10 is 16, straight after
        /// FIRSTAIDREADY's 15.
        /// </summary>
        [ProtoEnum(Name="BREASTWALLREADY", Value=0x10)]
        BREASTWALLREADY = 0x10,
        [ProtoEnum(Name="FIRSTAIDREADY", Value=0x11)]
        FIRSTAIDREADY = 0x11,
        [ProtoEnum(Name="LIGHTNINGBOUNDREADY", Value=0x12)]
        LIGHTNINGBOUNDREADY = 0x12,
        [ProtoEnum(Name="OUTOFAMMO", Value=0x13)]
        OUTOFAMMO = 0x13,
        /// <summary>
        /// Decimal 20 here equals 0x14, so it fits between OUTOFAMMO (0x13) and RELOADAMMO (0x15)
        /// in the run.
        /// </summary>
        [ProtoEnum(Name="AIMATDEADTEAMMATE", Value=20)]
        AIMATDEADTEAMMATE = 20,
        [ProtoEnum(Name="RELOADAMMO", Value=0x15)]
        RELOADAMMO = 0x15,
        [ProtoEnum(Name="LEARNSKILL", Value=0x16)]
        LEARNSKILL = 0x16,
        [ProtoEnum(Name="INDANGER", Value=0x17)]
        INDANGER = 0x17,
        [ProtoEnum(Name="NOTENOUGHMONEY", Value=0x18)]
        NOTENOUGHMONEY = 0x18,
        [ProtoEnum(Name="NOTENOUGHGP", Value=0x19)]
        NOTENOUGHGP = 0x19,
        [ProtoEnum(Name="GIVENFIRSTAID", Value=0x1a)]
        GIVENFIRSTAID = 0x1a,
        [ProtoEnum(Name="DEATHGRASP", Value=0x1b)]
        DEATHGRASP = 0x1b,
        [ProtoEnum(Name="KILLBOSS", Value=0x1c)]
        KILLBOSS = 0x1c,
        [ProtoEnum(Name="RELIVEPLAYER", Value=0x1d)]
        RELIVEPLAYER = 0x1d,
        [ProtoEnum(Name="SWORDSEELVE", Value=0x1e)]
        SWORDSEELVE = 0x1e,
        [ProtoEnum(Name="BOSSBEFALL", Value=0x1f)]
        BOSSBEFALL = 0x1f,
        [ProtoEnum(Name="MOREZOMBIE", Value=0x20)]
        MOREZOMBIE = 0x20,
        [ProtoEnum(Name="PARTICLE", Value=0x21)]
        PARTICLE = 0x21,
        [ProtoEnum(Name="WEAPONFLASH", Value=0x22)]
        WEAPONFLASH = 0x22,
        [ProtoEnum(Name="NEARENERGYDEVICE", Value=0x23)]
        NEARENERGYDEVICE = 0x23,
        /// <summary>
        /// From here the ProtoEnum names carry underscores that the C# identifiers drop, so
        /// TITAN_RUSH is the schema name and TITANRUSH the code name; renaming the member leaves
        /// the schema name and the value unchanged.
        /// </summary>
        [ProtoEnum(Name="TITAN_RUSH", Value=0x24)]
        TITANRUSH = 0x24,
        [ProtoEnum(Name="TITAN_JUMP_ATTACK", Value=0x25)]
        TITANJUMPATTACK = 0x25,
        [ProtoEnum(Name="TITAN_MISSILE", Value=0x26)]
        TITANMISSILE = 0x26,
        [ProtoEnum(Name="GET_ENERGY", Value=0x27)]
        GETENERGY = 0x27,
        /// <summary>
        /// MONEYNOTENOUGH (40) and NOTENOUGHMONEY (0x18, i.e. 24) are separate members with
        /// separate numbers, so merging them would move one kind to a different value.
        /// </summary>
        [ProtoEnum(Name="MONEY_NOT_ENOUGH", Value=40)]
        MONEYNOTENOUGH = 40,
        [ProtoEnum(Name="STAR_NOT_ENOUGH", Value=0x29)]
        STARNOTENOUGH = 0x29,
        [ProtoEnum(Name="PICKUP_SCENEWEAPON", Value=0x2a)]
        PICKUPSCENEWEAPON = 0x2a,
        [ProtoEnum(Name="COPY_WEAPON", Value=0x2b)]
        COPYWEAPON = 0x2b,
        [ProtoEnum(Name="BECURSE", Value=0x2c)]
        BECURSE = 0x2c,
        [ProtoEnum(Name="ONTRRIGER", Value=0x2d)]
        ONTRRIGER = 0x2d,
        [ProtoEnum(Name="DOORINACTIVE", Value=0x2e)]
        DOORINACTIVE = 0x2e,
        [ProtoEnum(Name="DOORACTIVE", Value=0x2f)]
        DOORACTIVE = 0x2f,
        [ProtoEnum(Name="DOORBREAK", Value=0x30)]
        DOORBREAK = 0x30,
        [ProtoEnum(Name="LASTFIVEMNOTICE", Value=0x31)]
        LASTFIVEMNOTICE = 0x31,
        [ProtoEnum(Name="LASTONEMNOTICE", Value=0x32)]
        LASTONEMNOTICE = 0x32,
        [ProtoEnum(Name="YINBAODAN", Value=0x33)]
        YINBAODAN = 0x33,
        [ProtoEnum(Name="CHAOSHENGBO", Value=0x34)]
        CHAOSHENGBO = 0x34,
        [ProtoEnum(Name="ZUZHOU", Value=0x35)]
        ZUZHOU = 0x35,
        [ProtoEnum(Name="GOLDWEAPONRELIVE", Value=0x36)]
        GOLDWEAPONRELIVE = 0x36,
        [ProtoEnum(Name="HEIGHT_LEVEL_WARNING", Value=0x37)]
        HEIGHTLEVELWARNING = 0x37,
        /// <summary>
        /// 0x38 is 56, the highest value in use, so the next member would take 0x39 (57).
        /// </summary>
        [ProtoEnum(Name="BOSS_KUANG_LUANG", Value=0x38)]
        BOSSKUANGLUANG = 0x38
    }
}
