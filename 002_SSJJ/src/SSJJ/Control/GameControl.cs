/*
 * Declares the input-control contract: fill a UserCmd, reset, expose joystick and fire-stick
 * vectors and positions, yaw, pitch and joystick visibility, and publish handled commands through
 * OnDealUserCmd.
 */
using UnityEngine;
using Pathfinding;
using BSPLib.Math;
using SSJJ.Model;
using SSJJ.Util;
using SSJJ.Battle;
using System;

namespace SSJJ.Control {
    public interface IControl {
        void CreateUserCmd(UserCmd cmd);

        void Reset();

        Vector2 JoystickVector { get; }

        Vector2 JoystickPos { get; }

        Vector2 FireVector { get; }

        Vector2 FirePos { get; }

        double Yaw { get; }

        double Pitch { get; }

        bool ShowJoystick { get; }

        event Action<UserCmd> OnDealUserCmd;
    }
}
