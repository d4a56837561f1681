/*
 * Lists the login screen states, from server check through account creation and waiting.
 */
using UnityEngine;
using SSJJ.Model;
using SSJJ.UI;

namespace SSJJ.Login {
    public enum LoginState {
        CheckServer,
        Idle,
        CheckUpdate,
        Login,
        Create,
        Wait
    }
}
