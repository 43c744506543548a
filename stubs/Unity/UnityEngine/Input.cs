// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (Unity engine); the host or a test feeds the input.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27, RightArrow = 275, LeftArrow = 276, Home = 278, Menu = 319 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public class Input
    {
        static Touch[] current = new Touch[0];
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static Vector3 mousePosition { get; }

        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;

        // Host/tests: touches stay until changed; a pressed key is down during the next frame only.
        public static void SetTouches(params Touch[] touches) => current = touches ?? new Touch[0];
        public static void PressKey(KeyCode key) => pressed.Add(key);

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame() => down.Clear();

        internal static void Clear()
        {
            current = new Touch[0];
            pressed.Clear(); down.Clear();
        }
    }
}
