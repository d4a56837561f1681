// Stand-in for UnityEngine.SystemInfo: this machine as a desktop PC.
using System;

namespace UnityEngine
{

    public sealed partial class SystemInfo
    {
        static string uid;
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uid != null) return uid;
                using (var sha = System.Security.Cryptography.SHA1.Create())
                {
                    var h = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return uid = BitConverter.ToString(h).Replace("-", "").ToLowerInvariant();
                }
            }
        }
        public static string deviceModel { get { return "PC"; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// This is a fixed 2400 MHz, while Unity reports the real frequency.
        /// </summary>
        public static int processorFrequency { get { return 2400; } }
        /// <summary>
        /// This gives the architecture name (such as X64), not the processor model string that
        /// Unity returns.
        /// </summary>
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        /// <summary>
        /// The graphics values down to graphicsShaderLevel are fixed and describe no real device,
        /// while Unity queries the GPU.
        /// </summary>
        public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
        public static string graphicsDeviceVendor { get { return "Stand-in"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "Direct3D 11.0"; } }
        public static UnityEngine.Rendering.GraphicsDeviceType graphicsDeviceType { get { return UnityEngine.Rendering.GraphicsDeviceType.Direct3D11; } }
        public static int graphicsMemorySize { get { return 2048; } }
        public static bool graphicsMultiThreaded { get { return true; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsImageEffects { get { return true; } }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        OpenGL2 = 0, Direct3D9 = 1, Direct3D11 = 2, PlayStation3 = 3, Null = 4, Xbox360 = 6, OpenGLES2 = 8, OpenGLES3 = 11,
        PlayStationVita = 12, PlayStation4 = 13, XboxOne = 14, PlayStationMobile = 15, Metal = 16, OpenGLCore = 17,
        Direct3D12 = 18, N3DS = 19, Vulkan = 21
    }
}
