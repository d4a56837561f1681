namespace SSJJ.Lobby
{
    /// <summary>Kind of a local resource the lobby loads: a sprite of an atlas, or another asset.</summary>
    public enum AssetType
    {
        AssetTypeATLASSTAGING,
        AssetTypeOTHER,
    }
}
