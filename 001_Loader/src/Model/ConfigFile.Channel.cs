namespace Loader.Model
{
	public partial class ConfigFile
	{
		/// <summary>
		/// The channel's name from the config's "channel" element (null when the config has none).
		/// </summary>
		public string Channel
		{
			get
			{
				return GetConfigString("channel");
			}
			set
			{
				configs["channel"] = value;
			}
		}
	}
}
