/*
 * Picks a device tier from 1 to 3, checking a list of special phone models first and then CPU
 * speed, core count, memory and platform. Until ReloadDeviceLevel or the setter writes the cached
 * field, DeviceLevel reports the tier held by Loader.DeviceManager, and MemoryLevel is a separate
 * tier based on RAM alone.
 */
using UnityEngine;
using Loader;
using SSJJ.Manager;
namespace SSJJ.Manager
{
    // 设备管理
    public partial class NewDeviceManager
    {
        private static int deviceLevel = -100;
        public static int DeviceLevel
        {
            get
            {
                if (deviceLevel == -100)
                    return Loader.DeviceManager.Device.DeviceLevel;
                else
                    return deviceLevel;
            }
            set
            {
                deviceLevel = value;
            }
        }

        /// <summary>
        /// Memory is read in megabytes, so 1200 MB gives 2 and 850 MB also gives 2.
        /// </summary>
        public static int MemoryLevel
        {
            get
            {
                if (SystemInfo.systemMemorySize < 850)
                    return 1;
                else if (SystemInfo.systemMemorySize < 1600)
                    return 2;
                else
                    return 3;
            }
        }

        // 遍历特殊机型
        public static int CheckSpecialDevice()
        {
            // The model is lowercased before matching, so list names containing capitals never
            // match.
            string mode = SystemInfo.deviceModel.ToLower();
            int level = 0;

            foreach (Loader.SpecialDevice device in Loader.DeviceManager.secialDevices.devices)
            {
                // Match codes: 1 is equal, 2 is contains, 3 is starts with and 4 is ends with; any
                // other value skips the entry.
                switch (device.match)
                {
                    case 1:
                        if (mode == device.name)
                        {
                            level = device.level;
                        }
                        break;
                    case 2:
                        if (mode.Contains(device.name))
                        {
                            level = device.level;
                        }
                        break;
                    case 3:
                        if (mode.StartsWith(device.name))
                        {
                            level = device.level;
                        }
                        break;
                    case 4:
                        if (mode.EndsWith(device.name))
                        {
                            level = device.level;
                        }
                        break;
                    default:
                        break;
                }

                // The first entry with a nonzero level wins, so list order decides between
                // overlapping entries, and a matching entry whose level is 0 counts as no match.
                if (level != 0)
                {
                    break;
                }
            }

            return level;
        }

        public static int ReloadDeviceLevel()
        {
            // 1.先检测特殊机型
            int devicelevel = CheckSpecialDevice();
            // A special-model hit returns early, so it also skips the iOS override below.
            if (devicelevel != 0)
            {
                deviceLevel = devicelevel;
                return devicelevel;
            }

            // 2.再判斷CPU频率和内存大小
            if (SystemInfo.processorFrequency == 0 || SystemInfo.systemMemorySize == 0) deviceLevel = 2;
            // Later checks overwrite earlier ones: 2000 MHz with 2000 MB passes this line and then
            // ends at 3 on the next.
            if (SystemInfo.processorFrequency <= 1200 || SystemInfo.systemMemorySize < 850) deviceLevel = 1;
            if (SystemInfo.processorFrequency > 1600 && SystemInfo.systemMemorySize > 1600) deviceLevel = 3;

            // 8核以上且内存足够的手机按高配处理
            if (SystemInfo.processorCount >= 8 && SystemInfo.systemMemorySize > 1600)
            {
                deviceLevel = 3;
            }
            //默认中
            if (deviceLevel == -100)
                deviceLevel = 2;

            //根据平台微调
            //ios直接高配
            if (Loader.PlatformManager.IsIOS)
                deviceLevel = 3;

            // The default only applies while the field is still -100, so on a later call where no
            // check matches, for example 1400 MHz with 1200 MB, the previous level is kept.
            return deviceLevel;
        }
    }
}
