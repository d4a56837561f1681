namespace SSJJ.Model
{
    /// <summary>
    /// Button bits of a command that the controls set (WindowsControl, and MobileControl through
    /// ButtonFlags), in ButtonConstant's numbering where it names the action: right button 512,
    /// fire 64, jump 32, duck 128, use/demolition and add-clip ("E", script 0) 2048, skill 4096,
    /// hero skill 16384, throw own weapon 1024, tactics sound 262144. The actions ButtonConstant
    /// does not name take bits it leaves free.
    /// </summary>
    public partial class UserCmd
    {
        public const int IN_ATTACK2 = ButtonConstant.ATTACK2;
        public const int IN_PRIMARYFIRE = ButtonConstant.ATTACK;
        public const int IN_JUMP = ButtonConstant.JUMP;
        public const int IN_DUCK = ButtonConstant.DUCK;
        public const int IN_SCRIPT0 = ButtonConstant.DEMOLITION;
        public const int IN_SKILLBTN1 = ButtonConstant.SKILL;
        public const int IN_SKILLBTN2 = ButtonConstant.HEROSKILL;
        public const int IN_THEOWNWEP = ButtonConstant.THROWWEAPON;
        public const int IN_TACTICSSOUND = ButtonConstant.TACTICSSOUND;
        /// <summary>With the fire bit: the scope's first and second zoom shot.</summary>
        public const int IN_PRIMARYFIRE_FIRST = 1 << 16;
        public const int IN_PRIMARYFIRE_SECOND = 1 << 17;
        public const int IN_GOLD_SKILL = 1 << 19;
        public const int IN_GOODGAME = 1 << 20;
        public const int IN_PVE_RELIVE = 1 << 21;
        /// <summary>Changing the gear of a PVE auto-fire weapon.</summary>
        public const int IN_GEAR_RELOAD = 1 << 22;
    }
}
