/*
 * Stores the latest big head level and progress copied from a BigHeadProgressData update, and sets
 * a changed flag so readers can notice it.
 */
using SSJJ.Data;

namespace SSJJ.Manager
{
public class BigHeadProgress
{
	public const int    BIGHEADLEVEL5 = 5;  // 普通五级大脑袋等级
	public const int    BIGHEADLEVEL6 = 6;  // 商城六级大脑袋等级

    public int          _phase = 0;
    public int          _progress = 0;
    public bool         changed;

    public void bigheadGrowuoChanged(BigHeadProgressData data)
    {
        changed = true;
		_phase = data.Lv;
        _progress = data.Progress;
    }
}
}
