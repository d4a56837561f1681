// Stand-in for the Unity engine's input: no keyboard, mouse, touch screen or sensors are attached; the host presses one key or mouse button, or touches once, at a given frame (the Player's `key` and `touch` commands; it drives the UI by name otherwise).
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Space = 32,
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, D = 100, E = 101, F = 102, G = 103, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, W = 119, Y = 121,
        Escape = 27,
        Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, F1 = 282,
        CapsLock = 301, LeftShift = 304, Menu = 319, Mouse0 = 323, Mouse1 = 324
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public partial class Gyroscope
    {
        public bool enabled { get; set; }
        public float updateInterval { get; set; }
        public Vector3 gravity { get { return new Vector3(0f, -1f, 0f); } }
        public Vector3 rotationRate { get { return Vector3.zero; } }
        public Vector3 rotationRateUnbiased { get { return Vector3.zero; } }
        public Vector3 userAcceleration { get { return Vector3.zero; } }
        public Quaternion attitude { get { return Quaternion.identity; } }
    }

    public static partial class Input
    {
        static readonly Gyroscope s_Gyro = new Gyroscope();
        public static Gyroscope gyro { get { return s_Gyro; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool anyKey { get { return HeldKey != KeyCode.None && Time.frameCount >= KeyFrame && Time.frameCount <= KeyLastFrame; } }
        // The frame in which one finger touches the screen: set by the host (the Player's `touch` command).
        public static int TouchFrame = -1;
        public static int touchCount { get { return Time.frameCount == TouchFrame ? 1 : 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static float GetAxis(string axisName) { return 0f; }
        // One key (or mouse button, Mouse0/Mouse1) held from KeyFrame through KeyLastFrame: set by the host (the Player's `key` command).
        public static KeyCode HeldKey = KeyCode.None;
        public static int KeyFrame = -1, KeyLastFrame = -1;
        public static bool GetKey(KeyCode key) { return key == HeldKey && Time.frameCount >= KeyFrame && Time.frameCount <= KeyLastFrame; }
        public static bool GetKeyDown(KeyCode key) { return key == HeldKey && Time.frameCount == KeyFrame; }
        public static bool GetKeyUp(KeyCode key) { return key == HeldKey && Time.frameCount == KeyLastFrame + 1; }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
    }
}
