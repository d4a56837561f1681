/*
 * Chooses a render resolution from a quality level of 1 to 3 and remembers the chosen level. The
 * native screen size is read once and cached; it caps each level's resolution and fixes the aspect
 * ratio. CanSetQuality decides which levels the device and screen allow. SetQuality checks it,
 * persists the level, then switches Screen to a fullscreen resolution scaled to the native aspect.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace SSJJ.Manager
{
    public class QualityManager
    {
        /// <summary>
        /// -1 means the level has not yet been read from user data or derived from the device
        /// level.
        /// </summary>
        private static int currentLevel = -1;
        /// <summary>
        /// 0 means not yet known; the first non-zero value is kept for the rest of the run.
        /// </summary>
        private static int originalScreenWidth = 0;
        private static int originalScreenHeight = 0;

        /// <summary>
        /// Reads a "width" property from the device object by reflection when its type has one,
        /// otherwise uses Screen.currentResolution. The setter writes only while the cache is 0, so
        /// once the getter has run, later sets are ignored.
        /// </summary>
        public static int OriginalScreenWidth
        {
            get
            {
                if (originalScreenWidth != 0)
                    return originalScreenWidth;

                Type type = Loader.DeviceManager.Device.GetType();
                bool hasMethodInfo = type.GetProperty("width") != null;
                if (hasMethodInfo)
                    originalScreenWidth = (int) type.GetProperty("width").GetValue(Loader.DeviceManager.Device, null);
                else
                    originalScreenWidth = Screen.currentResolution.width;

                return originalScreenWidth;
            }
            set
            {
                if (originalScreenWidth == 0)
                    originalScreenWidth = value;
            }
        }

        /// <summary>
        /// Same caching and first-value-wins setter as OriginalScreenWidth, with
        /// Screen.currentResolution.height as the fallback.
        /// </summary>
        public static int OriginalScreenHeight
        {
            get
            {
                if (originalScreenHeight != 0)
                    return originalScreenHeight;

                Type type = Loader.DeviceManager.Device.GetType();
                PropertyInfo methodInfo = type.GetProperty("hight");
                if (methodInfo == null)
                    methodInfo = type.GetProperty("hight");
                bool hasMethodInfo = methodInfo != null;
                if (hasMethodInfo)
                    originalScreenHeight = (int) methodInfo.GetValue(Loader.DeviceManager.Device, null);
                else
                    originalScreenHeight = Screen.currentResolution.height;

                return originalScreenHeight;
            }
            set
            {
                if (originalScreenHeight == 0)
                    originalScreenHeight = value;
            }
        }

        /// <summary>
        /// A saved "quality_level" takes priority. Without one, device level 1 maps to quality 1,
        /// device level 3 to quality 3, and any other device level to 2. The private setter ignores
        /// values outside 1–3 and saves the values it accepts.
        /// </summary>
        public static int CurrentLevel
        {
            get
            {
                if (currentLevel == -1)
                {
                    if (Loader.UserDataManager.UserDataExist("quality_level"))
                    {
                        currentLevel = Loader.UserDataManager.GetUserDataInt("quality_level");
                    }
                    else
                    {
                        // 根据机器信息设置画质档位
                        if (NewDeviceManager.DeviceLevel == 1)
                            currentLevel = 1;
                        else if (NewDeviceManager.DeviceLevel == 3)
                            currentLevel = 3;
                        else
                            currentLevel = 2;
                    }
                }

                return currentLevel;
            }
            private set
            {
                if (value >= 1 && value <= 3)
                {
                    currentLevel = value;
                    Loader.UserDataManager.SetUserData("quality_level", value);
                }
            }
        }



        /// <summary>
        /// Levels 1 and 2 are fixed 16:9 sizes. Level 3 is 1280×720, except on iOS devices of level
        /// 3, which use the native size. Any other level leaves both dimensions at 0.
        /// </summary>
        private static Resolution getQualityReslution(int level = 0)
        {
            var resolution = new Resolution();
            switch (level)
            {
                case 1:
                    {
                        resolution.width = 800;
                        resolution.height = 450;
                        break;
                    }
                case 2:
                    {
                        resolution.width = 1024;
                        resolution.height = 576;
                        break;
                    }
                case 3:
                    {
                        if (Loader.PlatformManager.IsIOS && NewDeviceManager.DeviceLevel == 3){
                            resolution.width = OriginalScreenWidth;
                            resolution.height = OriginalScreenHeight;
                        }
                        else{
                            resolution.width = 1280;
                            resolution.height = 720;
                        }
                        break;
                    }
            }
            // Caps at the native size: on a 960×540 screen, level 2's width of 1024 exceeds 960,
            // so the result becomes 960×540.
            if (resolution.width > OriginalScreenWidth)
            {
                resolution.width = OriginalScreenWidth;
                resolution.height = OriginalScreenHeight;
            }

            return resolution;
        }

        /// <summary>
        /// Device level 1 allows only quality 1 or 2 on every platform. Other iOS devices accept
        /// any positive level. Other devices are limited by native width: above 1024, any positive
        /// level; 801–1024, levels 1 and 2; 800 or less, only level 1.
        /// </summary>
        public static bool CanSetQuality(int level = 0)
        {
            if (Loader.PlatformManager.IsIOS)
            {
                switch (NewDeviceManager.DeviceLevel)
                {
                    case 1:
                        return level == 1 || level == 2;
                    default:
                        return level > 0;
                }
            }
            else
            {
                switch (NewDeviceManager.DeviceLevel)
                {
                    case 1:
                        return level == 1 || level == 2;
                    default:
                        break;
                }
                if (OriginalScreenWidth > 1024)
                    return level > 0;
                else if (OriginalScreenWidth > 800)
                    return level <= 2 && level > 0;
                else
                    return level == 1;
            }
        }

        /// <summary>
        /// set screen resolution by quality level.	
        /// </summary>
        /// <param name="level"></param>
        public static bool SetQuality(int level = 0)
        {
            // Reading OriginalScreenWidth and OriginalScreenHeight here fills their caches from
            // the device before the resolution is changed.
            Debug.Log("original screen size : " + OriginalScreenWidth + " * " + OriginalScreenHeight + ", current resolution : "
                     + Screen.currentResolution.width + " * " + Screen.currentResolution.height);

            if (!CanSetQuality(level))
                return false;

            // The level is stored and persisted before the resolution is computed.
            CurrentLevel = level;

            var resolution = getQualityReslution(level);

            int w = resolution.width;
            int h = resolution.height;

            // Stretches one side so the result matches the native aspect. On a 2000×1000 screen
            // (ratio 2.0), level 2 gives 1024×576, ratio about 1.78. That is smaller, so width
            // becomes floor(576 × 2.0) = 1152, giving 1152×576.
            float screenRatio = (float) w/(float) h;
            float originalRatio = (float) OriginalScreenWidth/(float) OriginalScreenHeight;

            if (screenRatio < originalRatio)
                w = Mathf.FloorToInt(h*originalRatio);
            else if (screenRatio > originalRatio)
                h = Mathf.FloorToInt(w/originalRatio);

            // Calls Screen.SetResolution only when the target differs from the current resolution.
            // Either way, a level that passed CanSetQuality returns true.
            if (Screen.currentResolution.width != w || Screen.currentResolution.height != h)
            {
                OriginalScreenWidth = Screen.currentResolution.width;
                OriginalScreenHeight = Screen.currentResolution.height;
                Screen.SetResolution(w, h, true);
                Debug.Log("set resolution to quality level : " + CurrentLevel + ", " + w + " * " + h);
            }

            return true;
        }
    }
}
