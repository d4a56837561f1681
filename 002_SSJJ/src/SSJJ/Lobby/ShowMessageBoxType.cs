/*
 * Tells a message box raised by an invitation from one raised by the exit button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SSJJ.Model;
using SSJJ.Util;
using SSJJ.Manager;
using SSJJ.Sound;

namespace SSJJ.Lobby {
    public enum ShowMessageBoxType {
        beInvite,  // 被邀请
        exitBtn,    // 退出按钮
    }
}
