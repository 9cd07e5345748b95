// Stand-in for the Unity engine: Input, fed by the host or a test through Engine (no device here).
// Feeding API (each call takes effect at the start of the next Engine.Frame):
//   Engine.PressKey(KeyCode.Space)    GetKeyDown and GetKey true for the next frame, GetKeyUp the frame after
//   Engine.MouseDown(pos[, button])   button pressed at pos (GetMouseButtonDown that frame, GetMouseButton while held)
//   Engine.MouseMove(pos)             the pointer moves (a finger drag: MouseDown, Frame, MouseMove, Frame..., MouseUp, Frame)
//   Engine.MouseUp([button])          button released (GetMouseButtonUp that frame)
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, Space = 32,
        A = 97, D = 100, G = 103, S = 115, W = 119,
        F1 = 282, F5 = 286
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        internal static readonly List<(KeyCode key, int act)> s_keyQueue = new List<(KeyCode, int)>(); // act: 1 down, 0 up, 2 tap
        internal static readonly HashSet<KeyCode> s_releaseNext = new HashSet<KeyCode>();
        static readonly bool[] s_mouse = new bool[3], s_mouseDown = new bool[3], s_mouseUp = new bool[3];
        internal static readonly List<(int button, bool press)> s_mouseQueue = new List<(int, bool)>();
        internal static Vector3 s_mousePos, s_pendingMousePos;

        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool anyKeyDown { get { return s_down.Count > 0 || s_mouseDown[0] || s_mouseDown[1] || s_mouseDown[2]; } }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_mouseUp[button]; }
        public static Vector3 mousePosition { get { return s_mousePos; } }
        public static int touchCount { get { return 0; } } // no touch screen here: the mouse stands for it

        // Applies what the host fed since the last frame.
        internal static void BeginFrame()
        {
            s_down.Clear(); s_up.Clear();
            for (int i = 0; i < 3; i++) { s_mouseDown[i] = false; s_mouseUp[i] = false; }
            foreach (var k in s_releaseNext) if (s_held.Remove(k)) s_up.Add(k);
            s_releaseNext.Clear();
            foreach (var (key, act) in s_keyQueue)
            {
                if (act != 0) { if (s_held.Add(key)) s_down.Add(key); if (act == 2) s_releaseNext.Add(key); }
                else if (s_held.Remove(key)) s_up.Add(key);
            }
            s_keyQueue.Clear();
            s_mousePos = s_pendingMousePos;
            foreach (var (b, press) in s_mouseQueue)
            {
                if (press) { if (!s_mouse[b]) s_mouseDown[b] = true; s_mouse[b] = true; }
                else { if (s_mouse[b]) s_mouseUp[b] = true; s_mouse[b] = false; }
            }
            s_mouseQueue.Clear();
        }

        internal static void Reset()
        {
            s_held.Clear(); s_down.Clear(); s_up.Clear(); s_keyQueue.Clear(); s_releaseNext.Clear(); s_mouseQueue.Clear();
            for (int i = 0; i < 3; i++) { s_mouse[i] = s_mouseDown[i] = s_mouseUp[i] = false; }
            s_mousePos = s_pendingMousePos = Vector3.zero;
        }
    }

    public static partial class Engine
    {
        public static void PressKey(KeyCode key) { Input.s_keyQueue.Add((key, 2)); }
        public static void MouseDown(Vector2 position, int button = 0) { Input.s_pendingMousePos = position; Input.s_mouseQueue.Add((button, true)); }
        public static void MouseMove(Vector2 position) { Input.s_pendingMousePos = position; }
        public static void MouseUp(int button = 0) { Input.s_mouseQueue.Add((button, false)); }
    }
}
