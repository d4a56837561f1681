/*
 * Singleton holding the camera field-of-view setting.
 */
namespace SSJJ.Manager 
{
	public class SettingManager
	{
		public float Fov = 60;
		
		public static SettingManager Instance
		{
            get
            {
                return instance; 
            }
		}
		
		private static SettingManager instance = new SettingManager();
	
		/// <summary>
		/// Steps 60, 70, 80, 90, then back to 60; a value of 85 set by the other overload steps to
		/// 95 first.
		/// </summary>
		public void ChangeFov()
		{
			if (Fov < 90)
			  Fov +=10;
			else
			  Fov =60;
		}
		
		/// <summary>
		/// Values outside 60 to 90 are ignored.
		/// </summary>
		public void ChangeFov(float fov)
		{
			if (fov >= 60 && fov <= 90)
				Fov = fov;
		}
	}
}
