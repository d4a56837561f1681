/*
 * Serializable name, group and value string entries, plus a wrapper holding an array of them.
 */
using System;
using Loader;

namespace Loader.Model
{
    [Serializable]
    public class OnlineConfig
    {
		public string name;
		public string group;
		public string value;
    }

    [Serializable]
    public class OnlineConfigs
    {
		public OnlineConfig[] configs;
    }
}
