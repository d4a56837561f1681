namespace SSJJ.Model
{
	/// <summary>
	/// 技能的表现模块
	/// </summary>
	public class SkillModel
	{
		//技能的名字ID
		public	int	   skillName = 0;
		//技能的类型
		public	int	   type = 0;
		//技能的CD时间(单位为秒)
		public	int	   cdTime = 0;
		//当前的经验
		public  int    currentTime = 0;
		//使用该技能所需要的MP值
		public  int    useMp = 100;
		//技能的等级
		public  int    lv = 0;

		public SkillModel nextSkill = null;

		/// <summary>
		/// Lowercase Java-style name, so it does not override object.ToString.
		/// </summary>
		public string toString()
		{
			return "name:" + skillName + " type:" + type;
		}
	}
}
