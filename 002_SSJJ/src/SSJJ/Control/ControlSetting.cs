/*
 * Holds the player's movement-hand choice and auto-attack mode, with toggles that step through
 * each setting or set it directly.
 */
namespace SSJJ.Control
{
    public enum AutoAttackEnum
    {
        LeftAutoAttack,
        RightAutoAttack,
        BothAutoAttack,
        EndAutoAttack
    }

    public class ControlSetting
    {
        public MoveHandEnum MoveHand = MoveHandEnum.LeftHandMove;
        public AutoAttackEnum AutoAttackMode = AutoAttackEnum.LeftAutoAttack;

        public void ChangeMoveHand()
        {
            if (MoveHand == MoveHandEnum.LeftHandMove)
                MoveHand = MoveHandEnum.RightHandMove;
            else
                MoveHand = MoveHandEnum.LeftHandMove;
        }

        public void ChangeMoveHand(MoveHandEnum hand)
        {
            MoveHand = hand;
        }

        /// <summary>
        /// Cycles Left to Right to Both and back to Left; EndAutoAttack is left unchanged.
        /// </summary>
        public void ChangeAutoAttackMode()
        {
            if (AutoAttackMode == AutoAttackEnum.LeftAutoAttack)
                AutoAttackMode = AutoAttackEnum.RightAutoAttack;
            else if (AutoAttackMode == AutoAttackEnum.RightAutoAttack)
                AutoAttackMode = AutoAttackEnum.BothAutoAttack;
            else if (AutoAttackMode == AutoAttackEnum.BothAutoAttack)
                AutoAttackMode = AutoAttackEnum.LeftAutoAttack;
        }

        public void ChangeAutoAttackMode(AutoAttackEnum mode)
        {
            AutoAttackMode = mode;
        }
    }
}
