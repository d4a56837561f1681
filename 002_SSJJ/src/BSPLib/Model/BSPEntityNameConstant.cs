namespace BSPLib.Model
{
    /// <summary>
    /// Entity class names and keys used when reading map entities.
    /// </summary>
    public class BSPEntityNameConstant
    {
        public const string BREAK = "Info_Point_Break";
        public const string GRIDSIZE = "gridsize";
        public const string ORIGIN = "origin";
        public const string RADIUS = "radius";
        public const string AMBIENT = "ambient";
        public const string WORLDSPAWN = "worldspawn";
        public const string CTSpawnPoint = "info_player_start_CT";
        public const string TSpawnPoint = "info_player_start_T";
        public const string ISpawnPoint = "info_player_start_I";

    }
}
