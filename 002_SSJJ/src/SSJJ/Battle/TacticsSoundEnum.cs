using SSJJ.Sound;

namespace SSJJ.Battle
{
    /// <summary>
    /// Tactics messages sent by index with BattleGameManager.SendTacticsSound. In bounty mode the
    /// only message TacticsSound registers is the request for backup, which the bounty UI's "give
    /// me a gun" button sends.
    /// </summary>
    public enum TacticsSoundEnum
    {
        CAN_I_HAVE_A_GUN = (int)TacticsSound.TacticsSoundType.Needbackup
    }
}
