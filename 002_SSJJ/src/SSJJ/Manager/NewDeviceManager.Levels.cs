namespace SSJJ.Manager
{
    public partial class NewDeviceManager
    {
        /// <summary>The values of DeviceLevel (ReloadDeviceLevel gives 1 to 3).</summary>
        public enum DEVICE_LEVEL
        {
            Low = 1,
            Nromal = 2,
            High = 3
        }
    }
}
