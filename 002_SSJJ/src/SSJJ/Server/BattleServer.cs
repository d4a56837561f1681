/*
 * Connects to one battle server over a TCP socket and a UDP socket. It turns the received bytes
 * into packets through one factory per protocol and dispatches them to handlers that the
 * constructor registers by phase ID. Connect binds and starts UDP first, then opens TCP
 * asynchronously; tcpSocketConnect marks the server Connected and, in auto mode, sends a login
 * packet. Received TCP packets and non-snapshot UDP packets wait in queues until Update drains
 * them, while UDP snapshots are handled at once on a Loom async task. Disconnect, or a TCP drop
 * while Connected, runs stop, which resets the sockets, queues, factories and the shared game and
 * login state.
 */
using System;
using UnityEngine;

using SSJJ.Network;
using SSJJ.Packet;
using SSJJ.Manager;
using SSJJ.Model;

using SSJJ.Utility;

namespace SSJJ.Server
{
	/// <summary>
	/// Connecting is entered only after the UDP bind and receive both succeed, Connected only when
	/// the TCP connect callback reports code 0, and Disconnect is the initial state that stop
	/// restores.
	/// </summary>
	public enum BattleServerState
	{
		Disconnect,
		Connecting,
		Connected
	}
	
	public class BattleServer
	{
		#region Public Fields
		/// <summary>
		/// Raised with code 0 on TCP success, 1 when Connect gets invalid arguments, 2 when the UDP
		/// bind or receive start fails, and 3 with the socket message when the TCP connect fails.
		/// </summary>
		public BattleServerConnectDelegate ConnectEvent;
		/// <summary>
		/// Raised by tcpSocketDisconnect after any stop, with a message built from the phase,
		/// socket code and socket text.
		/// </summary>
		public BattleServerDisconnectDelegate DisconnectEvent;


		public int PassSnapTime = 0;

		public bool UdpSnapshotCompressed = false;
		public bool UdpSnapshotSpliced = false;
		public int UdpSize = 500;
		public bool NewUdpProtocal = false;

		#endregion

		#region Private Fields
		private TcpSocket tcpSocket = new TcpSocket(null);
		private RowUdpSocket udpSocket = new RowUdpSocket();

		/// <summary>
		/// Stamped into the header of every outgoing UDP packet; it stays 0 until set through
		/// ConnectionID.
		/// </summary>
		private int connectionID = 0;
		#endregion

		#region Public Properties

		public int LocalTcpPort
		{
			get { return tcpSocket.LocalPort; }
		}

		public int LocalUdpPort
		{
			get { return udpSocket.LocalPort; }
		}

		public int ConnectionID
		{
			get { return connectionID; }
			set { connectionID = value; }
		}

		/// <summary>
		/// Changed only by Connect, tcpSocketConnect and stop; outside code can read it but not set
		/// it.
		/// </summary>
		public BattleServerState State
		{
			get { return state; }
		}

		private BattleServerState state = BattleServerState.Disconnect;

		/// <summary>
		/// Every assignment has a side effect: true registers a new P2P handler on the UDP queue
		/// and false removes it. The value also decides whether tcpSocketConnect sends a login
		/// packet and sets LoginManager.isInGameing.
		/// </summary>
		public bool AutoMode
		{
			get { return autoMode; }
			set
			{
				autoMode = value;
				if (autoMode)
					udpPacketQueue.RegisterHandler((int)UdpPacketPhase.P2P, new SSJJ.Packet.Handler.P2PHandler());
				else
					udpPacketQueue.UnregisterHandler((int)UdpPacketPhase.P2P);
			}
		}

		/// <summary>
		/// The constructor always reassigns this through the AutoMode property, so handler
		/// registration matches the constructor argument rather than this initial value.
		/// </summary>
		private bool autoMode = true;
		
		#endregion

		#region Private Fields
		/// <summary>
		/// tcpLockObject serializes access to tcpPacketFactory. udpLockObject guards
		/// udpPacketFactory and also keeps snapshot handling on Loom tasks from running at the same
		/// time as UDP parsing or as another snapshot.
		/// </summary>
		private object tcpLockObject = new object();
		private object udpLockObject = new object();

		/// <summary>
		/// The factories keep partial data between receive calls to build whole packets, which is
		/// why stop resets them before a new session.
		/// </summary>
		private TcpPacketFactory tcpPacketFactory = new TcpPacketFactory();
		private UdpPacketFactory udpPacketFactory = new UdpPacketFactory();

		/// <summary>
		/// Packets wait here until Update drains them while Connected; each queue picks a handler
		/// by the packet's phase ID.
		/// </summary>
		private PacketQueue tcpPacketQueue = new PacketQueue();
		private PacketQueue udpPacketQueue = new PacketQueue();
		#endregion

		#region Public Methods
		/// <summary>
		/// constructor
		/// 
		/// Note: if autoMode is true, p2p will be connected and not be disconnected;
		///       tcp will be connected,but it can be disconnected by calling Disconnect method manually;
		/// </summary>
		/// <param name="auto"> auto P2p or manual P2P</param>
		public BattleServer(bool auto = true)
		{
            // Subscribed once for the lifetime of the instance; the same two sockets are reused
            // across Connect and Disconnect cycles, so nothing is subscribed again per connection.
            tcpSocket.ConnectEvent += tcpSocketConnect;
			tcpSocket.DisconnectEvent += tcpSocketDisconnect;

			tcpSocket.ReceiveEvent += tcpSocketReceive;
			udpSocket.ReceiveEvent += udpSocketReceive;
			udpSocket.ErrorEvent += udpSocketError;
			///////////////////////////

			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.CallbackLogin, new Packet.Handler.CallbackLoginHandler());
			// Each TCP phase maps to one handler instance, and this mapping does not change after
			// construction; only the UDP P2P handler is added or removed later, through AutoMode.
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.IntData, new Packet.Handler.IntDataHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.OnC4Active, new Packet.Handler.OnC4ActiveHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.C4MessageData, new Packet.Handler.C4MessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.DeathMatchMessage, new Packet.Handler.DeathMatchMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.UpdatePlayerFriendly, new Packet.Handler.UpdatePlayerFriendlyHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ProgressData, new Packet.Handler.ProgressDataHandler());
			// TcpConnectionIDHandler is the one handler built with a reference to this server.
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ConnectionID, new Packet.Handler.TcpConnectionIDHandler(this));
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.OnGameInit, new Packet.Handler.OnGameInitHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.NewPlayerList, new Packet.Handler.NewPlayerListHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.NewWeaponList, new Packet.Handler.NewWeaponListHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ResetYaw, new Packet.Handler.ResetYawHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.RoomData, new Packet.Handler.RoomDataHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.PingList, new Packet.Handler.PingListHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.StartSection, new Packet.Handler.StartSectionHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.KillPlayerInfo, new SSJJ.Handler.KillPlayerInfoHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ShowChangeZombi, new Packet.Handler.ShowChangeZombiHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.AllKillInfo, new Packet.Handler.AllKillInfoHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.AssistsNum, new Packet.Handler.AssistsNumHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.PlayerLogin, new Packet.Handler.PlayerLoginHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.PlayerLogout, new Packet.Handler.PlayerLogoutHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ShowChangeHero, new Packet.Handler.ShowChangeHeroHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ShowChangeWomanHero, new Packet.Handler.ShowChangeWomanHeroHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BroadcastScore, new Packet.Handler.BroadcastScoreHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.MissionSuccess, new Packet.Handler.MissionSuccessHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.MissionFailed, new Packet.Handler.MissionFailedHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.Win, new Packet.Handler.WinHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BioDeadPlayerNum, new Packet.Handler.BioDeadPlayerNumHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BioMessage, new Packet.Handler.BioMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BioDamage, new Packet.Handler.BioDamageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.GameSetup, new Packet.Handler.GameSetupHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.LastMvp, new Packet.Handler.LastMvpHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BioChemicalBest, new Packet.Handler.BioChemicalBestHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.SkillCdTime, new Packet.Handler.SkillCdTimeHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BigHeadProgress, new Packet.Handler.BigHeadProgressHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.PlayerInfo, new Packet.Handler.PlayerInfoHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.PlayerSkillAdditional, new Packet.Handler.PlayerSkillAdditionalHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.clearForNewSection, new Packet.Handler.clearForNewSectionHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BigHeadMessage, new Packet.Handler.BigHeadMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BeingHitMessage, new Packet.Handler.BeingHitMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.SnapshotByTcp, new Packet.Handler.SnapshotByTcpHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.FinalBioMessage, new FinalBioMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BuyPanel, new Packet.Handler.BuyPanelHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BuyArea, new Packet.Handler.BuyAreaHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.TacticsSound, new Packet.Handler.TacticsSoundHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ObserverInfo, new Packet.Handler.ObserverInfoHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.GameMessage, new Packet.Handler.GameMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.PeekabooGetLikes, new Packet.Handler.PeekabooGetLikesHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.MechHumanLvUp, new Packet.Handler.MechHumanLvUpHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.MechWarriorLvUp, new Packet.Handler.MechWarriorLvUpHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.MechWarriorMessage, new Packet.Handler.MechWarriorMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.MechWarriorChargeGift, new Packet.Handler.MechWarriorChargeGiftHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.MechWarriorMaxScore, new Packet.Handler.MechWarriorMaxScoreHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.RobChicken, new Packet.Handler.RobChickenHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.KingOfGunKingInfo, new Packet.Handler.KingOfGunKingInfoHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.KingOfGunSelfInfo, new Packet.Handler.KingOfGunSelfInfoHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ShowWeaponList, new Packet.Handler.ShowWeaponListHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.UpgradeWeaponLv, new Packet.Handler.UpgradeWeaponLvHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.GroupKingOfGunKillNum, new Packet.Handler.GroupKingOfGunKillNumHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.GroupKingOfGunMessage, new Packet.Handler.GroupKingOfGunMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.AddExp, new Packet.Handler.AddExpHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.UpdateExp, new Packet.Handler.UpdateExpHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ShowPlayerSkillList, new Packet.Handler.ShowPlayerSkillListHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ShowHpType, new Packet.Handler.ShowHpTypeHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.UpdateMp, new Packet.Handler.UpdateMpHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.PveMessage, new Packet.Handler.PveMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.SkillTreeList, new Packet.Handler.SkillTreeListHandler());
			///////////UDP处理流程//////////////
			udpPacketQueue.RegisterHandler((int)UdpPacketPhase.Snapshot, new Packet.Handler.SnapshotHandler());
			///////////////////////////

			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.UpdateStronghold, new Packet.Handler.UpdateStrongholdHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.BladeStrongholdMessage, new Packet.Handler.BladeStrongholdMessageHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.ReceiveStringInfo, new Packet.Handler.ReceiveStringInfo());

			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.HeadShotAddGold, new Packet.Handler.HeadShotAddGoldHandler());
			tcpPacketQueue.RegisterHandler((int)TcpPacketPhase.DamageCount, new Packet.Handler.DamageCountHandler());

            // Assigned through the property, so the setter registers or removes the P2P handler
            // according to the argument.
            AutoMode = auto;
		}

		public override string ToString()
		{
			// Returns both remote endpoints on two lines, for logging.
			return "tcp : " + tcpSocket.RemoteAddress + ":" + tcpSocket.RemotePort + ",\r\nudp : " + udpSocket.RemoteAddress + ":" + udpSocket.RemotePort;
		}
		
		/// <summary>
		/// Resets the UDP snapshot options, validates the arguments, binds and starts UDP, then
		/// starts TCP. The outcome arrives later through ConnectEvent, raised from
		/// tcpSocketConnect. For example, localUdpPort 0 passes validation because only negative
		/// values are rejected, while remoteTcpPort 0 fails with code 1 and leaves the state
		/// unchanged.
		/// </summary>
		public void Connect(string remoteAddress, int remoteTcpPort, int remoteUdpPort, int localUdpPort = 0, bool autoRebind = true)
		{
            // Clears the snapshot options left by an earlier session; UdpSnapshotSpliced is read
            // on every UDP receive by ReceiveDataNew.
            UdpSnapshotCompressed = false;
            UdpSnapshotSpliced = false;
            UdpSize = 500;
            NewUdpProtocal = false;

			if (string.IsNullOrEmpty(remoteAddress) || remoteTcpPort <= 0 || remoteUdpPort <= 0 || localUdpPort < 0)
			{
				if (ConnectEvent != null)
					ConnectEvent(1, "启动参数错误");
				return;
			}

			// Because && short-circuits, BeginReceive runs only if the bind succeeded; if either
			// step fails, the state stays as it was and code 2 is raised.
			bool result = udpSocket.BindRemoteEndPoint(remoteAddress, remoteUdpPort, localUdpPort, autoRebind) && udpSocket.BeginReceive();
			if (result)
			{
				state = BattleServerState.Connecting;
				// Runs without waiting for the result, which comes back through tcpSocketConnect.
				tcpSocket.Connect(remoteAddress, remoteTcpPort);
			}
			else
			{
				if (ConnectEvent != null)
					ConnectEvent(2, "本地Udp端口绑定失败");
			}
		}

		/// <summary>
		/// Tests tcpSocket.IsConnected instead of State. When the socket is not connected, the data
		/// is dropped and only an error is logged. Otherwise the ID and payload are wrapped in an
		/// APC and sent as one framed TCP packet.
		/// </summary>
		public void SendTcpData(int methodID, byte[] data=null)
		{
			if (!tcpSocket.IsConnected)
			{
				Debug.LogError("Start TcpData MethoID: "+methodID);
				return;
			}

			var apc = new SSJJ.Data.APC();
			apc.Id = methodID;
			apc.Content = data;
			
			var packet = TcpPacket.CreateTcpPacket(apc);
			tcpSocket.Send(packet.FinalData);
		}

        

        /// <summary>
        /// Builds a two-byte payload in which each byte is the first byte of BitConverter.GetBytes
        /// for a bool, 1 for true and 0 for false. For example, splice true and compress false give
        /// {1, 0}. Like every UDP send, it is dropped unless State is Connected.
        /// </summary>
        public void SendUdpP2PData(bool splice = true, bool compress = true)
        {

            byte[] data = new byte[2];
            data[0] = BitConverter.GetBytes(splice)[0];
            data[1] = BitConverter.GetBytes(compress)[0];

            SendUdpData((int)UdpPacketPhase.P2P, data);
        }

		/// <summary>
		/// Requires State to be Connected rather than checking the socket, so nothing is sent while
		/// Connecting. The packet carries the current ConnectionID along with the method ID and
		/// data.
		/// </summary>
		public void SendUdpData(int methodID, byte[] data=null)
		{
			if (State != BattleServerState.Connected)
			{
                Debug.Log("try to send p2p but server not connect");
				return;
			}

			var packet = UdpPacket.CreateUdpPacket(ConnectionID, methodID, data);
			// Sends only the first FinalLength bytes of FinalData.
			udpSocket.Send(packet.FinalData, packet.FinalLength);
		}
		
		/// <summary>
		/// If tcpSocket.Disconnect leads to tcpSocketDisconnect, the state is already Disconnect by
		/// then, so stop does not run a second time, though DisconnectEvent is still raised there.
		/// </summary>
		public void Disconnect()
		{
			stop();
		}
		
		/// <summary>
		/// Must be called regularly to dispatch queued packets; while not Connected, queued packets
		/// stay where they are. Each queue's message type is set before it is drained, and TCP
		/// packets are handled before UDP ones on each call.
		/// </summary>
		public void Update()
		{
			if (State == BattleServerState.Connected)
			{
				tcpPacketQueue.currentMessageType = PacketQueue.MessageType.BattleTcp;
				udpPacketQueue.currentMessageType = PacketQueue.MessageType.BattleUdp;
				tcpPacketQueue.HandlePackets();
				udpPacketQueue.HandlePackets();
			}
		}

        
		/// <summary>
		/// Sends the pending user commands as a single UserCmd UDP packet only while the game state
		/// is Gaming; in any other state it just logs the pending count.
		/// </summary>
		public void SendUserCmdPacket()
		{
			if (BattleGameManager.Instance.State == BattleGameState.Gaming && UserCmdManager.Instance.SendCmdList.Count > 0)
			{
				byte[] data = UserCmdManager.Instance.GetUserCmdBytes();
				SendUdpData((int)SSJJ.Packet.UdpPacketPhase.UserCmd, data);				
			}

			if (UserCmdManager.Instance.SendCmdList.Count > 0 && BattleGameManager.Instance.State != BattleGameState.Gaming)
			{
				Debug.Log("user cmd list is + " + UserCmdManager.Instance.SendCmdList.Count + ", but game state : " + BattleGameManager.Instance.State);
			}
            
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Returns at once when already Disconnect, so it is safe to reach from both Disconnect and
		/// tcpSocketDisconnect. The state is changed first, before the sockets are closed, so any
		/// callback they raise sees Disconnect. It also puts BattleGameManager back to Idle and
		/// clears LoginManager.isInGameing.
		/// </summary>
		private void stop()
		{
			if (state == BattleServerState.Disconnect)
				return;
			state = BattleServerState.Disconnect;
            BattleGameManager.Instance.State = BattleGameState.Idle;
			tcpSocket.Disconnect();
			udpSocket.Stop();
			tcpPacketQueue.Clear();
			udpPacketQueue.Clear();
			tcpPacketFactory.Reset();
			udpPacketFactory.Reset();
			SSJJ.Login.LoginManager.isInGameing = false;
		}

		/// <summary>
		/// Runs in the socket's receive callback. The lock covers only the factory, which holds
		/// partial stream data between calls; packets are then added to the queue, to be handled
		/// later by Update.
		/// </summary>
		private void tcpSocketReceive(int len, byte[] data)
		{
			System.Collections.ArrayList packets;
			lock (tcpLockObject)
			{
				packets = tcpPacketFactory.ReceiveData(len, data);
			}

			foreach (TcpPacket packet in packets)
			{
				tcpPacketQueue.AddPacket(packet);
			}
		}

		/// <summary>
		/// Snapshot packets skip the queue and are handled at once on a Loom async task under
		/// udpLockObject, without waiting for Update. Every other UDP method ID is queued and
		/// handled by Update.
		/// </summary>
		private void udpSocketReceive(int len, byte[] data, string remoteAddress, int remotePort)
		{
			System.Collections.ArrayList packets;
			lock (udpLockObject)
			{
				// Whether snapshots are parsed as spliced depends on UdpSnapshotSpliced at the
				// time each datagram arrives.
				packets = udpPacketFactory.ReceiveDataNew(len, data, UdpSnapshotSpliced);
			}
			
			foreach (UdpPacket packet in packets)
			{
                if (packet.MethodID == (int)UdpPacketPhase.Snapshot)
                {

                    Action p2pHandle = () =>
                    {
                        try
                        {
                            lock (udpLockObject)
                            {
                                udpPacketQueue.handlePacket(packet);
                            }
                        }
                        catch (System.Exception e)
                        {
                            // The error is logged and then rethrown inside the async action, so
                            // the exception leaves the Loom task and does not reach
                            // udpSocketReceive.
                            Debug.LogError("##### handle udp packet error : " + e.Message);
                            Debug.LogException(e);
                            throw e;
                        }
                    };

                    Loom.RunAsync(p2pHandle);
                }
                else
                {
                    udpPacketQueue.AddPacket(packet);
                }
			}
		}

		/// <summary>
		/// Drops all pending TCP packets without handling them.
		/// </summary>
		public void clearTcpPacketQueue()
		{
			tcpPacketQueue.Clear();
		}


		/// <summary>
		/// Leaves the connection state unchanged; the only effect is to push a timestamped record
		/// of the phase, code and message onto UdpPacketFactory.LogStack.
		/// </summary>
		public void udpSocketError(SocketPhase phase, int socketCode, string socketMessage)
		{
			bool isDisconnect = false;
			
			UdpPacketFactory.LogStack.Push("Socket Phase: " + phase + " ScoketCode: " + socketCode + " SocketMessage:  " + socketMessage+" time: "+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
		}

		/// <summary>
		/// Code 0 means success. Receiving starts before the state becomes Connected and
		/// ConnectEvent fires, and the login packet is sent after that. Test login sends only
		/// SceneId; a normal login sends UserId, RoomId, Timestamp and Sign.
		/// </summary>
		private void tcpSocketConnect(int code, int socketCode, string socketMessage)
		{
            if (code == 0)
            {
                Debug.Log("tcp socket connect success, send login,  is test : "+SSJJ.Login.LoginManager.IsTestLogin);
                tcpSocket.BeginReceive();
                state = BattleServerState.Connected;
                BattleGameManager.Instance.State = BattleGameState.Login;
                if (ConnectEvent != null)
                    ConnectEvent(0, "");
                
                //send login packet
                if (autoMode)
                {
                    if (SSJJ.Login.LoginManager.IsTestLogin)
                    {
                        SSJJ.Data.TestLoginData login = new SSJJ.Data.TestLoginData();
                        login.SceneId = SSJJ.Login.LoginManager.SceneID;

						SendTcpData((int)SSJJ.Packet.TcpPacketPhase.TestLogin, ProtoBufUtility.Serialize(login));
                    }
                    else
                    {
                        SSJJ.Data.LoginData login = new SSJJ.Data.LoginData();
                        login.UserId = SSJJ.Login.LoginManager.UserID;
                        login.RoomId = SSJJ.Login.LoginManager.RoomID;
                        login.Timestamp = SSJJ.Login.LoginManager.TimeStamp;
                        login.Sign = SSJJ.Login.LoginManager.Sign;
						SendTcpData((int)SSJJ.Packet.TcpPacketPhase.Login, ProtoBufUtility.Serialize(login));
                    }

                    SSJJ.Login.LoginManager.isInGameing = true;
                }
            }
            else
            {
                Debug.Log("tcp socket connect failed : " + socketMessage);
                // Releases the UDP socket that Connect bound before starting TCP.
                udpSocket.Stop();
                if (ConnectEvent != null)
                    ConnectEvent(3, socketMessage);
            }
			
		}
		
		/// <summary>
		/// Builds a message such as "phase(X), code(5), message(text)". stop runs only if the state
		/// was Connected, so a drop during Connecting does not reset the game state, but
		/// DisconnectEvent is raised in every case.
		/// </summary>
		private void tcpSocketDisconnect(CloseType type, SocketPhase phase, int socketCode, string socketMessage)
		{
			string msg = "";
			msg += "phase(" + phase.ToString() + "), ";
			msg += "code(" + socketCode + "), ";
			msg += "message(" + socketMessage + ")";
			
			if (state == BattleServerState.Connected)
				stop();

			if (DisconnectEvent != null)
				DisconnectEvent(type, msg);
		}
		#endregion
    }
}
