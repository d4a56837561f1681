/*
 * Reports device information and sorts the hardware into capability tiers. Most virtual members
 * return a neutral default (empty string, zero, false or null) and their setters discard the
 * value, so an override decides what real data is reported. The two JSON builders read several of
 * those virtual members, so overridden values appear in their output. MemoryLevel and DeviceLevel
 * compute tiers 1 to 3 from SystemInfo and cache them in fields that start at -100. DeviceLevel
 * first defers to DeviceManager.CheckSpecialDevice, so a matching special-device entry replaces
 * the computed tier.
 */
using UnityEngine;
using System;

namespace Loader
{
    public class Device
    {
        /// <summary>
        /// -100 marks a level not yet computed. DeviceLevel caches its computed tier here, but a
        /// special-device level is returned without being stored.
        /// </summary>
        private int deviceLevel = -100;
        /// <summary>
        /// Uses the same -100 sentinel; once MemoryLevel has set it, SystemInfo is not read again
        /// for this object.
        /// </summary>
        private int memoryLevel = -100;
        public virtual string PlatformID
        {
            get
            {
                return PlatformManager.PlatformID;
            }
        }

        public virtual float SDKVersion
        {
            get
            {
                return 0;
            }
        }

        public virtual string DeviceIMEI
        {
            get
            {
                return "";
            }
        }

        public virtual string DeviceMac
        {
            get
            {
                return "";
            }
        }

        public virtual string DeviceSerial
        {
            get
            {
                return "";
            }
        }

        public virtual string DeviceManufacturer
        {
            get
            {
                return "";
            }
        }

        public virtual string DeviceModel
        {
            get
            {
                return "";
            }
        }

        public virtual int DeviceCPUFreq
        {
            get
            {
                return 0;
            }
        }

        public virtual string DeviceCPUName
        {
            get
            {
                return "";
            }
        }

        public virtual long DeviceMemoryTotal
        {
            get
            {
                return 0;
            }
        }

        public virtual long DeviceMemoryAvaliable
        {
            get
            {
                return 0;
            }
        }

        public virtual string UmengDeviceToken
        {
            get
            {
                return "";
            }
        }

        public virtual string UmengAppKey
        {
            get
            {
                return "";
            }
        }

        public virtual string UmengChannel
        {
            get
            {
                return "";
            }
        }

        public virtual string GetMetaData
        {
            get
            {
                return "";
            }
        }


        public virtual string ClipboardData
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        public virtual bool PushServiceEnabled
        {
            get
            {
                return false;
            }
            set
            {

            }
        }

        int widthValue = 0;
        int hightValue = 0;

        public virtual int width
        {
            get
            {
                return widthValue;
            }
            set
            {
                widthValue = value;
            }
        }

        public virtual int hight
        {
            get
            {
                return hightValue;
            }
            set
            {
                hightValue = value;
            }
        }

        public virtual int MemoryLevel
        {
            get
            {
                if (memoryLevel != -100)
                    return memoryLevel;

                // Maps systemMemorySize in MB to a tier: below 800 is 1, 800 to 1599 is 2, and
                // 1600 or more is 3. For example, 1024 gives 2 and exactly 1600 gives 3, whereas
                // DeviceLevel needs more than 1600 for its top tier.
                int mem = SystemInfo.systemMemorySize;
                if (mem < 800)
                    memoryLevel = 1;
                else if (mem < 1600)
                    memoryLevel = 2;
                else
                    memoryLevel = 3;
                return memoryLevel;
            }
        }

        public virtual int DeviceLevel
        {
            get
            {
                if (deviceLevel != -100)
                    return deviceLevel;
                // A nonzero special level is returned before anything is cached, so the list is
                // checked again on every call while the field stays at -100. If this returns 0 and
                // a tier is cached below, entries loaded later no longer change this object's
                // level.
                int iSpecialDeviceLevel = DeviceManager.CheckSpecialDevice();
                if (iSpecialDeviceLevel != 0)
                    return iSpecialDeviceLevel;

                // The checks run in sequence and each match overwrites the one before, so the last
                // matching rule decides. For example, a frequency of 0 first gives 2, and the next
                // check (0 <= 1200) turns it into 1.
                if (SystemInfo.processorFrequency == 0 ||
                    SystemInfo.systemMemorySize == 0)
                    deviceLevel = 2;
                if (SystemInfo.processorFrequency <= 1200 ||
                    SystemInfo.systemMemorySize <= 850)
                    deviceLevel = 1;
                // Both tier-3 rules need more than 1600 MB, plus either a clock above 1600 MHz or
                // at least 8 cores. For example, 2000 MHz with 3000 MB gives 3, while 1400 MHz,
                // 1200 MB and 4 cores match no rule.
                if (SystemInfo.processorFrequency > 1600 &&
                    SystemInfo.systemMemorySize > 1600)
                    deviceLevel = 3;
                if (SystemInfo.processorCount >= 8 &&
                    SystemInfo.systemMemorySize > 1600)
                    deviceLevel = 3;
                // No rule matched, as in the 1400 MHz, 1200 MB, 4-core case, so the middle tier 2
                // is used.
                if (deviceLevel == -100)
                    deviceLevel = 2;
                // Every computed result on iOS becomes 3; only a special-device hit, returned
                // earlier, gives iOS a different level.
                if (PlatformManager.IsIOS)
                    deviceLevel = 3;
                return deviceLevel;
            }
        }

        public virtual string DeviceID
        {
            get
            {
                // Lowercases the Unity identifier. The JSON builders send the raw value under sn,
                // so the two can differ in case.
                return SystemInfo.deviceUniqueIdentifier.ToLower();
            }
        }

        public virtual string DeviceInfoSummaryJson
        {
            get
            {
                // Every field is appended with a trailing comma. The Substring below strips the
                // final comma and closes the object, so a field added at the end must keep that
                // comma.
                string strJson = "{";
                strJson += "\"sn\":\"" + SystemInfo.deviceUniqueIdentifier + "\",";
                strJson += "\"plat\":\"" + PlatformID + "\",";
                strJson += "\"sdk\":\"" + SDKVersion + "\",";
                strJson += "\"mfr\":\"" + DeviceManufacturer + "\",";
                // Reads SystemInfo.deviceModel rather than the virtual DeviceModel, so overriding
                // DeviceModel does not change this field.
                strJson += "\"model\":\"" + SystemInfo.deviceModel + "\",";
                strJson += "\"serial\":\"" + DeviceSerial + "\",";
                strJson += "\"imei\":\"" + DeviceIMEI + "\",";
                strJson += "\"mac\":\"" + DeviceMac + "\",";
                strJson += "\"cpu\":\"" + SystemInfo.processorType + "\",";
                // cpu_cnt is written as a quoted string, while cpu_frq, mem_tot and mem_avl are
                // bare numbers; a consumer must accept both forms.
                strJson += "\"cpu_cnt\":\"" + SystemInfo.processorCount + "\",";
                strJson += "\"cpu_frq\":" + SystemInfo.processorFrequency + ",";
                strJson += "\"mem_tot\":" + SystemInfo.systemMemorySize + ",";
                // mem_avl comes from the virtual member, but mem_tot reads SystemInfo directly
                // rather than DeviceMemoryTotal.
                strJson += "\"mem_avl\":" + DeviceMemoryAvaliable + ",";
                strJson += "\"gra\":\"" + SystemInfo.graphicsDeviceName + "\",";
                strJson = strJson.Substring(0, strJson.Length - 1) + "}";

                return strJson;
            }
        }

        public virtual string DeviceInfoDetailJson
        {
            get
            {
                // Writes the same fields as DeviceInfoSummaryJson in the same order, then the
                // graphics-device details, with the same trailing-comma trimming.
                string strJson = "{";
                strJson += "\"sn\":\"" + SystemInfo.deviceUniqueIdentifier + "\",";
                strJson += "\"plat\":\"" + PlatformID + "\",";
                strJson += "\"sdk\":\"" + SDKVersion + "\",";
                strJson += "\"mfr\":\"" + DeviceManufacturer + "\",";
                strJson += "\"model\":\"" + SystemInfo.deviceModel + "\",";
                strJson += "\"serial\":\"" + DeviceSerial + "\",";
                strJson += "\"imei\":\"" + DeviceIMEI + "\",";
                strJson += "\"mac\":\"" + DeviceMac + "\",";
                strJson += "\"cpu\":\"" + SystemInfo.processorType + "\",";
                strJson += "\"cpu_cnt\":\"" + SystemInfo.processorCount + "\",";
                strJson += "\"cpu_frq\":" + SystemInfo.processorFrequency + ",";
                strJson += "\"mem_tot\":" + SystemInfo.systemMemorySize + ",";
                strJson += "\"mem_avl\":" + DeviceMemoryAvaliable + ",";
                strJson += "\"gra\":\"" + SystemInfo.graphicsDeviceName + "\",";
                strJson += "\"gra_id\":\"" + SystemInfo.graphicsDeviceID + "\",";
                strJson += "\"gra_typ\":\"" + SystemInfo.graphicsDeviceType + "\",";
                strJson += "\"gra_vdr\":\"" + SystemInfo.graphicsDeviceVendor + "\",";
                strJson += "\"gra_vid\":\"" + SystemInfo.graphicsDeviceVendorID + "\",";
                strJson += "\"gra_ver\":\"" + SystemInfo.graphicsDeviceVersion + "\",";
                strJson += "\"gra_mem\":\"" + SystemInfo.graphicsMemorySize + "\",";
                strJson += "\"gra_mt\":\"" + SystemInfo.graphicsMultiThreaded + "\",";
                strJson += "\"gra_sl\":\"" + SystemInfo.graphicsShaderLevel + "\",";
                strJson = strJson.Substring(0, strJson.Length - 1) + "}";

                return strJson;
            }
        }

        public virtual string AddLocalNotification(string title, string content, string ticker, DateTime time)
        {
            return "";
        }

        public virtual void CancelLocalNotification(string id)
        {

        }

        public virtual void ClearLocalNotification()
        {

        }

        public virtual void SendChannelMessage(string name, string data)
        {

        }


        public virtual void SendChannelData(string name, string args, byte[] data)
        {

        }

        public virtual void PlayMovie(string name, string args)
        {
        }

        public virtual void RestartApp()
        {
        }

        public virtual void InstallApk(string apk)
        {

        }

        /// <summary>
        /// The default returns host unchanged, so callers get the address they passed in.
        /// </summary>
        public virtual string GetIPV6(string host)
        {
            return host;
        }
    }
}
