namespace SSJJ.Battle
{
    /// <summary>
    /// Overhead labels in the mech modes (PlayerTopUIManager.TopUIFactory picks it for
    /// Rule.isMechRule): the name and killer title that BaseTopUI draws, with no life bar.
    /// </summary>
    public class MechTopUI : BaseTopUI
    {
    }
}
