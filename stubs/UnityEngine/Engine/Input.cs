// Stand-in for Unity's Input: fed by the host (mouse, keys, touches) before each EngineLoop.Step; the "down"/"up"
// states last one frame. Only the members src calls, plus the host's feeding methods.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }
    public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get; private set; }
        public static DeviceOrientation deviceOrientation { get; private set; } = DeviceOrientation.LandscapeLeft;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown[button];
        public static bool GetMouseButtonUp(int button) => mouseUp[button];

        // ---- host side
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        /// <summary>
        /// Pressing mouse button 0 sets touchCount to 1 here, and releasing it sets touchCount back
        /// to 0; Unity never counts mouse presses as touches.
        /// </summary>
        public static void MouseDown(int button, Vector2 position) { mousePosition = position; mouseDown[button] = true; if (button == 0) touchCount = 1; }
        public static void MouseUp(int button, Vector2 position) { mousePosition = position; mouseUp[button] = true; if (button == 0) touchCount = 0; }
        public static void MouseMove(Vector2 position) => mousePosition = position;
        public static void SetOrientation(DeviceOrientation o) => deviceOrientation = o;
        internal static void EndFrame()
        {
            keysDown.Clear();
            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
        }
    }
}
