/*
 * Drives the connection screen. A button click starts a connection to the configured address
 * through BattleGameManager's server. Update polls that server's State every frame to show either
 * the button or a status line. Once the state is Connected, it activates ScenePanel and hides this
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Server;
using SSJJ.UI.Battle;

namespace SSJJ.UI.Battle
{
    public class ConnectPanel : MonoBehaviour
    {
        public GameObject ScenePanel;

        public GameObject ConnectButton;
        public Text ConnectingText;

        public string ServerAddress = "127.0.0.1";
        public int ServerTcpPort = 9000;

        /// <summary>
        /// 连接按钮点击
        /// </summary>
        public void OnConnectButtonClicked()
        {
            // The local port is derived from the server port, so the default 9000 gives 9051.
            int localPort = ServerTcpPort + 51;
            BattleGameManager.Instance.Server.Connect(ServerAddress, ServerTcpPort, localPort, 10000, true);
        }

        private void Update()
        {
            switch (BattleGameManager.Instance.Server.State)
            {
                case BattleServerState.Disconnect:
                    ConnectButton.SetActive(true);
                    ConnectingText.gameObject.SetActive(false);
                    break;

                case BattleServerState.Connecting:
                    ConnectingText.text = "正在连接服务器（" + ServerAddress + "：" + ServerTcpPort + ")";
                    ConnectButton.SetActive(false);
                    ConnectingText.gameObject.SetActive(true);
                    break;

                // Hiding this panel stops its own Update, so the handoff runs once per connection;
                // ScenePanel's Update reactivates its ConnectPanel object on Disconnect.
                case BattleServerState.Connected:
                    ConnectButton.SetActive(false);
                    ConnectingText.gameObject.SetActive(false);
                    ScenePanel.SetActive(true);
                    gameObject.SetActive(false);
                    break;
            }
        }

    }
}
