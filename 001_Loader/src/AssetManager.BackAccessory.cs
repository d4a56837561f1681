namespace Loader
{
	public partial class AssetManager
	{
		/// <summary>
		/// The bundle of the back accessory shown now (the lobby sets it before loading, and unloads the old one).
		/// </summary>
		public static string BackAccessoryBundleName;
	}
}
