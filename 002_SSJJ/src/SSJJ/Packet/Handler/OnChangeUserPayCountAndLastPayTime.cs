/*
 * Passes the parameters to the lobby's onChangeUserPayCountAndLastPayTime and sets the hasFinish29
 * preference to 2. It then logs hasFinish25 and hasFinish29 and raises the event with 0.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Login;
using SSJJ.Packet;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
    public class onChangeUserPayCountAndLastPayTime : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                
                LobbyManager.Instance.onChangeUserPayCountAndLastPayTime(apc.parameters);
                // The preference is written before the log line, so the log always shows 2 for
                // hasFinish29.
                PlayerPrefs.SetInt("hasFinish29",2);
                UnityEngine.Debug.Log("hasFinish25"+PlayerPrefs.GetInt("hasFinish25") +"hasFinish29"+PlayerPrefs.GetInt("hasFinish29") );
                EventManager.Instance.RaiseEvent("onChangeUserPayCountAndLastPayTime", 0);
            }
        }
    }
}
