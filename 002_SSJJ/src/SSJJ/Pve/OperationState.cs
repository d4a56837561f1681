using SSJJ.Model;

namespace SSJJ.Pve
{
    /// <summary>
    /// Movement operations whose bounding box BoundBoxConfig gives by duck state; the duck jump
    /// uses the DuckState.DUCK_JUMP box.
    /// </summary>
    public static class OperationState
    {
        public const int OperationID_duckJump = DuckState.DUCK_JUMP;
    }
}
