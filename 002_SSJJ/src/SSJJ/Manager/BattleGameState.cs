using Pathfinding;
using BSPLib.Math;
using BSPLib.Trace;

using SSJJ.Model;
using SSJJ.Network;
using SSJJ.Server;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Util;
using SSJJ.Render.FX;
using Pathfinding.Serialization;
using SSJJ.Packet;
using SSJJ.Network.Packets.Battle;
using SSJJ.Network.Packets.Battle.Server;
using SSJJ.Model.Resource;
using SSJJ.Model.ConfigData;
using SSJJ.UI;
using SSJJ.Account;
using SSJJ.Model.Pve;
using SSJJ.Battle.Contract;
using SSJJ.Event.Converter;
using SSJJ.Control;
using SSJJ.Event;
using UnityEngine;
using SSJJ.Network.Packets;
using System.Net.Sockets;
using SSJJ.Data.Pb;

namespace SSJJ.Manager {
    /// <summary>
    /// States are listed in the order a battle session moves through them, from Login to Gaming.
    /// </summary>
    public enum BattleGameState {

        Idle,       // 空闲
        Login,      // 登录
        WaitingP2P, // 等待P2P
        WaitingSnapshot,    // 等待快照
        Gaming,     // 正在游戏

    }
}
