/*
 * Holds the shared Device instance and a list of special-device entries that can override the tier
 * Device.DeviceLevel computes. LoadSpecialDevice reads special_devices.json and hands the text to
 * the SpecialDevice setter, which parses it into secialDevices. CheckSpecialDevice then matches
 * the lowercased device model against those entries. The list should be loaded before DeviceLevel
 * is first read, because a cached computed tier ignores entries added later.
 */
using UnityEngine;
using System.Collections;

namespace Loader
{
    public class DeviceManager
    {
        public static string BundleVersion
        {
            get
            {
                if (PlatformManager.IsIOS)
                {
                    if (ConfigManager.ResourceConfigFile != null)
                        return ConfigManager.ResourceConfigFile.Version.ToString();
                    else
                        return "1.0";
                }
                else
                {
                    return Application.version;
                }
            }
        }

        public static Device Device = new Device();
        private static string specialDevice = "";
        public static string SpecialDevice
        {
            get
            {
                return specialDevice;
            }
            set
            {
                // A null value is ignored and the earlier list stays. Any other string is stored
                // before parsing, so the getter returns it even when parsing fails.
                if (value == null)
                    return;

                specialDevice = value;
                try
                {
                    secialDevices = JsonUtility.FromJson<SpecialDevices>(specialDevice);
                    // Runs the match at once to log whether this device hits. Reading
                    // Device.DeviceLevel for the message also caches a computed tier when there is
                    // no hit.
                    bool bHit = (CheckSpecialDevice() != 0);
                    string msg = "sepcial device count : " + secialDevices.devices.Length + ", hit : " + bHit.ToString().ToLower();
                    if (Device != null)
                        msg += ", my device level : " + Device.DeviceLevel + ", cpu : " + SystemInfo.processorFrequency + ", mem : " + SystemInfo.systemMemorySize;
                    Debug.Log(msg);
                }
                catch (System.Exception e)
                {
                    Debug.LogError("parse special device error : " + value + ", " + e.Message);
                }

            }
        }
        public static SpecialDevices secialDevices = new SpecialDevices();
        public static int CheckSpecialDevice()
        {
            // Names are compared against the lowercased model, so only lowercase entry names can
            // match. Match 1 is exact, 2 substring, 3 prefix and 4 suffix; other values are
            // skipped. Entries are tried in order and the first nonzero level wins. For example,
            // model ABC-X10 becomes abc-x10, and an entry named abc-x with match 3 and level 1
            // returns 1.
            string deviceName = SystemInfo.deviceModel.ToLower();
            int iDeviceLevel = 0;
            for (int i = 0; i < secialDevices.devices.Length; i++)
            {
                switch (secialDevices.devices[i].match)
                {
                    case 1:
                        if (deviceName == secialDevices.devices[i].name)
                            iDeviceLevel = secialDevices.devices[i].level;
                        break;
                    case 2:
                        if (deviceName.Contains(secialDevices.devices[i].name))
                            iDeviceLevel = secialDevices.devices[i].level;
                        break;
                    case 3:
                        if (deviceName.StartsWith(secialDevices.devices[i].name))
                            iDeviceLevel = secialDevices.devices[i].level;
                        break;
                    case 4:
                        if (deviceName.EndsWith(secialDevices.devices[i].name))
                            iDeviceLevel = secialDevices.devices[i].level;
                        break;
                }
                if (iDeviceLevel != 0)
                    break;
            }
            return iDeviceLevel;
        }
        public static IEnumerator LoadSpecialDevice()
        {
            string url = "special_devices.json";
            string filepath = "";
            // The persistent-data copy is preferred. StreamAssetFileExists only answers from the
            // list that LoadStreamAssetsListFile fills, so that list must be loaded first or the
            // streaming-assets fallback is never taken.
            if (FileManager.PersistentDataFileExist(url))
            {
                filepath = FileManager.PersistentFileWWWPath(url);
            }
            else if (FileManager.StreamAssetFileExists(url))
            {
                filepath = FileManager.StreamFileWWWPath(url);
            }
            else
            {
                Debug.LogError("no special device file found");
                yield break;
            }
            WWW asset = new WWW(filepath);
            yield return asset;

            // A failed read is only logged, and any earlier special-device list stays in place.
            if (!string.IsNullOrEmpty(asset.error))
            {
                Debug.LogError("wrong special device file");
            }
            else
            {
                DeviceManager.SpecialDevice = asset.text;
            }
        }
    }
}
