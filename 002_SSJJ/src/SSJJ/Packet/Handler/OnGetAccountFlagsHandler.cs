/*
 * Reads a level and a tag string from the first two parameters, which must be a boxed int and a
 * string.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class onGetAccountFlagsHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int level = (int)apc.parameters[0];
                string tags= (string)apc.parameters[1];
                // A level of -1 shows a red popup and leaves the account flags alone. Any other
                // level stores the tags on userInfo and raises onGetAccountFlags with them.
                if (level == -1)
                {
                    // The popup placement is set before popWord, so the message uses it.
                    CommonManager.Instance.setPopWordYW(-50, 600);
                    CommonManager.Instance.popWord("请求标识码失败！", "red", 2);
                }
                else {
                    LobbyManager.Instance.userInfo.AccountFlags = tags;
                    EventManager.Instance.RaiseEvent("onGetAccountFlags", tags);                
                }
            }
        }

    }
}
