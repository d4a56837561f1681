using SSJJ.Util;

/// <summary>
/// A scene-independent MonoBehaviour that plain classes use to run coroutines, reached through
/// MonoSingleton&lt;MonoHelper&gt;.Instance.
/// </summary>
public class MonoHelper : MonoSingleton<MonoHelper>
{
}
