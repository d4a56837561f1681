/*
 * Declares a parameterless channel event delegate and the states of a channel login flow.
 */
namespace SSJJ.Channel {
    public delegate void ChannelEvent();
    public enum ChannelLoginState {
        Idle,
        Login,
        LoginSuccess,
        LoginFailed,
        LoginCheck,
        LoginCheckSuccess,
        LoginCheckFailed,
        LogOut,
        LoginOnResume
    }
}
