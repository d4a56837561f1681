using System.Collections;
using System.Collections.Generic;

namespace SSJJ.Packet
{
    //NOTE: thread safe
    //      1. add packet not thread safe
	//		2. handle packet not thread safe
	//		3. add packet is always in another thread
    public class PacketQueue
    {
		/// <summary>
		/// Raised for every non-null packet, whether or not a handler matched it.
		/// </summary>
		public HandlePacketDelegate HandlePacketEvent;

		public enum MessageType
		{
			LobbyTcp,
			BattleTcp,

			BattleUdp,
		};

		public MessageType currentMessageType;

		//NOTE: this packet is dyanmic, it will still be modified in the packet handle
        private IList<PacketBase> packets = new List<PacketBase>();

		//NOTE: this packet is static, it will not be modified in the packet handle
		private IList<PacketBase> packets_plus = new List<PacketBase>();

        /// <summary>
        /// One table holds both int IDs and function names. The int 5 and the string "5" are
        /// separate keys, and registering again replaces the earlier handler.
        /// </summary>
        protected Hashtable handlers = new Hashtable();

		private object lockObject = new object();

		/// <summary>
		/// Called from the network thread. Both lists share lockObject with the handling loops.
		/// </summary>
		public void AddPacket(PacketBase packet) {
			lock (lockObject) {
				packets.Add(packet);
			}
		}
      
		public void AddPacketPlus(PacketBase packet) {
			lock (lockObject) {
				packets_plus.Add(packet);
			}
		}

		//NOTE: only use when lobby change the state and clean up all the packets
		public void Clear() {
			lock (lockObject) {
				packets.Clear();	
				packets_plus.Clear();
			}
		}

		public void RegisterHandler(int methodID, IPacketHandler handler)
        {
            handlers[methodID] = handler;
        }

		public void RegisterHandler(string FunctionName, IPacketHandler handler)
        {
            handlers[FunctionName] = handler;
        }

		//NOTE: do nothing, just will send back to server 
		public void RegisterCommonHandler(string FunctionName)
        {
			RegisterHandler(FunctionName, new Handler.CommonHandler(FunctionName));
        }

        /// <summary>
        /// A null entry counts as no handler, so handlePacket then tries the packet's FunctionName.
        /// </summary>
        public void UnregisterHandler(int methodID)
        {
            handlers[methodID] = null;
        }

		//NOTE: call back to the old game loops
        public void HandlePackets()
        {
            while (packets.Count > 0)
            {
                PacketBase packet = null;

				// The lock covers only the removal, so handlers run without it. Packets added
				// meanwhile are handled in this same call.
				lock (lockObject) {
					packet = packets[0];

					packets.RemoveAt(0);
				}

					handlePacket(packet);
            }
        }
      
		//NOTE: call back the new added game logic packets
		public void HandlePacketsPlus() {
			PacketBase packet;

			while (packets_plus.Count > 0) {
				packet = null;

				lock (lockObject) {
					packet = packets_plus[0];

					packets_plus.RemoveAt(0);
				}
				
				handlePacket(packet);
			}
		}
        
        public void handlePacket(PacketBase packet)
        {
			//NOTE: this could happen when tcp hasnot response, but server has 
			//  probably the client has left this battle
			if (packet == null)
				return;

            IPacketHandler handler = null;

			// The ID is tried first. The function name is used only when no handler is registered
			// for the ID.
			handler = handlers[packet.ID] as IPacketHandler;

			if (handler == null && packet.FunctionName != null)
				handler = handlers[packet.FunctionName] as IPacketHandler;
            
            if (handler != null)
            {
                handler.HandlePacket(packet);
            }
            else
            {

            }

			if (packet != null && HandlePacketEvent != null)
				HandlePacketEvent (packet);
        }
    }
}
