/*
 * Defines the battle-side mode enums for bag, C4, knife, precise attack, relive, skill, squat and
 * weapon, plus MechSkillType, MissileType, GameMessageType and a small Message record. Most mode
 * enums keep None at 0 and carry an Unkown member.
 */
namespace SSJJ.Battle {
    public enum BagMode {
        None = 0,
        CanChange = 1,
        CannotChange = 2,
        Unkown = 3
    }

    public enum C4Mode {
        None = 0,
        PoliceDeactive = 1,
        PoliceActive = 2,
        RobberWithC4Deactive = 3,
        RobberWithC4Active = 4,
        RobberWithoutC4 = 5,
        Unkown = 6
    }

    public enum GameMessageType {
        FLEEOVER = 0,
        GAMESTART = 1,
        HALFOVER = 2,
        WAITPLAYER = 3,
        RESURRECTION = 4
    }

    public enum KnifeMode {
        None = 0,
        AutoKnife = 1,
        AutoSecondaryKnife = 2,
        Unkown = 3
    }

    public enum MechSkillType {
        InCD = 0,
        InActive = 1,
        Active = 2
    }

    /// <summary>
    /// Pairs a numeric id with its text; being internal, it is visible only inside this assembly.
    /// </summary>
    internal struct Message {
        public int id;
        public string message;
    }

    public enum MissileType {
        Bullet = 0,
        Missile = 1
    }

    public enum PreciseAttackMode {
        None = 0,
        Aim = 1,
        Zooming = 2,
        Fire = 3,
        /// <summary>
        /// Unkown is 4 here but not the last member: NoPrecise and WaitFire follow as 5 and 6, so
        /// Unkown cannot serve as an upper bound.
        /// </summary>
        Unkown = 4,
        NoPrecise = 5,
        WaitFire = 6
    }

    public enum ReliveMode {
        None = 0,
        CanRelive = 1,
        CannotRelive = 2,
        AutoRelive = 3,
        Unkown = 4
    }

    public enum SkillMode {
        None = 0,
        On = 1,
        Off = 2,
        Unkown = 3
    }

    public enum SquatMode {
        None = 0,
        CanSquat = 1,
        AutoSquat = 2,
        CannotSquat = 3,
        Unkown = 4
    }

    public enum WeaponMode {
        None = 0,
        Gun = 1,
        Knife = 2,
        HeroKnife = 3,
        HeroGun = 4,
        SniperRifle = 5,
        Bomb = 6,
        C4 = 7,
        Paw = 8,
        Observer = 9,
        Queen = 10,
        Death_Ray = 11,
        MechNear = 12,
        MechFar = 13,
        /// <summary>
        /// Empty is the highest value, 14; WeaponMode has no Unkown member.
        /// </summary>
        Empty = 14
    }
}
