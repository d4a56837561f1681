using UnityEngine.Events;

namespace SSJJ.UI
{
    /// <summary>Raised by SnapScrollText with the index of the item the scroll has settled on.</summary>
    public class ScollStateChange : UnityEvent<int>
    {
    }
}
