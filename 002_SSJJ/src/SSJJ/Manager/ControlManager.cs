/*
 * Singleton that picks a mobile or desktop controller by platform and holds the default
 * key-to-button bindings. OnKeyDown and OnKeyUp set or clear the bound button bit in a UserCmd and
 * record per-binding state bits: 1 while the key is held, 2 after a press and 4 after a release.
 * KeyState decodes these bits into one code and clears the press and release bits, so each read
 * consumes them. Disabling control or calling Reset clears every binding's state.
 */
using System.Collections.Generic;
using SSJJ.Control;
using SSJJ.Model;
using UnityEngine;
using SSJJ.Common;
using Loader;

namespace SSJJ.Manager
{
    /// <summary>
    /// 
    /// 游戏用户操作绑定设置
    /// 
    /// </summary>
    public class ControlManager
    {
        private IControl controller;

        public IControl Controller
        {
            get { return controller; }
        }

        private static ControlManager instance = new ControlManager();

        private ControlSetting setting = new ControlSetting();

        public ControlSetting Setting
        {
            get { return setting; }
        }

        public bool ControlEnabled
        {
            get { return controlEnabled; }
            set
            {
                controlEnabled = value;
                // Disabling also clears every binding's state; enabling leaves the states as they
                // are.
                if (!controlEnabled) CleanBindingState();
            }
        }

        private bool controlEnabled = true;
        private bool lockPitch = false;
        private bool logYawPitch = false;

        /// <summary>
        /// 锁pitch
        /// </summary>
        public bool LockPitch
        {
            get { return lockPitch; }
            set { lockPitch = value; }
        }

        /// <summary>
        /// 打印yaw和pitch
        /// </summary>
        public bool LogYawPitch
        {
            get { return logYawPitch; }
            set { logYawPitch = value; }

        }

        /// <summary>
        /// 绑定按键集合
        /// </summary>
        public IList<KeyBinding> KeyBindings = new List<KeyBinding>();

        public static ControlManager Instance
        {
            get { return instance; }
        }

        public bool obtainClip = false;
        private ControlManager()
        {
            // Android and iOS get MobileControl; every other platform gets WindowsControl.
            if (PlatformManager.IsAndroid || PlatformManager.IsIOS)
                controller = new MobileControl();
            else
                controller = new WindowsControl();

            // Key lookups stop at the first binding with a matching key, and each key appears once
            // here. W and UpArrow, S and DownArrow, A and LeftArrow, and D and RightArrow map to
            // the same buttons.
            KeyBindings.Add(new KeyBinding(KeyCode.W, ControlConstants.BindingButton.FORWARD, true));
            KeyBindings.Add(new KeyBinding(KeyCode.S, ControlConstants.BindingButton.BACK, true));
            KeyBindings.Add(new KeyBinding(KeyCode.A, ControlConstants.BindingButton.MOVE_L, true));
            KeyBindings.Add(new KeyBinding(KeyCode.D, ControlConstants.BindingButton.MOVE_R, true));
            KeyBindings.Add(new KeyBinding(KeyCode.UpArrow, ControlConstants.BindingButton.FORWARD, true));
            KeyBindings.Add(new KeyBinding(KeyCode.DownArrow, ControlConstants.BindingButton.BACK, true));
            KeyBindings.Add(new KeyBinding(KeyCode.LeftArrow, ControlConstants.BindingButton.MOVE_L, true));
            KeyBindings.Add(new KeyBinding(KeyCode.RightArrow, ControlConstants.BindingButton.MOVE_R, true));
            KeyBindings.Add(new KeyBinding(KeyCode.F, ControlConstants.BindingButton.F, true));
            KeyBindings.Add(new KeyBinding(KeyCode.LeftShift, ControlConstants.BindingButton.CROUCH, true));
            KeyBindings.Add(new KeyBinding(KeyCode.E, ControlConstants.BindingButton.USE, true));
            KeyBindings.Add(new KeyBinding(KeyCode.CapsLock, ControlConstants.BindingButton.LCONTROL, true));
            KeyBindings.Add(new KeyBinding(KeyCode.Space, ControlConstants.BindingButton.TOOGLE, true));
            KeyBindings.Add(new KeyBinding(KeyCode.R, ControlConstants.BindingButton.RELOAD, false));
            KeyBindings.Add(new KeyBinding(KeyCode.Q, ControlConstants.BindingButton.READY, false));
            KeyBindings.Add(new KeyBinding(KeyCode.G, ControlConstants.BindingButton.THROWGRENADE, false));
            KeyBindings.Add(new KeyBinding(KeyCode.T, ControlConstants.BindingButton.OPEN_TALK, true));
            KeyBindings.Add(new KeyBinding(KeyCode.Y, ControlConstants.BindingButton.AUTO_AIM, true));
            KeyBindings.Add(new KeyBinding(KeyCode.U, ControlConstants.BindingButton.CHANGE_WEAPON, true));
        }

        public void CleanBindingState()
        {
            foreach (KeyBinding binding in KeyBindings)
            {
                binding.State = 0;
            }
        }

        public void OnKeyDown(KeyCode k, UserCmd userCmd)
        {
            foreach (KeyBinding binding in KeyBindings)
            {
                if (binding.KeyCode == k)
                {
                    userCmd.Buttons |= binding.Button;
                    // The press bit 2 is set only on the change from not held, so repeated
                    // key-down reports for a held key add the button but record no new press.
                    if ((binding.State & 1) == 0) binding.State |= (1 + 2);
                    break;
                }
            }
        }

        public void OnKeyUp(KeyCode k, UserCmd userCmd)
        {
            foreach(KeyBinding binding in KeyBindings)
            {
                if(binding.KeyCode == k)
                {
                    // Only bindings with Toggle true clear their button bit; others keep the button
                    // set in the cmd. Every binding records its release.
                    if (binding.Toggle)
                    {
                        userCmd.Buttons &= ~binding.Button;
                    }
                    // The release bit 4 is recorded only if the key was held, so a key-up without
                    // a prior key-down leaves the state unchanged.
                    if((binding.State & 1) != 0)
                    {
                        binding.State &= ~1;
                        binding.State |= 4;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// KeyState
        /// </summary>
        /// <param name="keyBinding"></param>
        /// <returns>按键状态</returns>
        public int KeyState(KeyBinding keyBinding)
        {
            // Result codes: 2 when newly pressed and still held, 4 when held with no new press or
            // release, 1 when pressed and released since the last read, 3 when pressed, released
            // and pressed again, and 0 otherwise, including a plain release. For example, key down
            // then key up gives state 6 and result 1, after which the state becomes 0.
            int result = 0;
            int a = keyBinding.State & 2;
            int b = keyBinding.State & 4;
            int c = keyBinding.State & 1;
            if (a != 0 && b == 0)
            {
                if (c != 0)
                {
                    result = 2;
                }
                else
                {
                    result = 0;
                }
            }
            if (b != 0 && a == 0)
            {
                if (c != 0)
                {
                    result = 0;
                }
                else
                {
                    result = 0;
                }
            }
            if (a == 0 && b == 0)
            {
                if (c != 0)
                {
                    result = 4;
                }
                else
                {
                    result = 0;
                }
            }
            if (a != 0 && b != 0)
            {
                if (c != 0)
                {
                    result = 3;
                }
                else
                {
                    result = 1;
                }
            }
            // Keeps only the held bit, so the next read reports 4 while the key stays down.
            keyBinding.State &= 1;
            return result;
        }

        /// <summary>
        /// Clears all binding states first, then resets the active controller.
        /// </summary>
        public void Reset()
        {
            CleanBindingState();
            Controller.Reset();
        }
    }
}
