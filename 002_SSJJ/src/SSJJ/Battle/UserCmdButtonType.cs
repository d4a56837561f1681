using SSJJ.Model;

namespace SSJJ.Battle
{
    /// <summary>
    /// Bits of UserCmd.Buttons by mouse button: the left button is the attack bit of ButtonConstant.
    /// </summary>
    public enum UserCmdButtonType
    {
        MOUSE1 = ButtonConstant.ATTACK
    }
}
