// Stands in for the Unity engine's legacy Input (keys, touches, mouse) that the host feeds.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] list = new Touch[0];

        /// <summary>Host: press or release a key; GetKeyDown/GetKeyUp answer true for the one frame after the change.</summary>
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld ? held.Add(key) : held.Remove(key)) (isHeld ? down : up).Add(key);
        }
        /// <summary>Host: the touches of the next frame. After that frame Began/Moved become Stationary and Ended/Canceled ones go away.</summary>
        public static void SetTouches(params Touch[] touches) => list = touches ?? new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        /// <summary>
        /// The host sets this here; in Unity it is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Fixed at true here; Unity reports whether the device supports touch.
        /// </summary>
        public static bool touchSupported => true;
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount => list.Length;
        public static Touch[] touches => (Touch[])list.Clone();
        public static Touch GetTouch(int index) => list[index];

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            var next = new List<Touch>();
            foreach (var t in list)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                var n = t; n.phase = TouchPhase.Stationary; n.deltaPosition = Vector2.zero; next.Add(n);
            }
            list = next.ToArray();
        }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); list = new Touch[0]; mousePosition = Vector3.zero; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
