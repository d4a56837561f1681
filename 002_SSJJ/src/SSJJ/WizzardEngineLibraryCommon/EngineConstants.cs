namespace SSJJ.WizzardEngineLibraryCommon
{
    /// <summary>
    /// The opCodes of IEngine.updateDynamicEntity under the names its callers use: WeEntityManager
    /// adds on 0, removes on 1 and updates on 2 (EngineConstant.EOP_ADD, EOP_REMOVE, EOP_UPDATE).
    /// </summary>
    public static class DynamicEntityHandleType
    {
        public const int REMOVE = EngineConstant.EOP_REMOVE;
        public const int UPDATE = EngineConstant.EOP_UPDATE;
    }

    /// <summary>
    /// A player's collision entity is kept up to date each frame, so its value is the update opCode.
    /// </summary>
    public enum DynamicEntityType
    {
        entityTypePlayer = EngineConstant.EOP_UPDATE
    }

    public static class EngineConstants
    {
        /// <summary>
        /// An entity gone from the snapshot is cleared from the scene: the remove opCode.
        /// </summary>
        public enum SceneEntityTypeConstants
        {
            CLEAR = EngineConstant.EOP_REMOVE
        }
    }

    /// <summary>
    /// Bits of PlayerEntity.PlayerStateFlag that the engine reads. SkipHit is the state that masks
    /// teammates' movement (PlayerStateTypeConstant.PLAYER_MASKMOVE_TEAM): moving teammates are not traced.
    /// </summary>
    public static class EnumEntityState
    {
        public const uint SkipHit = (uint)SSJJ.Model.PlayerStateTypeConstant.PLAYER_MASKMOVE_TEAM;
    }
}
