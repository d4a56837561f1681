namespace SSJJ.Network
{
    /// <summary>
    /// The code a socket's connect/listen/bind callback reports: 0 is success (the callers test
    /// code == 0), a failure is a refused or invalid attempt, an exception a socket error.
    /// </summary>
    public enum SocketState
    {
        SUCCESS = 0,
        FAILURE = 1,
        EXCEPTION = 2
    }
}
