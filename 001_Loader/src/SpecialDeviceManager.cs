/*
 * Serializable containers holding an array of devices, each with name, match and level.
 */
using UnityEngine;

namespace Loader
{
	[System.Serializable]
	public class SpecialDevices 
	{
		public SpecialDevice[] devices;
	}

	[System.Serializable]
	public class SpecialDevice
	{
		public string name;
		public int match;
		public int level;
	}
}
