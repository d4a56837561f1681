using SSJJ.Model;

namespace SSJJ.Control
{
    /// <summary>
    /// Bits of UserCmd.Buttons set by the touch controls: the same bits the PC controls set through
    /// UserCmd's IN_ constants.
    /// </summary>
    public enum ButtonFlags
    {
        BTN_JUMP = UserCmd.IN_JUMP,
        BTN_ATTACK = UserCmd.IN_ATTACK,
        BTN_DUCK = UserCmd.IN_DUCK,
        BTN_RELOAD = UserCmd.IN_RELOAD,
        BTN_ATTACK2 = UserCmd.IN_ATTACK2,
        BTN_USE = UserCmd.IN_SCRIPT0,
        BTN_SKILL2 = UserCmd.IN_SKILLBTN1,
        BTN_OPTIONAL_WEAPON = UserCmd.IN_SKILLBTN2,
        BTN_TACICS = UserCmd.IN_TACTICSSOUND,
        BTN_TWOSIZE = UserCmd.IN_PRIMARYFIRE_FIRST,
        BTN_CLOSE_ATTACK = UserCmd.IN_PRIMARYFIRE_SECOND,
        BTN_GOLD_SKILL = UserCmd.IN_GOLD_SKILL,
        BTN_GoodGame = UserCmd.IN_GOODGAME,
        BTN_PVERESURGENCE = UserCmd.IN_PVE_RELIVE
    }
}
