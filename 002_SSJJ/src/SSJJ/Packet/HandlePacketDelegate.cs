/*
 * Offers both a delegate and an interface for handling a single PacketBase.
 */
using UnityEngine;

namespace SSJJ.Packet {
    public delegate void HandlePacketDelegate(PacketBase packet);

    public interface IPacketHandler {
        void HandlePacket(PacketBase packet);
    }
}
