using UnityEngine;

namespace SSJJ.Lobby
{
    /// <summary>
    /// The shop's avatar preview: which gender the previewed game avatar has, so the shop shows the
    /// matching avatar set.
    /// </summary>
    public class ShopHub
    {
        public bool currentGameAvatarIsGirl;

        public void changeGender(bool isGirl)
        {
            currentGameAvatarIsGirl = isGirl;
        }
    }

    public partial class LobbySceneUI
    {
        public ShopHub shopHub = new ShopHub();

        /// <summary>The shared pop-up panel of the lobby UI (shown again after the level-up screen closes).</summary>
        public GameObject commonUI { get { return transform.Find("CommonUI") != null ? transform.Find("CommonUI").gameObject : null; } }

        /// <summary>
        /// Asked for by the scene while it starts; the lobby UI binds its widgets in its own Awake
        /// and Start, so there is nothing left to do here.
        /// </summary>
        public void initialize()
        {
        }
    }
}
