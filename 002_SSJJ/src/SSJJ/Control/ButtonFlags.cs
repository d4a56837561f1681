using SSJJ.Model;

namespace SSJJ.Control
{
    /// <summary>
    /// Bits of UserCmd.Buttons set by the touch controls. Where ButtonConstant names the bit it is
    /// used (attack 64, jump 32, duck 128, reload 256, secondary attack 512, use/demolition 2048,
    /// skill 4096, hero skill 16384, tactics sound 262144); the touch-only actions take bits
    /// ButtonConstant leaves free.
    /// </summary>
    public enum ButtonFlags
    {
        BTN_JUMP = ButtonConstant.JUMP,
        BTN_ATTACK = ButtonConstant.ATTACK,
        BTN_DUCK = ButtonConstant.DUCK,
        BTN_RELOAD = ButtonConstant.RELOAD,
        BTN_ATTACK2 = ButtonConstant.ATTACK2,
        BTN_USE = ButtonConstant.DEMOLITION,
        BTN_SKILL2 = ButtonConstant.SKILL,
        BTN_OPTIONAL_WEAPON = ButtonConstant.HEROSKILL,
        BTN_TACICS = ButtonConstant.TACTICSSOUND,
        BTN_TWOSIZE = 1 << 16,
        BTN_CLOSE_ATTACK = 1 << 17,
        BTN_GOLD_SKILL = 1 << 19,
        BTN_GoodGame = 1 << 20,
        BTN_PVERESURGENCE = 1 << 21
    }
}
