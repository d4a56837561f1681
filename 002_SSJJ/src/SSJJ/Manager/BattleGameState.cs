/*
 * Lists the battle session states, in order: idle, logging in, waiting for P2P, waiting for a
 * snapshot, then gaming. Idle is the default value 0.
 */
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
using SSJJ.Packet;
using SSJJ.UI;
using SSJJ.Account;
using SSJJ.Control;
using SSJJ.Event;
using UnityEngine;
using System.Net.Sockets;
using SSJJ.Data;

namespace SSJJ.Manager {
    public enum BattleGameState {

        Idle,       // 空闲
        Login,      // 登录
        WaitingP2P, // 等待P2P
        WaitingSnapshot,    // 等待快照
        Gaming,     // 正在游戏

    }
}
