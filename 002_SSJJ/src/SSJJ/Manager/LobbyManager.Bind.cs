using System;
using System.Collections;
using SSJJ.Lobby;

namespace SSJJ.Manager
{
    public partial class LobbyManager
    {
        /// <summary>
        /// Reports, on the next frame, whether the account is bound and through which channel. The
        /// accounts the login gives out here are platform accounts (/app/login), which count as bound.
        /// </summary>
        public IEnumerator getBindProgress(Action<BindContent> callback)
        {
            yield return null;
            if (callback != null)
                callback(new BindContent { channelType = ChannelEnum.PLATFORM, bind = true });
        }
    }
}
